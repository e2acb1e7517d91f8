/*
 * Deletes the property links of a finished assembly (Vlastnosti2HotoveSestavy rows) together with
 * the HodnotyVlastnosti rows those links point to through their Hodnota column. One overload
 * clears every link of the assembly and the other clears a single link. Each call opens its own
 * SeldaNorEntities context and loads both row sets. It marks both sets for removal and commits
 * them in one SaveChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{   
    public partial class SelbeVanine
    {
        public bool DeleteHodnotyHotovychSestav(Guid HotovaSestavaID)
        {        

            bool processOK = true;
            using (SeldaNorEntities entity = new SeldaNorEntities ())
            {
                List<Vlastnosti2HotoveSestavy> lVlastnosti2HotoveSestavy = entity.Vlastnosti2HotoveSestavy.Where(v => v.HotovaSestava.CompareTo(HotovaSestavaID) == 0).ToList();
                // The link filter is repeated inside this query so the value lookup is evaluated
                // by the database rather than against the list loaded above. When the assembly has
                // no links, both lists are empty and nothing is removed.
                List<HodnotyVlastnosti> lHodnoty = entity.HodnotyVlastnosti.Where(hv => entity.Vlastnosti2HotoveSestavy.Where(v => v.HotovaSestava.CompareTo(HotovaSestavaID) == 0).Select(vx => vx.Hodnota).Contains(hv.HodnotaVlastnostiID)).ToList();
                entity.HodnotyVlastnosti.RemoveRange(lHodnoty);
                entity.Vlastnosti2HotoveSestavy.RemoveRange(lVlastnosti2HotoveSestavy);
                entity.SaveChanges();
            }
            // Always true when reached; a failure surfaces as an exception from the query or
            // SaveChanges instead of a false result.
            return processOK;
        }

        /// <summary>
        /// A link is removed only if its ID matches and it also belongs to the given assembly; a
        /// link ID from another assembly deletes nothing.
        /// </summary>
        public bool DeleteHodnotyHotovychSestav(Guid HotovaSestavaID, Guid Vlastnosti2HotoveSestavyID)
        {


            bool processOK = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<Vlastnosti2HotoveSestavy> lVlastnosti2HotoveSestavy = entity.Vlastnosti2HotoveSestavy.Where(v => v.HotovaSestava.Equals(HotovaSestavaID) && v.Vlastnosti2HotoveSestavyID.Equals(Vlastnosti2HotoveSestavyID)).ToList();
                List<HodnotyVlastnosti> lHodnoty = entity.HodnotyVlastnosti.Where(hv => entity.Vlastnosti2HotoveSestavy.Where(v => v.HotovaSestava.Equals(HotovaSestavaID) && v.Vlastnosti2HotoveSestavyID.Equals(Vlastnosti2HotoveSestavyID)).Select(vx => vx.Hodnota).Contains(hv.HodnotaVlastnostiID)).ToList();
                entity.HodnotyVlastnosti.RemoveRange(lHodnoty);
                entity.Vlastnosti2HotoveSestavy.RemoveRange(lVlastnosti2HotoveSestavy);
                entity.SaveChanges();
            }
            return processOK;
        }
    }

}
