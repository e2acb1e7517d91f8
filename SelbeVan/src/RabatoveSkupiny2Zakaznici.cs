/*
 * Links a RabatoveSkupiny to a Zakaznici and carries its own decimal Rabat; nothing here copies it
 * from, or compares it with, the group's Rabat.
 */
using System;

namespace SelbeVan
{
    public partial class RabatoveSkupiny2Zakaznici
    {
        public System.Guid RabatovaSkupina2ZakaznikID { get; set; }
        public System.Guid RabatovaSkupina { get; set; }
        public System.Guid Zakaznik { get; set; }
        public decimal Rabat { get; set; }
    
        public virtual RabatoveSkupiny RabatoveSkupiny { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
    }
}
