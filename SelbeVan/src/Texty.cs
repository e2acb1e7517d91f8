/*
 * Holds a Zkratka and its Text for one Zakaznik Guid, plus the Objednavky that reference it; that
 * collection starts as an empty HashSet.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Texty
    {
        public Texty()
        {
            this.Objednavky = new HashSet<Objednavky>();
        }
    
        public System.Guid TextyID { get; set; }
        public string Zkratka { get; set; }
        public string Text { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual ICollection<Objednavky> Objednavky { get; set; }
    }
}
