/*
 * Holds one Dorny record whose value is an int Hodnota, plus three child collections the
 * constructor sets to empty HashSets so new instances can take children without a null check.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class Dorny
    {
        public Dorny()
        {
            this.Dorny2Zakaznici = new HashSet<Dorny2Zakaznici>();
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
            this.PoziceZakazekDorny = new HashSet<PoziceZakazekDorny>();
        }

        public System.Guid DornID { get; set; }
        public int Hodnota { get; set; }

        public virtual ICollection<Dorny2Zakaznici> Dorny2Zakaznici { get; set; }
        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
        public virtual ICollection<PoziceZakazekDorny> PoziceZakazekDorny { get; set; }
    }
}
