/*
 * Entity row with a Guid key and a string Hodnota, carrying a ProfiloveSystemy collection that the
 * constructor creates empty.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Polodrazky
    {
        public Polodrazky()
        {
            this.ProfiloveSystemy = new HashSet<ProfiloveSystemy>();
        }
    
        public System.Guid PolodrazkaID { get; set; }
        public string Hodnota { get; set; }
    
        public virtual ICollection<ProfiloveSystemy> ProfiloveSystemy { get; set; }
    }
}
