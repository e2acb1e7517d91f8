/*
 * Entity row pairing a Podskupina Guid with a Zakaznik Guid, with navigation properties to
 * PodskupinySkupin and Zakaznici.
 */
namespace SelbeVan
{
    using System;
    
    public partial class Podskupiny2Zakaznici
    {
        public System.Guid Podskupiny2ZakazniciID { get; set; }
        public System.Guid Podskupina { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual PodskupinySkupin PodskupinySkupin { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
    }
}
