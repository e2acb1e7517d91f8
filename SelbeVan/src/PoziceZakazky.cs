/*
 * Plain object, with no DbSet in SeldaNorEntities, that gathers the values for one record,
 * including a HotovaSestava object and the Kridla list of PoziceZakazkySkupina entries. Its
 * constructor fills Kridla with eight blank entries, so code can index slots 0 to 7 without adding
 * any first.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;

    public partial class PoziceZakazky
    {
        public string Oznaceni { get; set; }
        public string Poznamka { get; set; }
        public Guid Zakaznik { get; set; }
        public HotovaSestava HotSestava { get; set; }
        /// <summary>
        /// After construction, Kridla[0] to Kridla[7] exist and Kridla[8] throws
        /// ArgumentOutOfRangeException. The public setter lets a caller swap in a list of another
        /// length.
        /// </summary>
        public List<PoziceZakazkySkupina> Kridla { get; set; }
        public Guid ProfilovySystem { get; set; }
        public Guid Dorn { get; set; }
        public Guid Barva { get; set; }
        public Decimal Mnozstvi { get; set; }
        public bool Zamykatelny { get; set; }
        public bool Krytky { get; set; }
        public bool Klika { get; set; }
        public Guid PoziceID { get; set; }
        public Guid TypSestavy { get; set; }
        public List<HodnotaHotovychSestav> VlastnostiHotovychSestav { get; set; }

        public PoziceZakazky()
        {
            // A capacity of 8 matches the eight entries added next, so the list does not regrow
            // while it is being filled.
            Kridla = new List<PoziceZakazkySkupina>(8);
            for ( int i = 0; i < 8; i++)
            {
                Kridla.Add( new PoziceZakazkySkupina() );
            }
        }

        ~PoziceZakazky()
        {
            Kridla.Clear();
            Kridla = null;
        }
    }
}
