/*
 * Holds one Doprava record, a Guid key and a Nazev, with two child collections the constructor
 * sets to empty HashSets; DefaultPoziceZakazek2Zakaznici reaches it through Doprava1.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class Doprava
    {
        public Doprava()
        {
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
            this.Objednavky = new HashSet<Objednavky>();
        }
    
        public System.Guid DopravaID { get; set; }
        public string Nazev { get; set; }
    
        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
        public virtual ICollection<Objednavky> Objednavky { get; set; }
    }
}
