/*
 * A flat row for one Doplnky entry, carrying the Dil, Zakaznik and Varianta keys, an int
 * TypDoplnku, and display strings for both the Dil and the Varianty.
 */
using System;

namespace SelbeVan
{
    public class vw_Doplnky
    {
        public System.Guid DoplnkyID { get; set; }
        public System.Guid Dil { get; set; }
        public int TypDoplnku { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid Varianta { get; set; }
        public string DilOznaceni { get; set; }
        public string Nazev { get; set; }
        public string VariantaKlic { get; set; }
        public string VariantaNazev { get; set; }
    }
}
