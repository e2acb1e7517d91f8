/*
 * Assigns the HodnotaVlastnosti Guid to one Vlastnosti on one Varianty, with a navigation object
 * for each of those two records.
 */
using System;

namespace SelbeVan
{
    public partial class Vlastnosti2Varianty
    {
        public System.Guid Vlastnosti2VariantyID { get; set; }
        public System.Guid Varianta { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
    
        public virtual Varianty Varianty { get; set; }
        public virtual Vlastnosti Vlastnosti { get; set; }
    }
}
