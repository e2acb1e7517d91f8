/*
 * Entity row, exposed by SeldaNorEntities as the MapaRozmeryVlastnosti set, that ties an int
 * Rozmer to Guid values for PodskupinaSkupiny and Vlastnost.
 */
namespace SelbeVan
{
    using System;
    
    public partial class MapaRozmeryVlastnosti
    {
        public System.Guid MapaRozmeryVlastnostiID { get; set; }
        public System.Guid PodskupinaSkupiny { get; set; }
        /// <summary>
        /// Rozmer is stored as a plain int, so nothing blocks values outside Rozmery. For example,
        /// (int)Rozmery.Rozmer3 is 2 and (int)Rozmery.Rozmer8 is 7.
        /// </summary>
        public int Rozmer { get; set; }
        public System.Guid Vlastnost { get; set; }

        /// <summary>
        /// Values of Rozmer: the 0-based dimension slot of the shape.
        /// </summary>
        public enum Rozmery { Rozmer1 = 0, Rozmer2, Rozmer3, Rozmer4, Rozmer5, Rozmer6, Rozmer7, Rozmer8 }
    
        public virtual PodskupinySkupin PodskupinySkupin { get; set; }
        public virtual Vlastnosti Vlastnosti { get; set; }
    }
}
