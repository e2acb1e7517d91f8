/*
 * Entity row holding required Guid keys for Zakaznik, TypSestavy and HotovaSestava, each with a
 * virtual navigation property.
 */
using System;

namespace SelbeVan
{
    public partial class VychoziHodnoty
    {
        public System.Guid VychoziHodnotaID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid TypSestavy { get; set; }
        public System.Guid HotovaSestava { get; set; }
        /// <summary>
        /// Dorn and Klika are nullable, so a row may leave them unset, and neither has a navigation
        /// property here.
        /// </summary>
        public Nullable<System.Guid> Dorn { get; set; }
        public Nullable<System.Guid> Klika { get; set; }
    
        public virtual HotoveSestavy HotoveSestavy { get; set; }
        public virtual TypySestav TypySestav { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
    }
}
