/*
 * Reads property values of a finished assembly from the vw_DataPropHotoveSestavyHodnoty view,
 * where Zakaznik equal to Guid.Empty marks a default row and any other value marks a
 * customer-specific row. Each method materializes its list before its context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        /// <summary>
        /// Returns default and customer-specific rows alike, with no filter on Zakaznik.
        /// </summary>
        public List<vw_DataPropHotoveSestavyHodnoty> GetDataPropHotoveSestavy(Guid HotovaSestavaID)
        {
            List<vw_DataPropHotoveSestavyHodnoty> allData = new List<vw_DataPropHotoveSestavyHodnoty>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                allData = entity.vw_DataPropHotoveSestavyHodnoty
                    .Where(vw => vw.HotovaSestava.CompareTo(HotovaSestavaID) == 0).ToList();
            }

            return allData;
        }


        public List<vw_DataPropHotoveSestavyHodnoty> GetDataPropHotoveSestavy(Guid HotovaSestavaID, Guid ZakaznikID)
        {
            List<vw_DataPropHotoveSestavyHodnoty> allData = new List<vw_DataPropHotoveSestavyHodnoty>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {                
                // Customer rows override defaults per VlastnostID: with defaults for properties A
                // and B and a customer row for B, the result is default A plus customer B. Concat
                // keeps no guaranteed order. If ZakaznikID is Guid.Empty, every default is
                // excluded and then added back, so only the defaults are returned.
                allData = entity.vw_DataPropHotoveSestavyHodnoty.Where(w => w.HotovaSestava == HotovaSestavaID && w.Zakaznik == Guid.Empty
                    && entity.vw_DataPropHotoveSestavyHodnoty.Where(w1 => w1.HotovaSestava == HotovaSestavaID && w1.Zakaznik == ZakaznikID).Select(s => s.VlastnostID).Contains(w.VlastnostID) == false)
                    .Concat
                    (entity.vw_DataPropHotoveSestavyHodnoty.Where(w => w.HotovaSestava == HotovaSestavaID && w.Zakaznik == ZakaznikID)).ToList();
            }
            return allData;
        }

        /// <summary>
        /// Returns only the default rows, with no customer overrides.
        /// </summary>
        public List<vw_DataPropHotoveSestavyHodnoty> GetBasicDataPropHotoveSestavy(Guid HotovaSestavaID)
        {
            List<vw_DataPropHotoveSestavyHodnoty> lHodnotyVlastnosti = new List<vw_DataPropHotoveSestavyHodnoty>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                lHodnotyVlastnosti = entity.vw_DataPropHotoveSestavyHodnoty
                    .Where(vw => vw.HotovaSestava.Equals(HotovaSestavaID) && vw.Zakaznik == Guid.Empty).ToList();
            }

            return lHodnotyVlastnosti;
        }
    }
}
