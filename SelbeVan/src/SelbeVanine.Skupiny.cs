/*
 * Reads and edits groups (Skupiny) and subgroups (Podskupiny) through SeldaNorEntities, with most
 * methods opening their own context in a using block and materialising results before it is
 * disposed, so calls share no state. The central logic picks the groups of an assembly (Sestava)
 * for one customer: links in Skupiny2Sestavy belong either to a customer or to everyone (Zakaznik
 * == Guid.Empty), and per wing position (PoradiKridla) the customer's groups take the place of the
 * general ones. GetSkupinyListWithOrder applies this rule to whole Skupiny records. The Filter
 * extension applies it to view rows already loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Returns the assembly's groups sorted by PoradiKridla. If the customer has no links for
        /// this assembly, only general groups are returned. Otherwise the customer's groups are
        /// returned, plus general groups for wing positions the customer does not cover. Example:
        /// customer links at wings 1 and 2 and general links at 1, 2 and 3 give the customer's
        /// groups for wings 1 and 2 and the general group for wing 3.
        /// </summary>
        public List<Skupina> GetSkupinyListWithOrder(Guid SestavaID, Guid ZakaznikID)
        {
            List<Guid> skupiny = new List<Guid>();

            var result = new List<Skupina>();

            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // výsledná sestava
                Sestavy sestava = seldaNorEntities.Sestavy.FirstOrDefault(q => q.SestavaID.Equals(SestavaID));
                // skupiny sestavy přiřazené na zákazníka
                List<Skupiny2Sestavy> skupinyZakaznikaSeSestavou = seldaNorEntities.Skupiny2Sestavy.Where(w => w.Sestava.Equals(SestavaID) && w.Zakaznik.Equals(ZakaznikID)).ToList();

                // These view rows cover links of every customer. In the customer branch they are
                // narrowed to the customer's groups; in the other branch they are replaced.
                IQueryable<vw_SkupinySestav> queryVwSkupiny = seldaNorEntities.vw_SkupinySestav.Where(ss => ss.Sestava.Equals(SestavaID) == true);
                var skupinyWithOrder = queryVwSkupiny.Select(s => new
                {
                    Skupina = s.Skupina,
                    PoradiKridla = s.PoradiKridla
                }).ToList();

                if (skupinyZakaznikaSeSestavou.Count() > 0)
                {
                    // The distinct, sorted wing positions the customer has their own groups for;
                    // general groups at these positions are dropped below.
                    List<byte> zakaznikOrderSkupiny = skupinyZakaznikaSeSestavou.Select(s => { return s.PoradiKridla; }).Distinct().OrderBy(o => { return o; }).ToList();

                    // Runs in memory and keeps the view rows whose group is one the customer is
                    // linked to.
                    var skupinaZakaznikaSeSestavou = skupinyWithOrder.Where(w => { return skupinyZakaznikaSeSestavou.Select(s => { return s.Skupiny.SkupinaID; }).ToList().Contains(w.Skupina); }).ToList();

                    // The view row alone does not give the link's owner, so it is joined to
                    // Skupiny2Sestavy on the link id to keep only general links (Zakaznik ==
                    // Guid.Empty).
                    var queryObecneSkupinySestavy = seldaNorEntities.vw_SkupinySestav
                        .Join
                        (
                            seldaNorEntities.Skupiny2Sestavy, 
                            ss => ss.Skupina2SestavaID, 
                            s2 => s2.Skupina2SestavaID, 
                            (ss, s2) => new { ss, s2 }
                        )
                        .Where(w => w.ss.Sestava.Equals(SestavaID) == true && w.s2.Zakaznik == Guid.Empty);

                    var skupinaObecneSeSestavou = queryObecneSkupinySestavy.Select(s => new
                    {
                        Skupina = s.ss.Skupina,
                        PoradiKridla = s.ss.PoradiKridla
                    }).ToList();

                    // A general group is added only when no customer group holds its wing
                    // position. Example: customer wings {1,2} with a general row at wing 3 adds
                    // just that row.
                    skupinaZakaznikaSeSestavou.AddRange(skupinaObecneSeSestavou.Where(w => zakaznikOrderSkupiny.Contains(w.PoradiKridla) == false));

                    // This assignment compiles because both anonymous types have the same property
                    // names and types in the same order, so C# treats them as one type.
                    skupinyWithOrder = skupinaZakaznikaSeSestavou;
                }
                else
                {
                    var queryObecneSkupinySestavy = seldaNorEntities.vw_SkupinySestav
                        .Join
                        (
                            seldaNorEntities.Skupiny2Sestavy, 
                            ss => ss.Skupina2SestavaID, 
                            s2 => s2.Skupina2SestavaID, 
                            (ss, s2) => new { ss, s2 }
                        )
                        .Where(w => w.ss.Sestava.Equals(SestavaID) == true && w.s2.Zakaznik == Guid.Empty);

                    skupinyWithOrder = queryObecneSkupinySestavy.Select(s => new
                    {
                        Skupina = s.ss.Skupina,
                        PoradiKridla = s.ss.PoradiKridla
                    }).ToList();

                }

                // Only ids are kept so the next query can filter Skupiny with Contains, which
                // Entity Framework sends to the database as an IN list.
                skupiny = skupinyWithOrder.Select(s => s.Skupina).ToList();

                // select skupin

                result = seldaNorEntities.Skupiny
                    .Where(s => skupiny.Contains(s.SkupinaID))
                    .Select(s => new Skupina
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

                // The Skupiny projection carries no wing position, so each item gets it from the
                // pairs in memory. A group linked at two positions appears once in result and
                // takes the first pair's PoradiKridla.
                result.ForEach(item => 
                {
                    item.PoradiKridla = skupinyWithOrder.Where(sx => sx.Skupina.Equals(item.SkupinaID)).Select(sxk => sxk.PoradiKridla).FirstOrDefault();
                });

                // OrderBy is stable, so groups with equal PoradiKridla keep the order the database
                // returned.
                result = result.OrderBy(s => s.PoradiKridla).ToList();
            }
            return result;
        }      

        public List<Guid> GetVariantyIDList(Guid PodskupinaID)
        {
            var result = new List<Guid>();
            using (var seldaNorEntities = new SeldaNorEntities())
            {
            }
            return result;
        }

        /// <summary>
        /// Checks, ignoring case, whether a subgroup key is already in use. With a non-empty
        /// PodskupinaID that subgroup itself is excluded, which fits editing. With Guid.Empty every
        /// subgroup is checked, which fits creating. Example: key "ab" while subgroup X holds "AB"
        /// returns false when PodskupinaID is X, and true when it is Guid.Empty.
        /// </summary>
        public static bool ExistsPodskupinaKlic(string Oznaceni, Guid PodskupinaID)
        {
            bool existsOznaceni;
            using (var seldaNorEntities = new SeldaNorEntities())
            {
                if (PodskupinaID.CompareTo(Guid.Empty) != 0)
                {
                    existsOznaceni = seldaNorEntities.Podskupiny.Any(p => p.Klic.ToLower().CompareTo(Oznaceni.ToLower()) == 0 && p.PodskupinaID.CompareTo(PodskupinaID) != 0);
                }
                else
                {
                    existsOznaceni = seldaNorEntities.Podskupiny.Any(p => p.Klic.ToLower().CompareTo(Oznaceni.ToLower()) == 0);
                }

            }
            return existsOznaceni;
        }

        public void AddPodskupina(string nazev, string klic)
        {
            using (var seldaNorEntities = new SeldaNorEntities())
            {
                var PODSKUPINA = new Podskupiny();
                // Each call creates a new id. Key uniqueness is not enforced here;
                // ExistsPodskupinaKlic is the separate check.
                PODSKUPINA.PodskupinaID = Guid.NewGuid();
                PODSKUPINA.Nazev = nazev;
                PODSKUPINA.Klic = klic;

                seldaNorEntities.Podskupiny.Add(PODSKUPINA);
                seldaNorEntities.SaveChanges();
            }
        }

        public void EditPodskupina(Guid PodskupinaID, string nazev, string klic)
        {

            using (SeldaNorEntities seldaNorEntities = new SeldaNorEntities())
            {
                // The loaded entity is tracked by the context, so SaveChanges writes the changed
                // Nazev and Klic back.
                Podskupiny podskupiny = seldaNorEntities.Podskupiny.Where(ps => ps.PodskupinaID.CompareTo(PodskupinaID) == 0).FirstOrDefault();
                podskupiny.Nazev = nazev;
                podskupiny.Klic = klic;
                seldaNorEntities.SaveChanges();
            }
        }

        public void DeletePodskupina(Guid podskupinaID)
        {
            using (SeldaNorEntities seldaNorEntities = new SeldaNorEntities())
            {
                Podskupiny podskupiny = seldaNorEntities.Podskupiny.FirstOrDefault(f => f.PodskupinaID.Equals(podskupinaID));
                // Does nothing when the subgroup is not found or its id is Guid.Empty.
                if (podskupiny != null && podskupiny.PodskupinaID.Equals(Guid.Empty) == false)
                {
                    seldaNorEntities.Podskupiny.Remove(podskupiny);
                    seldaNorEntities.SaveChanges();
                }
            }
        }

        public List<Vlastnosti> GetVlastnostiPodskupinyList(Guid PodskupinaID)
        {
            var result = new List<Vlastnosti>();
            using (var seldaNorEntities = new SeldaNorEntities())
            {

            }
            return result;
        }

        public List<vw_DataPodskupinyHodnoty> GetHodnotyPodskupiny(Guid podskupinaID)
        {
            List<vw_DataPodskupinyHodnoty> podskupinaVlastnostiHodnoty = new List<vw_DataPodskupinyHodnoty>();

            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // Returns the view rows of one subgroup as a list loaded before the context
                // closes.
                podskupinaVlastnostiHodnoty = seldaNorEntities.vw_DataPodskupinyHodnoty
                    .Where(v => v.Podskupina.CompareTo(podskupinaID) == 0).ToList();
            }

            return podskupinaVlastnostiHodnoty;
        }

        public bool IsPodskupinaUsed(Guid podskupinaSkupinyID)
        {
            bool result = true;
            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // True when a customer assignment or a group–subgroup link refers to the id. The
                // || skips the second query when the first one already finds a match.
                result =
                seldaNorEntities.Podskupiny2Zakaznici.Any(a => a.Podskupina.Equals(podskupinaSkupinyID))
                ||
                seldaNorEntities.PodskupinySkupin.Any(a => a.Podskupina.Equals(podskupinaSkupinyID));
            }
            return result;
        }

        public List<Zakaznici> GetPodskupiny2ZakazniciList(Guid podskupinaID)
        {
            List<Zakaznici> podskupina2ZakazniciList = new List<Zakaznici>();

            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // Projects each link onto its customer, so the customers come back as one query
                // result.
                podskupina2ZakazniciList = seldaNorEntities.Podskupiny2Zakaznici.Where(w => w.Podskupina.Equals(podskupinaID))
                    .Select(s => s.Zakaznici).ToList();
            }

            return podskupina2ZakazniciList;
        }

        public List<VariantaPodskupinySkupiny> GetVariantyRefList(Guid PodskupinaSkupinyID)
        {
            List<VariantaPodskupinySkupiny> result = new List<VariantaPodskupinySkupiny>();

            using (var seldaNorEntities = new SeldaNorEntities())
            {
                List<VariantyPodskupinySkupin> variantyPodskupinySkupin = seldaNorEntities.VariantyPodskupinySkupin.Where(vp => vp.PodskupinaSkupinID.CompareTo(PodskupinaSkupinyID) == 0).ToList();

                // The customer list is fetched once before the loop, so each variant's customer
                // name is found in memory and not by a query per row.
                List<Zakaznici> zakaznici = GetZakazniciList();

                foreach (var item in variantyPodskupinySkupin)
                {
                    VariantaPodskupinySkupiny variantaPodskupinySkupiny = new VariantaPodskupinySkupiny(item);

                    // The Varianty navigation is read while the context is still open.
                    variantaPodskupinySkupiny.Klic = item.Varianty.Klic;
                    variantaPodskupinySkupiny.Nazev = item.Varianty.Nazev;

                    // Guid.Empty marks a general variant, which gets a fixed label. A customer id
                    // with no match in the list leaves Zakaznik null.
                    if (item.Zakaznik.CompareTo(Guid.Empty) != 0)
                    {
                        variantaPodskupinySkupiny.Zakaznik = zakaznici.Where(z => z.ZakaznikID.CompareTo(item.Zakaznik) == 0).Select(zk => zk.Nazev).FirstOrDefault();
                    }
                    else
                    {
                        variantaPodskupinySkupiny.Zakaznik = "Obecná položka";
                    }
                    result.Add(variantaPodskupinySkupiny);
                }
            }

            // Sorted by variant key after the context is disposed; this works on the in-memory
            // list.
            result = result.OrderBy(d => d.Klic).ToList();
                    
            return   result;   
        }

        public List<Vlastnosti> GetPodskupinaVlastnostiList(Guid PodskupinaID)
        {
            var result = new List<Vlastnosti>();

            using (var seldaNorEntities = new SeldaNorEntities())
            {
            }
            return result;
        }

        public bool UpdateHodnotySkupin(List<HodnotaSkupin> hsl)
        {
            return true;
        }

        public bool IsSkupinaUsed(Guid SkupinaID)
        {
            bool used = false;

            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // A group counts as used if any assembly link refers to it, for any customer,
                // general links included.
                used = seldaNorEntities.Skupiny2Sestavy.Any(a => a.Skupina.CompareTo(SkupinaID) == 0);

            }
            return used;
        }


        public Skupiny GetSkupiny(Guid SkupinaID)
        {
            Skupiny skupina;

            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // Returns null when no group has this id.
                skupina = seldaNorEntities.Skupiny.FirstOrDefault(s => s.SkupinaID.Equals(SkupinaID));
            }

            return skupina;
        }

        public Skupiny GetSkupiny(string Klic)
        {
            Skupiny skupina;

            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // Returns the first group whose key matches, or null. The comparison runs in the
                // database, so case sensitivity follows its collation.
                skupina = seldaNorEntities.Skupiny.FirstOrDefault(s => s.Klic.Equals(Klic));
            }

            return skupina;
        }

        /// <summary>
        /// Groups of one wing as the customer sees them (see Filter).
        /// </summary>
        public IEnumerable<vw_SkupinySestav> GetSkupinaSestavyHodnotyEx(List<vw_SkupinySestav> skupinySestav, Guid ZakaznikID)
        {
            using (var seldaNorEntities = new SeldaNorEntities())
            {
                // Filter queries the context when it is called, so it has to run, and its result
                // has to be listed, before the using block disposes the context.
                return skupinySestav.Filter(seldaNorEntities, ZakaznikID).ToList();
            }
        }
    }      

    public static class SkupinySestavExtensions
    {
        /// <summary>
        /// Keeps the customer's groups and the general groups (Zakaznik Guid.Empty); per
        /// PoradiKridla the customer's groups win, as in GetSkupinyListWithOrder. Order is kept.
        /// </summary>
        public static IEnumerable<vw_SkupinySestav> Filter(this IEnumerable<vw_SkupinySestav> skupinySestav, SeldaNorEntities entity, Guid ZakaznikID)
        {
            // The link ids of the given rows, used to fetch each link's owner in one query.
            List<Guid> ids = skupinySestav.Select(s => s.Skupina2SestavaID).ToList();
            // Maps each link id to its owning customer, with Guid.Empty meaning general.
            Dictionary<Guid, Guid> zakaznici = entity.Skupiny2Sestavy.Where(w => ids.Contains(w.Skupina2SestavaID)).ToDictionary(k => k.Skupina2SestavaID, v => v.Zakaznik);
            // The wing positions at which this customer has their own rows.
            List<byte> zakaznikOrderSkupiny = skupinySestav.Where(w => zakaznici[w.Skupina2SestavaID].Equals(ZakaznikID)).Select(s => s.PoradiKridla).ToList();
            // Example: rows A (wing 1, this customer), B (wing 1, general), C (wing 2, general)
            // and D (wing 1, another customer) give A and C. With ZakaznikID equal to Guid.Empty,
            // every general row matches the first test and is kept.
            return skupinySestav.Where(w => zakaznici[w.Skupina2SestavaID].Equals(ZakaznikID)
                || (zakaznici[w.Skupina2SestavaID] == Guid.Empty && zakaznikOrderSkupiny.Contains(w.PoradiKridla) == false)).ToList();
        }
    }
}
