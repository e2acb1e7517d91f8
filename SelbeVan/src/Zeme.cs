/*
 * Entity holding an ID and Nazev; the constructor creates the Adresy collection empty so addresses
 * can be added straight away.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Zeme
    {
        public Zeme()
        {
            this.Adresy = new HashSet<Adresy>();
        }
    
        public System.Guid ZemeID { get; set; }
        public string Nazev { get; set; }
    
        public virtual ICollection<Adresy> Adresy { get; set; }
    }
}
