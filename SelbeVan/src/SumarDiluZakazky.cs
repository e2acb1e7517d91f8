/*
 * Holds one summary row tying a Zakazky to a Dily, with display strings and three decimal amounts.
 */
using System;

namespace SelbeVan
{
    public partial class SumarDiluZakazky
    {
        public System.Guid DilZakazkyID { get; set; }
        public System.Guid Zakazka { get; set; }
        public System.Guid Dil { get; set; }
        public string Oznaceni { get; set; }
        public string Nazev { get; set; }
        public decimal Mnozstvi { get; set; }
        public decimal Cena { get; set; }
        /// <summary>
        /// CenaCelkem is stored, not computed here, so it need not equal Mnozstvi times Cena: for
        /// Mnozstvi 3 and Cena 10.50, nothing forces a value of 31.50.
        /// </summary>
        public decimal CenaCelkem { get; set; }
        public string CisloSkupiny { get; set; }
        public string CisloPodskupiny { get; set; }
    
        public virtual Zakazky Zakazky { get; set; }
        public virtual Dily Dily { get; set; }
    }
}
