/*
 * Covers the lifecycle of orders (Zakazky) and the values stored for finished assemblies. Each
 * method opens its own SeldaNorEntities context, apart from the bulk update, which writes through
 * a connection string. An order can be deleted together with its dependent rows, checked for a
 * duplicate label, given a price, or checked for use in order links. Assembly values are stored as
 * a new value row plus a link row that ties the value to an assembly, a property and a customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Data.Entity;
using System.Data;
using System.Linq.Expressions;
namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {

        /// <summary>
        /// Deletes an order in three saves. First it removes the rows tied to the order or to its
        /// positions, then the positions, then the order itself, so rows that refer to a position
        /// or the order are gone before it. Each SaveChanges commits on its own. The order must
        /// exist, because the final Remove is given the FirstOrDefault result.
        /// </summary>
        public void DeleteZakazka(Guid ZakazkaID)
        {
            using (SeldaNorEntities kovoRegEntities = new SeldaNorEntities())
            {
                var d2z = kovoRegEntities.Dily2Zakazky.Where(w => w.Zakazka.Equals(ZakazkaID)).ToList();
                kovoRegEntities.Dily2Zakazky.RemoveRange(d2z);
                var sdz = kovoRegEntities.SumarDiluZakazky.Where(w => w.Zakazka.Equals(ZakazkaID)).ToList();
                kovoRegEntities.SumarDiluZakazky.RemoveRange(sdz);
                var pz = kovoRegEntities.PoziceZakazek.Where(w => w.Zakazka.Equals(ZakazkaID)).ToList();
                // The position IDs are read into a list once and reused to find every row that
                // refers to any of these positions.
                var pzlist = kovoRegEntities.PoziceZakazek.Where(w => w.Zakazka.Equals(ZakazkaID)).Select(s => s.PoziceZakazkyID).ToList();
                var dpz = kovoRegEntities.DilyPozice.Where(w => pzlist.Contains(w.PoziceZakazky)).ToList();
                kovoRegEntities.DilyPozice.RemoveRange(dpz);
                var rpz = kovoRegEntities.RozmeryPoziceZakazek.Where(w => pzlist.Contains(w.PoziceZakazky)).ToList();
                kovoRegEntities.RozmeryPoziceZakazek.RemoveRange(rpz);
                var pzdz = kovoRegEntities.PoziceZakazekDataZmeny.Where(w => pzlist.Contains(w.PoziceZakazek)).ToList();
                kovoRegEntities.PoziceZakazekDataZmeny.RemoveRange(pzdz);
                var pzk = kovoRegEntities.PoziceZakazekKliky.Where(w => pzlist.Contains(w.PoziceZakazky)).ToList();
                kovoRegEntities.PoziceZakazekKliky.RemoveRange(pzk);
                var pzd = kovoRegEntities.PoziceZakazekDorny.Where(w => pzlist.Contains(w.PoziceZakazky)).ToList();
                kovoRegEntities.PoziceZakazekDorny.RemoveRange(pzd);
                var v2pz = kovoRegEntities.Vlastnosti2PoziceZakazek.Where(w => pzlist.Contains(w.PoziceZakazky)).ToList();
                kovoRegEntities.Vlastnosti2PoziceZakazek.RemoveRange(v2pz);
                var vhsp = kovoRegEntities.VlastnostiHotoveSestavyPozice.Where(w => pzlist.Contains(w.Pozice)).ToList();
                kovoRegEntities.VlastnostiHotoveSestavyPozice.RemoveRange(vhsp);
                
                kovoRegEntities.SaveChanges();
            
                // pz was loaded before the first save and is only removed now, after the rows
                // referring to those positions have been deleted.
                kovoRegEntities.PoziceZakazek.RemoveRange(pz);
                kovoRegEntities.SaveChanges();
                var zak = kovoRegEntities.Zakazky.Where(f => f.ZakazkaID.Equals(ZakazkaID)).FirstOrDefault();
                kovoRegEntities.Zakazky.Remove(zak);
                kovoRegEntities.SaveChanges();
            }

        }

        /// <summary>
        /// Compares labels case-insensitively by lowering both sides. A non-empty ZakazkaID leaves
        /// that order out of the check. For example, saving order X under its own label returns
        /// false, while Guid.Empty checks against every order.
        /// </summary>
        public static bool ExistsZakazkaHodnota(string Oznaceni, Guid ZakazkaID)
        {
            bool bret;
            using (SeldaNorEntities kovoRegEntities = new SeldaNorEntities())
            {
                if(ZakazkaID.CompareTo(Guid.Empty) != 0)
                    bret = kovoRegEntities.Zakazky.Any(z => z.Oznaceni.ToLower().CompareTo(Oznaceni.ToLower()) == 0 && z.ZakazkaID.CompareTo(ZakazkaID) != 0);
                else
                    bret = kovoRegEntities.Zakazky.Any(z => z.Oznaceni.ToLower().CompareTo(Oznaceni.ToLower()) == 0);
            }
            return bret;
        }

        /// <summary>
        /// Sets the order's price; a null Cena stores no price. The order must exist, because the
        /// loaded entity is used without a null check.
        /// </summary>
        public void UpdateCenaZakazky(Guid ZakazkaID, Decimal? Cena)
        {
            using (SeldaNorEntities kovoRegEntities = new SeldaNorEntities())
            {
                Zakazky zak = kovoRegEntities.Zakazky.Where(x => x.ZakazkaID.Equals(ZakazkaID)).FirstOrDefault();
                zak.Cena = Cena;
                kovoRegEntities.SaveChanges();
            }
        }

        public bool IsZakazkaUsed(Guid ZakazkaID)
        {
            bool bRet = true;
            using (SeldaNorEntities kovoRegEntities = new SeldaNorEntities())
            {
                // An order counts as used when at least one Zakazky2Objednavky row refers to it.
                // The initial true is always overwritten.
                bRet = kovoRegEntities.Zakazky2Objednavky.Any(a => a.Zakazka.Equals(ZakazkaID));
            }
            return bRet;
        }
        /// <summary>
        /// Inserts one value and its link in a single SaveChanges. Any exception is only traced and
        /// turned into a false return.
        /// </summary>
        public bool AddHodnotaHotovychSestav(HodnotaHotovychSestav hvs)
        {
            bool bRet = true;
            using (SeldaNorEntities kovoRegEntities = new SeldaNorEntities())
            {
                try
                {
                    HodnotyVlastnosti h = new HodnotyVlastnosti()
                    {
                        HodnotaVlastnostiID = Guid.NewGuid(),
                        Hodnota = hvs.Hodnota,
                        Vlastnost = Guid.Empty

                    };
                    kovoRegEntities.HodnotyVlastnosti.Add(h);
                    Vlastnosti2HotoveSestavy setr = new Vlastnosti2HotoveSestavy()
                    {
                        Vlastnosti2HotoveSestavyID = Guid.NewGuid(),
                        HotovaSestava = hvs.HotovaSestavaID,
                        Hodnota = h.HodnotaVlastnostiID,
                        Vlastnost = hvs.VlastnostID,
                        Zakaznik = hvs.Zakaznik
                    };
                    kovoRegEntities.Vlastnosti2HotoveSestavy.Add(setr);
                    kovoRegEntities.SaveChanges();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(String.Format("Exception in AddHodnotaHotovychSestav {0}", ex.Message));
                    bRet = false;
                }
            }
            return bRet;
        }

        public bool UpdateHodnotyHotovychSestav(List<HodnotaHotovychSestav> hps)
        {
            bool bRet = true;
            List<HodnotyVlastnosti> data = new List<HodnotyVlastnosti>();
            List<Vlastnosti2HotoveSestavy> ldata = new List<Vlastnosti2HotoveSestavy>();

            // Builds two parallel lists. Each input yields a value row with a fresh ID and a link
            // row that points to it. The link row keeps the caller's Vlastnosti2HotoveSestavyID
            // instead of generating a new one.
            hps.ForEach(h =>
            {
                HodnotyVlastnosti v = new HodnotyVlastnosti()
                {
                    HodnotaVlastnostiID = Guid.NewGuid(),
                    Hodnota = h.Hodnota,
                    Vlastnost = Guid.Empty
                  
                };
                data.Add(v);

                Vlastnosti2HotoveSestavy setr = new Vlastnosti2HotoveSestavy()
                {
                    Vlastnosti2HotoveSestavyID = h.Vlastnosti2HotoveSestavyID,
                    HotovaSestava = h.HotovaSestavaID,
                    Hodnota = v.HodnotaVlastnostiID,
                    Vlastnost = h.VlastnostID,
                    Zakaznik = h.Zakaznik
                };
                ldata.Add(setr);
            });
            // An empty input list skips all database work and returns true.
            if (hps.Count > 0)
            {
                try
                {
                    var connectionstring = GetConnectionString();
                    // Value rows are written before the link rows that reference their IDs.
                    // Exceptions from either insert are traced and reported as false.
                    BulkInsert<HodnotyVlastnosti>(connectionstring, "HodnotyVlastnosti", data);
                    BulkInsert<Vlastnosti2HotoveSestavy>(connectionstring, "Vlastnosti2HotoveSestavy", ldata);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(String.Format("Exception in UpdateHodnotyHotovychSestav {0}", ex.Message));
                    bRet = false;
                }
            }
            return bRet;
        }
    }
    
}
