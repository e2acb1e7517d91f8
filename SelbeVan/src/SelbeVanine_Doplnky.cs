/*
 * Reads and changes Doplnky records. Each method opens its own SeldaNorEntities context, does one
 * read or one change and saves before the context is disposed, so no state carries over between
 * calls. Reads go through the vw_Doplnky view ordered by DilOznaceni, while writes target the
 * Doplnky set directly, keyed by DoplnkyID.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace SelbeVan
{
    public partial class SelbeVanine
    {

        public List<vw_Doplnky> GetVWDoplnkyList()
        {
            List<vw_Doplnky> retVal = new List<vw_Doplnky>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.vw_Doplnky.OrderBy(o => o.DilOznaceni).ToList();
            }
            return retVal;
        }

        public void AddDoplnek(Guid DilID, int TypDoplnku, Guid ZakaznikID, Guid VariantaID)
        {
            using (SeldaNorEntities entinity = new SeldaNorEntities())
            {
                Doplnky dop = new Doplnky();
                // The key is created with Guid.NewGuid, so every call inserts a new row even for
                // identical arguments; no duplicate check is made.
                dop.DoplnkyID = Guid.NewGuid();
                dop.Dil = DilID;
                dop.TypDoplnku = TypDoplnku;
                dop.Zakaznik = ZakaznikID;
                dop.Varianta = VariantaID;
                entinity.Doplnky.Add(dop);
                entinity.SaveChanges();
            }
        }

        public void EditDoplnek(Guid DoplnkyID, Guid DilID, int TypDoplnku, Guid ZakaznikID, Guid VariantaID)
        {
            using (SeldaNorEntities entinity = new SeldaNorEntities())
            {
                // Every field except the key is overwritten, so callers must pass current values
                // for fields they do not mean to change.
                Doplnky dop = entinity.Doplnky.Where(f => f.DoplnkyID.Equals(DoplnkyID)).FirstOrDefault();
                dop.Dil = DilID;
                dop.TypDoplnku = TypDoplnku;
                dop.Zakaznik = ZakaznikID;
                dop.Varianta = VariantaID;

                entinity.SaveChanges();
            }
        }

        public void DeleteDoplnek(Guid doplnekID)
        {
            using (SeldaNorEntities entinity = new SeldaNorEntities())
            {
                // The row is fetched by DoplnkyID first because Remove takes the loaded entity
                // instance.
                Doplnky dop = entinity.Doplnky.Where(f => f.DoplnkyID.Equals(doplnekID)).FirstOrDefault();
                entinity.Doplnky.Remove(dop);
                entinity.SaveChanges();
            }
        }

    }
}
