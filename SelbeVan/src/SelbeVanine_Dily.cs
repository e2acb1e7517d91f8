/*
 * Returns the Dily rows whose DilID appears among the OblibenePolozky entries of one ZakaznikID,
 * optionally narrowed to one Druh and always sorted by Oznaceni.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        public List<Dily> GetOblibenePolozkyList(Guid ZakaznikID, Guid DruhDiluID)
        {
            List<Dily> retVal = new List<Dily>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The query is only composed here; the OblibenePolozky subquery acts as a
                // membership test, and nothing runs until ToList inside the using block.
                var t = entity.Dily.Where(w => entity.OblibenePolozky.Where(wo => wo.Zakaznik.Equals(ZakaznikID)).Select(s => s.Dil).Contains(w.DilID));
                // Guid.Empty for DruhDiluID skips the Druh filter.
                if (!DruhDiluID.Equals(Guid.Empty))
                {
                    t = t.Where(w => w.Druh.Value.Equals(DruhDiluID));
                }
                retVal = t.OrderBy(o => o.Oznaceni).ToList();
            }
            return retVal;
        }
    }
}
