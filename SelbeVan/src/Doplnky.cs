/*
 * Holds one Doplnky record linking a Dily and a Varianty, plus an int TypDoplnku and a Zakaznik
 * Guid that has no navigation property.
 */
using System;

namespace SelbeVan
{
    public class Doplnky
    {
        public System.Guid DoplnkyID { get; set; }

        public System.Guid Dil { get; set; }

        public int TypDoplnku { get; set; }

        public System.Guid Zakaznik { get; set; }

        public System.Guid Varianta { get; set; }

        public virtual Varianty Varianty { get; set; }

        public virtual Dily Dily { get; set; }
    }
}
