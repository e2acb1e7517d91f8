/*
 * A flat row giving one Varianty's Vlastnosti value with NazevVlastnosti, the optional Typ and
 * TypVlastnosti, and the string Hodnota; it matches the PodskupinySkupin row minus the Zavisejici
 * pair.
 */
using System;

namespace SelbeVan
{
    public class vw_DataPropVariantyHodnoty
    {
        public System.Guid Vlastnosti2VariantyID { get; set; }
        public System.Guid Varianta { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
        public Nullable<System.Guid> TypVlastnosti { get; set; }
        public string Hodnota { get; set; }
        public string NazevVlastnosti { get; set; }
        public Nullable<int> Typ { get; set; }
    }
}
