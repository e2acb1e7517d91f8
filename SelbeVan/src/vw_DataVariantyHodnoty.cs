/*
 * A flat row joining a Dily2Varianty link, with its decimal Mnozstvi and TimeStmp, to one
 * DataVarianty value of a Vlastnosti, including its string Hodnota and optional TypVlastnosti.
 */
using System;

namespace SelbeVan
{
    public class vw_DataVariantyHodnoty
    {
        public System.Guid Dily2VariantyID { get; set; }
        public System.Guid Varianta { get; set; }
        public System.Guid Dil { get; set; }
        public System.DateTime TimeStmp { get; set; }
        public decimal Mnozstvi { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
        public System.Guid DataVariantyID { get; set; }
        public string Hodnota { get; set; }
        public Nullable<System.Guid> TypVlastnosti { get; set; }
    }
}
