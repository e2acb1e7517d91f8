/*
 * Link record giving how many of one Dily belong to one Objednavky as a decimal PocetDilu, with an
 * optional CenaRabat that may be null.
 */
using System;

namespace SelbeVan
{
    public class Dily2Objednavky
    {
        public System.Guid Dily2ObjednavkyID { get; set; }

        public System.Guid Objednavka { get; set; }

        public System.Guid Dil { get; set; }

        public decimal PocetDilu { get; set; }

        public Nullable<decimal> CenaRabat { get; set; }

        public virtual Dily Dily { get; set; }

        public virtual Objednavky Objednavky { get; set; }
    }
}
