/*
 * A flat row with no navigation properties, pairing a Podskupina and a Varianta with one
 * Vlastnosti value, held both as a Guid and as its string Hodnota.
 */
using System;

namespace SelbeVan
{
    public class vw_DataPodskupinyHodnoty
    {
        public System.Guid VariantaPodskupinyID { get; set; }
        public System.Guid Podskupina { get; set; }
        public System.Guid Varianta { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
        public Nullable<System.Guid> TypVlastnosti { get; set; }
        public string Hodnota { get; set; }
    }
}
