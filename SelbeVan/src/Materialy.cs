/*
 * Entity row holding a Guid key and a Material string, with collections of related
 * ProfiloveSystemy and HotoveSestavy2Materialy rows.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Materialy
    {
        /// <summary>
        /// Both collections start empty, so rows can be added to a new instance without a null
        /// check.
        /// </summary>
        public Materialy()
        {
            this.ProfiloveSystemy = new HashSet<ProfiloveSystemy>();
            this.HotoveSestavy2Materialy = new HashSet<HotoveSestavy2Materialy>();
        }
    
        public System.Guid MaterialID { get; set; }
        public string Material { get; set; }
    
        public virtual ICollection<ProfiloveSystemy> ProfiloveSystemy { get; set; }
        public virtual ICollection<HotoveSestavy2Materialy> HotoveSestavy2Materialy { get; set; }
    }
}
