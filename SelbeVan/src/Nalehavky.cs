/*
 * Entity row keyed by a Guid with an int Hodnota, carrying a ProfiloveSystemy collection that the
 * constructor starts empty.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Nalehavky
    {
        public Nalehavky()
        {
            this.ProfiloveSystemy = new HashSet<ProfiloveSystemy>();
        }
    
        public System.Guid NalehavkaID { get; set; }
        public int Hodnota { get; set; }
    
        public virtual ICollection<ProfiloveSystemy> ProfiloveSystemy { get; set; }
    }
}
