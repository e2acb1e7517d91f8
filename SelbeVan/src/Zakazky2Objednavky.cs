/*
 * Link entity pairing one Objednavky row with one Zakazky row through two Guid keys, each with its
 * own virtual navigation property.
 */
using System;

namespace SelbeVan
{
    public partial class Zakazky2Objednavky
    {
        public System.Guid Zakazky2ObjednavkyID { get; set; }
        public System.Guid Objednavka { get; set; }
        public System.Guid Zakazka { get; set; }
    
        public virtual Objednavky Objednavky { get; set; }
        public virtual Zakazky Zakazky { get; set; }
    }
}
