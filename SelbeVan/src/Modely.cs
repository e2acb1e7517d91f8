/*
 * Entity row with a Guid key and a Nazev string. Its constructor starts Sestavy as an empty
 * HashSet, so a new instance never holds null there.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Modely
    {
        public Modely()
        {
            this.Sestavy = new HashSet<Sestavy>();
        }
    
        public System.Guid ModelID { get; set; }
        public string Nazev { get; set; }
    
        public virtual ICollection<Sestavy> Sestavy { get; set; }
    }
}
