/*
 * Holds one DataVarianty record with Guid columns DilVarianty, Vlastnost and HodnotaVlastnosti,
 * and navigation properties to Vlastnosti and Dily2Varianty only.
 */
using System;

namespace SelbeVan
{
    public class DataVarianty
    {
        public System.Guid DataVariantyID { get; set; }
        public System.Guid DilVarianty { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }

        public virtual Vlastnosti Vlastnosti { get; set; }
        public virtual Dily2Varianty Dily2Varianty { get; set; }
    }
}
