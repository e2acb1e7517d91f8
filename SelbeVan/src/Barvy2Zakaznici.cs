/*
 * Link record pairing one Barvy with one Zakaznici through the Guid columns Barva and Zakaznik,
 * each with its navigation property.
 */
using System;

namespace SelbeVan
{
    public class Barvy2Zakaznici
    {
        public System.Guid Barvy2ZakazniciID { get; set; }

        public System.Guid Zakaznik { get; set; }

        public System.Guid Barva { get; set; }

        public virtual Barvy Barvy { get; set; }

        public virtual Zakaznici Zakaznici { get; set; }
    }
}
