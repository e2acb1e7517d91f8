/*
 * Extends a position part line with a subgroup Guid, and adds a copy constructor that carries that
 * Guid along with the base fields.
 */
using System;

namespace SelbeVan
{
    /// <summary>
    /// Position part line that also carries the subgroup Guid.
    /// </summary>
    public class DilyPoziceExtInfo : DilyPozice
    {
        public System.Guid CisloPodskupinyID { get; set; }

        public DilyPoziceExtInfo()
        {
        }

        /// <summary>
        /// Only the properties assigned below are copied; any other DilyPozice property keeps its
        /// default in the new object.
        /// </summary>
        public DilyPoziceExtInfo(DilyPoziceExtInfo other)
        {
            DilPoziceID = other.DilPoziceID;
            PoziceZakazky = other.PoziceZakazky;
            Dil = other.Dil;
            Oznaceni = other.Oznaceni;
            Nazev = other.Nazev;
            Mnozstvi = other.Mnozstvi;
            Cena = other.Cena;
            CisloSkupiny = other.CisloSkupiny;
            CisloPodskupiny = other.CisloPodskupiny;
            Kridlo = other.Kridlo;
            MnozstviVL = other.MnozstviVL;
            PoziceZakazek = other.PoziceZakazek;
            CisloPodskupinyID = other.CisloPodskupinyID;
        }
    }
}
