/*
 * Holds one Jednotky record: a Guid key, a Zkratka and a CeleCislo flag, with the Dily that refer
 * to it in a collection the constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class Jednotky
    {
        public Jednotky()
        {
            this.Dily = new HashSet<Dily>();
        }
    
        public System.Guid JednotkaID { get; set; }
        public string Zkratka { get; set; }
        public bool CeleCislo { get; set; }
    
        public virtual ICollection<Dily> Dily { get; set; }
    }
}
