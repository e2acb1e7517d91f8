/*
 * Holds one DilyPozice record for a PoziceZakazek row, with the same item columns as Dily2Zakazky
 * plus a short Kridlo and a second quantity MnozstviVL; the Dil Guid has no navigation property.
 */
using System;

namespace SelbeVan
{
    public class DilyPozice
    {
        public System.Guid DilPoziceID { get; set; }
        
        public System.Guid PoziceZakazky { get; set; }

        public System.Guid Dil { get; set; }

        public string Oznaceni { get; set; }

        public string Nazev { get; set; }

        public decimal Mnozstvi { get; set; }

        public decimal Cena { get; set; }

        public string CisloSkupiny { get; set; }

        public string CisloPodskupiny { get; set; }
        public short Kridlo { get; set; }
        public decimal MnozstviVL { get; set; }

        public virtual PoziceZakazek PoziceZakazek { get; set; }
    }
}
