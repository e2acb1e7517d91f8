using System.Collections.Generic;

namespace SeldaNor.ExportEng
{
    public class EDSeznamPozic
    {
        public List<EDPoziceEx> Pozice;             // kolekce pozic zakázky
        public string CisloZakazky;                 // cislo zakazky
        public string PopisZakazky;                 // popis zakazky     
        /// <summary>
        /// Despite its name this field holds the conveyor number, so exporters reading it should
        /// treat it as that.
        /// </summary>
        public string ProfilovySystem;              // nyní se používá jako cislo dopravniku
        public string Zakaznik;                     // zakaznik pro tisk objednavky
        public string Cena;                         // cena zakazky pro tisk      
        public string PoznamkaZakazky;              // techonologicka poznamka dulezita pro tuto zakazku

        #region constructors
        public EDSeznamPozic()
        {
            Pozice = new List<EDPoziceEx>();
            PoznamkaZakazky = string.Empty;
        }

        /// <summary>
        /// Count only sets the list's initial capacity; the list starts empty, and a negative count
        /// throws.
        /// </summary>
        public EDSeznamPozic(int count)
        {
            Pozice = new List<EDPoziceEx>(count);
            PoznamkaZakazky = string.Empty;
        }

        #endregion
    }

    public class EDZakazka
    {
        /// <summary>
        /// No constructor initialises this list, so it stays null until assigned.
        /// </summary>
        public List<EDCeny> Pozice;
    }
}
