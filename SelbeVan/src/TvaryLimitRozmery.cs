/*
 * Sets MinHodnota and MaxHodnota bounds for one short Rozmer index of a Skupiny; either bound may
 * be null independently of the other.
 */
using System;

namespace SelbeVan
{
    public partial class TvaryLimitRozmery
    {
        public System.Guid TvarLimitRozmerID { get; set; }
        public System.Guid Skupina { get; set; }
        public short Rozmer { get; set; }
        public Nullable<decimal> MinHodnota { get; set; }
        public Nullable<decimal> MaxHodnota { get; set; }
    
        public virtual Skupiny Skupiny { get; set; }
    }
}
