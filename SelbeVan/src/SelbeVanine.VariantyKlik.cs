/*
 * Reads and writes records through SeldaNorEntities, opening a fresh context in a using block for
 * every call so no tracked entities outlive a method. One group lists Zakazky, either for one
 * Zakaznik, each paired with a flag for linked Zakazky2Objednavky rows, or for every Zakaznik tied
 * to a Uzivatel within a creation window. The rest maintains Varianty2Kliky links and the
 * VariantyKliky2Skupiny rows that attach them to a Skupina. The Is...Used checks report whether a
 * Varianta or Skupina is still referenced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;








namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        public List<ZakazkyEx> GetZakazkyList(Guid ZakaznikID,bool AllItems=false)
        {
            List<ZakazkyEx> oCol = new List<ZakazkyEx>();

            using (var entity = new SeldaNorEntities())
            {

                if (AllItems)
                {
                    // Sorting runs in memory after the first ToList, so every Zakazky row of the
                    // customer is loaded before ordering, newest DatumVytvoreni first with
                    // Oznaceni breaking ties.
                    oCol = (from z in entity.Zakazky where z.Zakaznik.Equals(ZakaznikID)
                        select new
                        {
                            // io becomes true when at least one Zakazky2Objednavky row references
                            // this ZakazkaID, and is passed to ZakazkyEx with the entity.
                            zak = z,
                            io = (from a in entity.Zakazky2Objednavky where a.Zakazka == z.ZakazkaID select a).Any()
                        }
                        ).ToList().OrderByDescending(o => o.zak.DatumVytvoreni).ThenBy(o=>o.zak.Oznaceni).Select(s1=>new ZakazkyEx(s1.zak,s1.io)).ToList();
                }
                else
                {
                    // Differs from the AllItems branch only in Take(15), which keeps the 15 newest
                    // after the in-memory sort rather than limiting the database query.
                    oCol = (from z in entity.Zakazky
                        where z.Zakaznik.Equals(ZakaznikID)
                        select new
                        {
                            zak = z,
                            io = (from a in entity.Zakazky2Objednavky where a.Zakazka == z.ZakazkaID select a).Any()
                        }
                        ).ToList().OrderByDescending(o => o.zak.DatumVytvoreni).ThenBy(o=>o.zak.Oznaceni).Take(15).Select(s1=>new ZakazkyEx(s1.zak,s1.io))
                        .ToList();
                }



            }

            return oCol;
        }

        public List<Zakazky> GetUzivatelZakazkyList(Guid UzivatelID,DateTime ZakazkyOd,DateTime ZakazkyDo)
        {

            var oRtn = new List<Zakazky>();

            // Od is the upper bound and Do the lower. A ZakazkyOd on day 10 at 14:00 becomes day
            // 10 at 23:59:59, and a ZakazkyDo on day 3 at 08:00 becomes day 3 at 00:00, so rows
            // created from day 3 through the end of day 10 match. If ZakazkyOd falls before
            // ZakazkyDo, nothing matches.
            var aPar = new
            {
                UzivatelID = UzivatelID,
                Od=ZakazkyOd.Date.AddDays(1).Subtract(new TimeSpan(0,0,1)),
                Do = ZakazkyDo.Date
            };


            using (var entity = new SeldaNorEntities())
            {

                // The Uzivatele2Zakaznici subquery limits results to Zakazky of customers linked
                // to the user, returned newest first.
                oRtn =
                    entity.Zakazky
                        .Where(z => entity.Uzivatele2Zakaznici.Where(u => u.Uzivatel.Equals(aPar.UzivatelID)).Select(s => s.Zakaznik).Contains(z.Zakaznik)
                        && z.DatumVytvoreni<=aPar.Od && z.DatumVytvoreni>=aPar.Do)
                        .OrderByDescending(o => o.DatumVytvoreni).ToList();
            }
            return oRtn;
        }

        public List<Varianty> GetVarianty2KlikyList()
        {
            var oRtn = new List<Varianty>();

            using(var entity = new SeldaNorEntities())
            {
                // One Varianty per link row, so a Varianta linked twice appears twice.
                oRtn = entity.Varianty2Kliky.Select(vk=>vk.Varianty).OrderBy(v=>v.Klic).ToList();
            }

            return oRtn;
        }

        public List<Varianty> GetVarianty2KlikyNotAssignedList()
        {
            var oRtn = new List<Varianty>();

            using(var entity = new SeldaNorEntities())
            {
                // The complement of GetVarianty2KlikyList: Varianty whose VariantaID has no
                // Varianty2Kliky row.
                oRtn = entity.Varianty.Where(v=>entity.Varianty2Kliky.Select(vk=>vk.Varianta).Contains(v.VariantaID)==false).OrderBy(v=>v.Klic).ToList();
            }

            return oRtn;

        }

        public void AddVarianta2Kliky(Guid VariantaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                Varianty2Kliky oNew = new Varianty2Kliky();
                // Nothing here checks for an existing link, so calling twice for one VariantaID
                // stores two rows.
                oNew.Varianty2KlikyID = Guid.NewGuid();
                oNew.Varianta = VariantaID;

                entity.Varianty2Kliky.Add(oNew);
                entity.SaveChanges();
            }
        }

        public void DeleteVarianta2Kliky(Guid VariantaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                // Only the first matching link is removed, even if several exist for the
                // VariantaID.
                var oItem = entity.Varianty2Kliky.Where(v => v.Varianta.CompareTo(VariantaID) == 0).FirstOrDefault();
                entity.Varianty2Kliky.Remove(oItem);
                entity.SaveChanges();
            }
        }

        public List<Skupina> GetSkupiny2Kliky()
        {
            var oRtn = new List<Skupina>();

            using (var entity = new SeldaNorEntities())
            {
                // Only groups with Klika set are returned, flattened with the TypyOtvirky code and
                // TvaryAliasy name in place of the related entities.
                oRtn = entity.Skupiny.Where(sk => sk.Klika == true).Select(s => new Skupina()
                {
                    SkupinaID = s.SkupinaID,
                    Klic = s.Klic,
                    Nazev = s.Nazev,
                    TypOtvirky = s.TypyOtvirky.Kod,
                    Klika = s.Klika,
                    Tvar = s.TvaryAliasy.Nazev,
                    UmisteniKliky = s.UmisteniKliky,
                    Poznamka = s.Poznamka,
                }).OrderBy(s => s.Klic).ToList();
            }

            return oRtn;
        }

        public void UpdateKliky2Skupina(Guid SkupinaID, List<Guid> Kliky)
        {
            using (var entity = new SeldaNorEntities())
            {

                // Old links are deleted and saved before the new ones are added, in two separate
                // saves. If the second fails, the group is left with no links. An empty Kliky list
                // just clears them.
                var aOld = entity.VariantyKliky2Skupiny.Where(vks => vks.Skupina.CompareTo(SkupinaID) == 0).ToList();
                entity.VariantyKliky2Skupiny.RemoveRange(aOld);
                entity.SaveChanges();

                foreach (var oGuid in Kliky)
                {
                    VariantyKliky2Skupiny oNew = new VariantyKliky2Skupiny();
                    oNew.VariantyKliky2SkupinyID = Guid.NewGuid();
                    oNew.Skupina = SkupinaID;
                    // Each Guid becomes the VariantaKliky value of a new row; duplicate Guids give
                    // duplicate rows. GetKliky2Skupiny reads these back through the Varianty2Kliky
                    // navigation.
                    oNew.VariantaKliky = oGuid;
                    entity.VariantyKliky2Skupiny.Add(oNew);
                }

                entity.SaveChanges();
            }
        }

        public List<VariantaKliky> GetKliky2Skupiny(Guid SkupinaID)
        {
            var oRtn = new List<VariantaKliky>();

            using (var entity = new SeldaNorEntities())
            {
                // Each result carries the link id plus the linked Varianta's id, Nazev and Klic,
                // sorted by Klic.
                oRtn = entity.VariantyKliky2Skupiny.Where(vks => vks.Skupina.CompareTo(SkupinaID) == 0).Select(v => new VariantaKliky()
                {
                    VariantaKlikyID = v.Varianty2Kliky.Varianty2KlikyID,
                    VariantaID = v.Varianty2Kliky.Varianty.VariantaID,
                    Nazev = v.Varianty2Kliky.Varianty.Nazev,
                    Klic = v.Varianty2Kliky.Varianty.Klic
                }).OrderBy(x => x.Klic).ToList();
            }

            return oRtn;
        }

        public List<VariantaKliky> GetVariantyKlikyList()
        {
            var oRtn = new List<VariantaKliky>();

            using (var entity = new SeldaNorEntities())
            {
                // Same shape as GetKliky2Skupiny but over every link, not filtered by group.
                oRtn = entity.Varianty2Kliky.Select(vk => new VariantaKliky()
                {
                    VariantaKlikyID = vk.Varianty2KlikyID,
                    VariantaID = vk.Varianta,
                    Nazev = vk.Varianty.Nazev,
                    Klic = vk.Varianty.Klic
                }).OrderBy(x => x.Klic).ToList();
            }

            return oRtn;
        }

        public bool IsVarianta2KlikaUsed(Guid VariantaID)
        {
            // The starting true is always overwritten, since Any() returns false when no row
            // matches.
            var oRtn = true;

            using (var entity = new SeldaNorEntities())
            {
                // Matched through the link's Varianta, so the argument is a VariantaID, not a
                // Varianty2KlikyID.
                oRtn = entity.VariantyKliky2Skupiny.Where(vks => vks.Varianty2Kliky.Varianta.Equals(VariantaID)).Any();
            }

            return oRtn;
        }

        public bool IsVariantaInDoplnekUsed(Guid VariantaID)
        {
            var oRtn = true;

            using (var entity = new SeldaNorEntities())
            {
                // True when any Doplnky row still points at this Varianta.
                oRtn = entity.Doplnky.Where(a => a.Varianta.Equals(VariantaID)).Any();
            }

            return oRtn;
        }

        public bool IsSkupinaInVariantaKlikaUsed(Guid SkupinaID)
        {
            var oRtn = true;

            using (var entity = new SeldaNorEntities())
            {
                // True when the Skupina has at least one VariantyKliky2Skupiny row, as
                // UpdateKliky2Skupina writes.
                oRtn = entity.VariantyKliky2Skupiny.Where(vks => vks.Skupina.CompareTo(SkupinaID) == 0).Any();
            }

            return oRtn;
        }

    }
}
