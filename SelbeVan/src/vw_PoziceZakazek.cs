/*
 * Flat class of scalar properties with no constructor or navigation properties, combining position
 * fields with names such as NazevHotoveSestavy, NazevBarvy and HodnotaOtvirani.
 */
using System;

namespace SelbeVan
{
    public partial class vw_PoziceZakazek
    {
        public string Nazev { get; set; }
        public System.Guid PoziceZakazkyID { get; set; }
        public System.Guid Zakazka { get; set; }
        public string Oznaceni { get; set; }
        public string Poznamka { get; set; }
        public System.Guid HotovaSestava { get; set; }
        public System.Guid Otvirani { get; set; }
        /// <summary>
        /// SmerOtvirani is a short; casting it to SmerOtevirani (0 Dovnitr, 1 Ven) would not check
        /// the range, so other numbers would pass through unnamed.
        /// </summary>
        public short SmerOtvirani { get; set; }
        public int Mnozstvi { get; set; }
        public System.Guid Dorn { get; set; }
        public System.Guid Barva { get; set; }
        public bool Zamykatelny { get; set; }
        public bool Krytky { get; set; }
        public bool Klika { get; set; }
        public System.Guid KlikaID { get; set; }
        /// <summary>
        /// Cena is nullable, so a position without a price reads as null rather than zero.
        /// </summary>
        public Nullable<decimal> Cena { get; set; }
        public string KlicHotoveSestavy { get; set; }
        public string NazevHotoveSestavy { get; set; }
        public System.Guid Sestava { get; set; }
        public string NazevBarvy { get; set; }
        public string HodnotaOtvirani { get; set; }
        public System.DateTime DatumVytvoreni { get; set; }

        public Guid TypSestavy { get; set; }
    }
}
