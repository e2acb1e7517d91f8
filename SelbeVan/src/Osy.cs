/*
 * Entity row keyed by a Guid with an int Hodnota. Its constructor starts the ProfiloveSystemy
 * collection empty.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Osy
    {
        public Osy()
        {
            this.ProfiloveSystemy = new HashSet<ProfiloveSystemy>();
        }
    
        public System.Guid OsaID { get; set; }
        public int Hodnota { get; set; }
    
        public virtual ICollection<ProfiloveSystemy> ProfiloveSystemy { get; set; }
    }
}
