/*
 * Reads and writes groups (Skupiny) and their links to assemblies (Sestavy), each method using its
 * own short-lived SeldaNorEntities context. The Exists overloads test name or key clashes
 * case-insensitively. The list methods project rows into Skupina objects. They take the display
 * code of the opening type and the name of the shape alias, and differ only in how groups are
 * selected and ordered: by Klic, or by the wing order (PoradiKridla) from the vw_SkupinySestav
 * view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        public static bool ExistsSkupinaNazev(string Nazev)
        {
            bool exist;
            using (var entity = new SeldaNorEntities())
            {
                exist = entity.Skupiny.Any(s => s.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return exist;
        }

        /// <summary>
        /// Rows with the given skupinaID are skipped, so a group being edited does not clash with
        /// its own current name.
        /// </summary>
        public static bool ExistsSkupinaNazev(string Nazev, Guid skupinaID)
        {
            bool exist;
            using (var entity = new SeldaNorEntities())
            {
                exist = entity.Skupiny.Any(s => s.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0 && s.SkupinaID.CompareTo(skupinaID) != 0);
            }
            return exist;
        }

        public static bool ExistsSkupinaKlic(string Klic)
        {
            bool exist;
            using (var entity = new SeldaNorEntities())
            {
                exist = entity.Skupiny.Any(s => s.Klic.ToLower().CompareTo(Klic.ToLower()) == 0);
            }
            return exist;
        }

        /// <summary>
        /// Same rule as the name overload, applied to Klic: matching ignores case and skips the
        /// group with the given ID.
        /// </summary>
        public static bool ExistsSkupinaKlic(string Klic, Guid skupinaID)
        {
            bool exist;
            using (var entity = new SeldaNorEntities())
            {
                exist = entity.Skupiny.Any(s => s.Klic.ToLower().CompareTo(Klic.ToLower()) == 0 && s.SkupinaID.CompareTo(skupinaID) != 0);
            }
            return exist;
        }

        public void AddSkupiny(string Klic, string Nazev, Guid Otvirka, bool Klika, int PosKliky, Guid Tvar, string Poznamka)
        {
            using (var entity = new SeldaNorEntities())
            {
                var skupina = new Skupiny()
                {
                    SkupinaID = Guid.NewGuid(),
                    Nazev = Nazev,
                    Klic = Klic,
                    TypOtvirky = Otvirka,
                    Klika = Klika,
                    UmisteniKliky = PosKliky,
                    Tvar = Tvar,
                    Hlaseni = string.Empty,
                    Poznamka = Poznamka
                };
                entity.Skupiny.Add(skupina);
                entity.SaveChanges();
            }
        }

        public void AddSkupina2Sestava(Guid SkupinaID, Guid SestavaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                var assign = new Skupiny2Sestavy()
                {
                    Skupina2SestavaID = Guid.NewGuid(),
                    Skupina = SkupinaID,
                    Sestava = SestavaID,
                    Zakaznik = Guid.Empty,
                    PoradiKridla = 1
                };
                entity.Skupiny2Sestavy.Add(assign);
                entity.SaveChanges();
            }
        }

        public List<Skupina> GetSkupinyList()
        {
            var lst = new List<Skupina>();
            using (var entity = new SeldaNorEntities())
            {
                // TypOtvirky and Tvar are filled from the related TypyOtvirky.Kod and
                // TvaryAliasy.Nazev, not from the stored IDs.
                lst = entity.Skupiny.Select(s => new Skupina
                {
                    SkupinaID = s.SkupinaID,
                    Klic = s.Klic,
                    Nazev = s.Nazev,
                    TypOtvirky = s.TypyOtvirky.Kod,
                    Klika = s.Klika,
                    Tvar = s.TvaryAliasy.Nazev,
                    UmisteniKliky = s.UmisteniKliky,
                    Poznamka = s.Poznamka
                }).OrderBy(s => s.Klic).ToList();
            }
            return lst;
        }

        public List<Skupina> GetSkupinyList(Guid SestavaID)
        {
            var skupiny = new List<Guid>();
            var lst = new List<Skupina>();
            using (var entity = new SeldaNorEntities())
            {
                // The group IDs are loaded into memory first. The Contains in the next query then
                // tests each group's ID against that list.
                skupiny = entity.vw_SkupinySestav.Where(ss => ss.Sestava.CompareTo(SestavaID) == 0).Select(s => s.Skupina).ToList();
                lst = entity.Skupiny.Where(s => skupiny.Contains(s.SkupinaID)).Select(s => new Skupina
                {
                    SkupinaID = s.SkupinaID,
                    Klic = s.Klic,
                    Nazev = s.Nazev,
                    TypOtvirky = s.TypyOtvirky.Kod,
                    Klika = s.Klika,
                    Tvar = s.TvaryAliasy.Nazev,
                    UmisteniKliky = s.UmisteniKliky,
                    Poznamka = s.Poznamka
                }).OrderBy(s => s.Klic).ToList();
            }
            return lst;
        }

        public List<Skupina> GetSkupinyListByPoradiKridla(Guid SestavaID, Guid ZakaznikID)
        {
            var skupiny = new List<Guid>();
            var lst = new List<Skupina>();
            using (var entity = new SeldaNorEntities())
            {
                // The rows are loaded in wing order and then passed, with the context and customer
                // ID, to Filter. The group IDs it returns keep the order they come back in.
                var skupinySestav = entity.vw_SkupinySestav.Where(ss => ss.Sestava.CompareTo(SestavaID) == 0).OrderBy(o => o.PoradiKridla).ToList();
                skupiny = skupinySestav.Filter(entity, ZakaznikID).Select(s => s.Skupina).ToList();
                lst = entity.Skupiny.Where(s => skupiny.Contains(s.SkupinaID)).Select(s => new Skupina
                {
                    SkupinaID = s.SkupinaID,
                    Klic = s.Klic,
                    Nazev = s.Nazev,
                    TypOtvirky = s.TypyOtvirky.Kod,
                    Klika = s.Klika,
                    Tvar = s.TvaryAliasy.Nazev,
                    UmisteniKliky = s.UmisteniKliky,
                    Poznamka = s.Poznamka
                }).ToList();
                // Results read back from Skupiny do not keep the order of the ID list, so they are
                // sorted by their position in skupiny. For example, with skupiny [B, A], B gets
                // index 0 and A gets index 1, giving B then A. IndexOf uses the first occurrence
                // of an ID.
                lst = lst.OrderBy(s => skupiny.IndexOf(s.SkupinaID)).ToList();
            }
            return lst;
        }

        public List<Skupina> GetSkupinyListWithOrder(Guid SestavaID)
        {
            var skupiny = new List<Guid>();
            var lst = new List<Skupina>();
            using (var entity = new SeldaNorEntities())
            {
                var skupinySestav = entity.vw_SkupinySestav.Where(ss => ss.Sestava.CompareTo(SestavaID) == 0);
                // Group IDs and wing orders are taken together from the view, so each loaded group
                // can get its order back afterwards.
                var skupinyex = skupinySestav.Select(s => new { s.Skupina, s.PoradiKridla }).ToList();
                skupiny = skupinyex.Select(s => s.Skupina).ToList();
                lst = entity.Skupiny.Where(s => skupiny.Contains(s.SkupinaID)).Select(s => new Skupina
                {
                    SkupinaID = s.SkupinaID,
                    Klic = s.Klic,
                    Nazev = s.Nazev,
                    TypOtvirky = s.TypyOtvirky.Kod,
                    Klika = s.Klika,
                    Tvar = s.TvaryAliasy.Nazev,
                    UmisteniKliky = s.UmisteniKliky,
                    Poznamka = s.Poznamka
                }).ToList();
                lst.ForEach(item => {
                    // Each group takes PoradiKridla from the first matching view row. If a group
                    // appears in several rows of the assembly, only that first value is used.
                    item.PoradiKridla = skupinyex.Where(sx => sx.Skupina.Equals(item.SkupinaID)).Select(sxk => sxk.PoradiKridla).FirstOrDefault();
                });
                // Groups are sorted by the wing order just assigned, with groups of equal order
                // keeping their current relative order.
                lst = lst.OrderBy(s => s.PoradiKridla).ToList();
            }
            return lst;
        }
    }
}
