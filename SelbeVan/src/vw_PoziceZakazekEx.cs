/*
 * Plain object, with no DbSet in SeldaNorEntities, carrying the same scalar property names as
 * PoziceZakazek plus extra strings: Nazev, KlikaNazev, NazevBarvy, HodnotaOtvirani,
 * KlicHotoveSestavy and NazevHotoveSestavy. It also holds Sestava and three string Rozmer values.
 * Mnozstvi is decimal here, unlike the int in PoziceZakazek.
 */
namespace SelbeVan
{
    using System;
    
    public partial class vw_PoziceZakazekEx
    {
        public vw_PoziceZakazekEx()
        {
            // The chained assignment runs right to left, setting Rozmer3, then Rozmer2, then
            // Rozmer1 to null, which is also the starting value of a string auto-property.
            Rozmer1 = Rozmer2 = Rozmer3 = null;
        }

        public string Nazev { get; set; }
        public System.Guid PoziceZakazkyID { get; set; }
        public System.Guid Zakazka { get; set; }
        public string Oznaceni { get; set; }
        public string Poznamka { get; set; }
        public System.Guid HotovaSestava { get; set; }
        public System.Guid Otvirani { get; set; }
        public short SmerOtvirani { get; set; }
        public decimal Mnozstvi { get; set; }
        public System.Guid Dorn { get; set; }
        public System.Guid Barva { get; set; }
        public bool Zamykatelny { get; set; }
        public bool Krytky { get; set; }
        public bool Klika { get; set; }
        public string KlikaNazev { get; set; }
        public System.Guid KlikaID { get; set; }
        public Nullable<decimal> Cena { get; set; }
        public string KlicHotoveSestavy { get; set; }
        public string NazevHotoveSestavy { get; set; }
        public System.Guid Sestava { get; set; }
        public string NazevBarvy { get; set; }
        public string HodnotaOtvirani { get; set; }
        public System.DateTime DatumVytvoreni { get; set; }
        public System.Guid TypSestavy { get; set; }
        /// <summary>
        /// These Rozmer values are strings here, while PoziceZakazkySkupina holds them as Double,
        /// so converting between the two needs explicit parsing or formatting.
        /// </summary>
        public string Rozmer1 { get; set; }
        public string Rozmer2 { get; set; }
        public string Rozmer3 { get; set; }
    }
}
