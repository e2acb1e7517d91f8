/*
 * A flat row giving a PodskupinySkupin's Vlastnosti value with its NazevVlastnosti, optional Typ
 * and string Hodnota, plus a ZavisejiciSkupina and ZavisejiciPodskupina pair of Guids.
 */
using System;

namespace SelbeVan
{
    public class vw_DataPropPodskupinySkupinyHodnoty
    {
        public System.Guid Vlastnosti2PodskupinySkupinID { get; set; }
        public System.Guid PodskupinaSkupiny { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
        public Nullable<System.Guid> TypVlastnosti { get; set; }
        public string Hodnota { get; set; }
        public string NazevVlastnosti { get; set; }
        public Nullable<int> Typ { get; set; }
        public System.Guid ZavisejiciSkupina { get; set; }
        public System.Guid ZavisejiciPodskupina { get; set; }
    }
}
