/*
 * Holds a named TypySestav record with two back-reference collections, its Sestavy and its
 * VychoziHodnoty, both started as empty HashSets so callers can add to them without a null check.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class TypySestav
    {
        public TypySestav()
        {
            this.Sestavy = new HashSet<Sestavy>();
            this.VychoziHodnoty = new HashSet<VychoziHodnoty>();
        }
    
        public System.Guid TypSestavyID { get; set; }
        public string Nazev { get; set; }
    
        public virtual ICollection<Sestavy> Sestavy { get; set; }
        public virtual ICollection<VychoziHodnoty> VychoziHodnoty { get; set; }
    }
}
