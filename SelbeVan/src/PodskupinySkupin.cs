/*
 * Entity row that combines a Skupina Guid and a Podskupina Guid with a Poznamka and a TimeStmp. It
 * carries Podskupiny and Skupiny navigations and four collections: MapaRozmeryVlastnosti,
 * Podskupiny2Zakaznici, VariantyPodskupinySkupin and Vlastnosti2PodskupinySkupin. The constructor
 * starts each collection as an empty HashSet.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class PodskupinySkupin
    {
        public PodskupinySkupin()
        {
            this.MapaRozmeryVlastnosti = new HashSet<MapaRozmeryVlastnosti>();
            this.Podskupiny2Zakaznici = new HashSet<Podskupiny2Zakaznici>();
            this.VariantyPodskupinySkupin = new HashSet<VariantyPodskupinySkupin>();
            this.Vlastnosti2PodskupinySkupin = new HashSet<Vlastnosti2PodskupinySkupin>();
        }
    
        public System.Guid PodskupinySkupinID { get; set; }
        public System.Guid Skupina { get; set; }
        public System.Guid Podskupina { get; set; }
        public string Poznamka { get; set; }
        /// <summary>
        /// TimeStmp is a non-nullable DateTime, so an instance that never sets it holds
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime TimeStmp { get; set; }
    
        public virtual ICollection<MapaRozmeryVlastnosti> MapaRozmeryVlastnosti { get; set; }
        public virtual Podskupiny Podskupiny { get; set; }
        public virtual ICollection<Podskupiny2Zakaznici> Podskupiny2Zakaznici { get; set; }
        public virtual Skupiny Skupiny { get; set; }
        public virtual ICollection<VariantyPodskupinySkupin> VariantyPodskupinySkupin { get; set; }
        public virtual ICollection<Vlastnosti2PodskupinySkupin> Vlastnosti2PodskupinySkupin { get; set; }
    }
}
