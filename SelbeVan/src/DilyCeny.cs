/*
 * Builds a priced part from either a catalogue part or a position part line, copying the shared
 * fields so CenaCelkem can be computed from the copied quantity and unit price.
 */
using System;

namespace SelbeVan
{
    /// <summary>
    /// Part with computed totals. CenaCelkem throws InvalidOperationException when Mnozstvi is
    /// null.
    /// </summary>
    public class DilyCeny : Dily
    {     
        public Decimal CenaCelkem
        {
            // Example: Mnozstvi 3 and Cena 12.50 give 37.50.
            get { return Mnozstvi.Value * Cena; }
        }
        /// <summary>
        /// Neither copy constructor sets CenaNetto, so it stays zero until a caller assigns it.
        /// </summary>
        public Decimal CenaNetto { get; set; }
        public DilyCeny()
        {
        }

        public DilyCeny(Dily dil)
        {
            this.Cena = dil.Cena;
            this.DilID = dil.DilID;
            this.Druh = dil.Druh;
            this.Hmotnost = dil.Hmotnost;
            this.MernaJednotka = dil.MernaJednotka;
            this.Mnozstvi = dil.Mnozstvi;
            this.Nazev = dil.Nazev;
            this.Oznaceni = dil.Oznaceni;
            this.RabatovaSkupina = dil.RabatovaSkupina;
        }
        public DilyCeny(DilyPoziceEx dil)
        {
            this.Cena = dil.Cena;
            // The part key comes from the line's Dil field; the unit is set empty, and Druh,
            // Hmotnost and RabatovaSkupina keep defaults.
            this.DilID = dil.Dil;
            this.MernaJednotka = string.Empty;
            this.Mnozstvi = dil.Mnozstvi;
            this.Nazev = dil.Nazev;
            this.Oznaceni = dil.Oznaceni;
        }

    }
}
