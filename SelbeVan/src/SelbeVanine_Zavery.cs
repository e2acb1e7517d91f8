/*
 * Reads and maintains Zavery rows grouped by Skupina, plus a PoziceZakazekDorny lookup ordered by
 * Kridlo. GetZaverList wraps each Zavery row in a Zaver together with its PodskupinySkupin and
 * Varianty, loading each of these only when its key is not Guid.Empty. Writes open a fresh
 * SeldaNorEntities context, change Zavery and save at once. DeleteZaverySkupiny clears a whole
 * Skupina in a single SaveChanges.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace SelbeVan
{
    public partial class SelbeVanine
    {

        public List<PoziceZakazekDorny> GetPoziceZakazekDornyList(Guid PoziceZakazkyID)
        {
            List<PoziceZakazekDorny> retVal = new List<PoziceZakazekDorny>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.PoziceZakazekDorny.Where(w => w.PoziceZakazky.Equals(PoziceZakazkyID)).OrderBy(o => o.Kridlo).ToList();
            }
            return retVal;
        }

        public List<Zaver> GetZaverList(Guid skupinaID)
        {
            List<Zaver> retVal = new List<Zaver>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // ToList loads the Zavery rows before the loop, so the per-row PodskupinySkupin
                // and Varianty queries run one after another on the same open context, with at
                // most two extra queries per row.
                entity.Zavery.Where(w => w.Skupina.Equals(skupinaID)).ToList().ForEach(item =>
                {
                    // Empty placeholder objects reach Zaver when a key is Guid.Empty, while a
                    // non-empty key with no matching row gives null instead.
                    Varianty v = new Varianty();
                    PodskupinySkupin ps = new PodskupinySkupin();
                    if (!item.Podskupina.Equals(Guid.Empty))
                    {
                        ps = entity.PodskupinySkupin.Where(w => w.PodskupinySkupinID.Equals(item.Podskupina)).FirstOrDefault();
                    }
                    if (!item.Varianta.Equals(Guid.Empty))
                    {
                        v = entity.Varianty.Where(f => f.VariantaID.Equals(item.Varianta)).FirstOrDefault();
                    }
                    Zaver z = new Zaver(item, ps, v);
                    retVal.Add(z);
                });
            }
            return retVal;
        }

        public void AddZavery(Guid skupinaID, Guid dilID, Guid podskupinySkupinID, decimal mnozstvi, Guid variantaID, Guid zakaznikID)
        {
            using (SeldaNorEntities entinity = new SeldaNorEntities())
            {
                Zavery zav = new Zavery();
                zav.ZaveryID = Guid.NewGuid();
                zav.Skupina = skupinaID;
                zav.Dil = dilID;
                zav.Podskupina = podskupinySkupinID;
                // The decimal is cast to int, which truncates toward zero: 2.7m becomes 2 and
                // -1.5m becomes -1. A value outside int range throws OverflowException.
                zav.Mnozstvi = (int)mnozstvi;
                zav.Varianta = variantaID;
                zav.Zakaznik = zakaznikID;
                entinity.Zavery.Add(zav);
                entinity.SaveChanges();
            }
        }

        public void EditZavery(Guid zaverID, Guid skupinaID, Guid dilID, Guid podskupinySkupinID, decimal mnozstvi, Guid variantaID, Guid zakaznikID)
        {
            using (SeldaNorEntities entinity = new SeldaNorEntities())
            {
                // Every field except ZaveryID is overwritten, including Skupina, so an edit can
                // move a row to another Skupina.
                Zavery zav = entinity.Zavery.Where(f => f.ZaveryID.Equals(zaverID)).FirstOrDefault();
                zav.Skupina = skupinaID;
                zav.Dil = dilID;
                zav.Podskupina = podskupinySkupinID;
                zav.Mnozstvi = (int)mnozstvi;
                zav.Varianta = variantaID;
                zav.Zakaznik = zakaznikID;
                entinity.SaveChanges();
            }
        }

        public void DeleteZaver(Guid zaverID)
        {
            using (SeldaNorEntities entinity = new SeldaNorEntities())
            {
                Zavery zav = entinity.Zavery.Where(f => f.ZaveryID.Equals(zaverID)).FirstOrDefault();
                entinity.Zavery.Remove(zav);
                entinity.SaveChanges();
            }
        }

        public void DeleteZaverySkupiny(Guid SkupinaID)
        {
            using (SeldaNorEntities entinity = new SeldaNorEntities())
            {
                // All Zavery of the Skupina are removed in one SaveChanges; an unknown SkupinaID
                // gives an empty list, and nothing is deleted.
                List<Zavery> zavery = entinity.Zavery.Where(w => w.Skupina.Equals(SkupinaID)).ToList();
                entinity.Zavery.RemoveRange(zavery);
                entinity.SaveChanges();
            }
        } 
    }
}
