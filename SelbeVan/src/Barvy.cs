/*
 * Holds one Barvy record, a Guid key and a Nazev, plus three child collections that the
 * constructor sets to empty HashSets, so adding to them on a new instance needs no null check.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class Barvy
    {
        public Barvy()
        {
            this.Barvy2Zakaznici = new HashSet<Barvy2Zakaznici>();
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
            this.PoziceZakazek = new HashSet<PoziceZakazek>();
        }
    
        public System.Guid BarvaID { get; set; }

        public string Nazev { get; set; }
    
        public virtual ICollection<Barvy2Zakaznici> Barvy2Zakaznici { get; set; }

        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }

        public virtual ICollection<PoziceZakazek> PoziceZakazek { get; set; }
    }
}
