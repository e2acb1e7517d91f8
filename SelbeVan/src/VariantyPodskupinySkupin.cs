/*
 * Links a Varianty to a PodskupinySkupin for one Zakaznik Guid, with an Aktivni flag. Its key is
 * named PodskupinaSkupinID, whereas Vlastnosti2PodskupinySkupin uses PodskupinaSkupiny.
 */
using System;

namespace SelbeVan
{
    public partial class VariantyPodskupinySkupin
    {
        public System.Guid VariantyPodskupinySkupinID { get; set; }
        public System.Guid PodskupinaSkupinID { get; set; }
        public System.Guid Varianta { get; set; }
        public bool Aktivni { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual PodskupinySkupin PodskupinySkupin { get; set; }
        public virtual Varianty Varianty { get; set; }
    }
}
