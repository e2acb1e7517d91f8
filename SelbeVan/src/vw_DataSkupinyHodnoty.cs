/*
 * A flat row pairing a Skupina and a Podskupina with one Vlastnosti value, held both as the
 * HodnotaVlastnosti Guid and as the string Hodnota.
 */
using System;

namespace SelbeVan
{
    public class vw_DataSkupinyHodnoty
    {
        public System.Guid PodskupinySkupinID { get; set; }
        public System.Guid Podskupina { get; set; }
        public System.Guid Skupina { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
        public Nullable<System.Guid> TypVlastnosti { get; set; }
        public string Hodnota { get; set; }
    }
}
