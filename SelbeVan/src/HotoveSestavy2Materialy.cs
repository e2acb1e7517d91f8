/*
 * Link record pairing one HotoveSestavy with one Materialy, with an AssignValue flag kept per
 * pair.
 */
using System;

namespace SelbeVan
{
    public class HotoveSestavy2Materialy
    {
        public System.Guid HotoveSestavy2MaterialyID { get; set; }
        public System.Guid HotovaSestava { get; set; }
        public System.Guid Material { get; set; }

        public bool AssignValue { get; set; }

        public virtual HotoveSestavy HotoveSestavy { get; set; }

        public virtual Materialy Materialy { get; set; }
    }
}
