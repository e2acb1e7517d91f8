/*
 * Link record pairing one HotoveSestavy with one Zakaznici through Guid columns, each with its
 * navigation property.
 */
using System;

namespace SelbeVan
{
    public class HotoveSestavy2Zakaznici
    {
        public System.Guid HotoveSestavy2ZakazniciID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid HotovaSestava { get; set; }

        public virtual HotoveSestavy HotoveSestavy { get; set; }

        public virtual Zakaznici Zakaznici { get; set; }
    }
}
