/*
 * Entity row with a Guid key and Klic and Nazev strings. The constructor starts the
 * PoziceSkupin-related collection PodskupinySkupin as an empty HashSet, so callers can add to it
 * at once.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Podskupiny
    {
        public Podskupiny()
        {
            this.PodskupinySkupin = new HashSet<PodskupinySkupin>();
        }
    
        public System.Guid PodskupinaID { get; set; }
        public string Klic { get; set; }
        public string Nazev { get; set; }
    
        public virtual ICollection<PodskupinySkupin> PodskupinySkupin { get; set; }
    }
}
