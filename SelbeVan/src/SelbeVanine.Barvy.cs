/*
 * Reads and maintains colour records in the Barvy table through the SeldaNorEntities context. Each
 * method opens its own context in a using block and disposes it before returning, so no entity or
 * context is shared between calls. The name and usage checks are separate queries, and the add,
 * edit and delete methods do not call them themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        public bool ExistPovoleneBarvy(Guid ZakaznikID)
        {
            bool ret = false;
            using (var entity = new SeldaNorEntities())
            {
                // True when at least one colour's BarvaID appears among the Barva values linked to
                // this customer in Barvy2Zakaznici.
                ret = entity.Barvy.Any(w => entity.Barvy2Zakaznici.Where(z => z.Zakaznik.Equals(ZakaznikID)).Select(s => s.Barva).Contains(w.BarvaID));
            }
            return ret;
        }

        public string GetBarvaName(Guid BarvaID)
        {
            string ret = string.Empty;
            using (var entity = new SeldaNorEntities())
            {
                // FirstOrDefault yields null when no colour matches, so the method then returns
                // null rather than the empty string it starts with.
                var barva = entity.Barvy.Where(b => b.BarvaID.Equals(BarvaID)).Select(s => s.Nazev).FirstOrDefault();
                ret = barva;
            }
            return ret;
        }

        public static bool ExistsBarvaNazev(string Nazev)
        {
            bool exist;
            using (var entity = new SeldaNorEntities())
            {
                // Both sides are lowered before comparing, so "Red" and "red" count as the same
                // name.
                exist = entity.Barvy.Any(z => z.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return exist;
        }

        public void AddBarva(string Nazev)
        {
            using (var entity = new SeldaNorEntities())
            {
                var barva = new Barvy
                {
                    BarvaID = Guid.NewGuid(),
                    Nazev = Nazev
                };
                entity.Barvy.Add(barva);
                entity.SaveChanges();
            }
        }

        public void EditBarva(Guid BarvaID, string Nazev)
        {
            using (var entity = new SeldaNorEntities())
            {
                var barva = entity.Barvy.Where(f => f.BarvaID.Equals(BarvaID)).FirstOrDefault();
                barva.Nazev = Nazev;
                entity.SaveChanges();
            }
        }

        public bool IsBarvaUsed(Guid BarvaID)
        {
            bool result = true;
            using (var entity = new SeldaNorEntities())
            {
                // True as soon as any order position refers to this colour.
                result = entity.PoziceZakazek.Any(a => a.Barva.Equals(BarvaID));
            }
            return result;
        }

        public void DeleteBarva(Guid BarvaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                var barva = entity.Barvy.Where(f => f.BarvaID.Equals(BarvaID)).FirstOrDefault();
                entity.Barvy.Remove(barva);
                entity.SaveChanges();
            }
        }
    }
}
