/*
 * Holds an int Hodnota under a Guid key, plus the ProfiloveSystemy rows that refer to it through
 * their Guid Vule property.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Vule
    {
        public Vule()
        {
            this.ProfiloveSystemy = new HashSet<ProfiloveSystemy>();
        }
    
        public System.Guid VuleID { get; set; }
        public int Hodnota { get; set; }
    
        public virtual ICollection<ProfiloveSystemy> ProfiloveSystemy { get; set; }
    }
}
