/*
 * Holds a named SadyDilu record tied to one Zakaznik Guid, with two collections of join records,
 * Dily2SadyDilu and SadyDilu2Objednavky, that refer to it; both start as empty HashSets.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class SadyDilu
    {
        public SadyDilu()
        {
            this.Dily2SadyDilu = new HashSet<Dily2SadyDilu>();
            this.SadyDilu2Objednavky = new HashSet<SadyDilu2Objednavky>();
        }
    
        public System.Guid SadaDiluID { get; set; }
        public string Nazev { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual ICollection<Dily2SadyDilu> Dily2SadyDilu { get; set; }
        public virtual ICollection<SadyDilu2Objednavky> SadyDilu2Objednavky { get; set; }
    }
}
