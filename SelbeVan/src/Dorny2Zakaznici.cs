/*
 * Link record pairing one Dorny with one Zakaznici; its own Guid is held in Dorny2Zakaznici1
 * because a member cannot share the class name.
 */
using System;

namespace SelbeVan
{
    public class Dorny2Zakaznici
    {
        public System.Guid Dorny2Zakaznici1 { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid Dorn { get; set; }

        public virtual Dorny Dorny { get; set; }

        public virtual Zakaznici Zakaznici { get; set; }
    }
}
