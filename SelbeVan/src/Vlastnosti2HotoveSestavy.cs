/*
 * Assigns a Hodnota Guid to one Vlastnosti on one HotoveSestavy for one Zakaznik. The Hodnota has
 * a key but no navigation object here, unlike the other two links.
 */
using System;

namespace SelbeVan
{
    public partial class Vlastnosti2HotoveSestavy
    {
        public System.Guid Vlastnosti2HotoveSestavyID { get; set; }
        public System.Guid HotovaSestava { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid Hodnota { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual HotoveSestavy HotoveSestavy { get; set; }
        public virtual Vlastnosti Vlastnosti { get; set; }
    }
}
