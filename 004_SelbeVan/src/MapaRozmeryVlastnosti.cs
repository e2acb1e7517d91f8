namespace SelbeVan
{
    using System;
    
    public partial class MapaRozmeryVlastnosti
    {
        /// <summary>
        /// Each row links one group subgroup and one dimension number to a property.
        /// </summary>
        public System.Guid MapaRozmeryVlastnostiID { get; set; }
        public System.Guid PodskupinaSkupiny { get; set; }
        /// <summary>
        /// Rozmer is the dimension number that gets mapped, not a measured length.
        /// </summary>
        public int Rozmer { get; set; }
        public System.Guid Vlastnost { get; set; }
    
        public virtual PodskupinySkupin PodskupinySkupin { get; set; }
        public virtual Vlastnosti Vlastnosti { get; set; }
    }
}
