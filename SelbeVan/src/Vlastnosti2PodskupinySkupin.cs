/*
 * Assigns the HodnotaVlastnosti Guid to one Vlastnosti on one PodskupinySkupin; unlike the
 * HotoveSestavy link, it carries no Zakaznik key.
 */
using System;

namespace SelbeVan
{
    public partial class Vlastnosti2PodskupinySkupin
    {
        public System.Guid Vlastnosti2PodskupinySkupinID { get; set; }
        public System.Guid PodskupinaSkupiny { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
    
        public virtual PodskupinySkupin PodskupinySkupin { get; set; }
        public virtual Vlastnosti Vlastnosti { get; set; }
    }
}
