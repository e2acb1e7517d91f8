/*
 * Entity row that pairs a Zakaznik Guid and an OznaceniDilu string with a decimal Cena and a
 * Nazev, plus a Zakaznici navigation.
 */
namespace SelbeVan
{
    using System;
    
    public partial class NettoCeny
    {
        public System.Guid NettoCenyID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public string OznaceniDilu { get; set; }
        /// <summary>
        /// Cena is a non-nullable decimal, so an unset instance holds 0 rather than no value.
        /// </summary>
        public decimal Cena { get; set; }
        public string Nazev { get; set; }
    
        public virtual Zakaznici Zakaznici { get; set; }
    }
}
