/*
 * Holds one HotoveSestavy record: a Guid key, a Klic, a Nazev and a Sestava Guid with its Sestavy
 * navigation, plus six child collections.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class HotoveSestavy
    {
        /// <summary>
        /// All six collections start as empty HashSets so children can be added to a new instance
        /// at once; Sestavy stays null until assigned.
        /// </summary>
        public HotoveSestavy()
        {
            this.Vlastnosti2HotoveSestavy = new HashSet<Vlastnosti2HotoveSestavy>();
            this.HotoveSestavy2Zakaznici = new HashSet<HotoveSestavy2Zakaznici>();
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
            this.PoziceZakazek = new HashSet<PoziceZakazek>();
            this.VychoziHodnoty = new HashSet<VychoziHodnoty>();
            this.HotoveSestavy2Materialy = new HashSet<HotoveSestavy2Materialy>();
        }
    
        public System.Guid HotovaSestavaID { get; set; }
        public string Klic { get; set; }
        public string Nazev { get; set; }
        public System.Guid Sestava { get; set; }
    
        public virtual Sestavy Sestavy { get; set; }
        public virtual ICollection<Vlastnosti2HotoveSestavy> Vlastnosti2HotoveSestavy { get; set; }
        public virtual ICollection<HotoveSestavy2Zakaznici> HotoveSestavy2Zakaznici { get; set; }
        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
        public virtual ICollection<PoziceZakazek> PoziceZakazek { get; set; }
        public virtual ICollection<VychoziHodnoty> VychoziHodnoty { get; set; }
        public virtual ICollection<HotoveSestavy2Materialy> HotoveSestavy2Materialy { get; set; }
    }
}
