/*
 * Reads and edits rows through SeldaNorEntities for several lookup areas. The areas are native
 * property values, PodskupinySkupin notes, per-group dimension limits, and HotoveSestavy with
 * their links to customers and materials. Each method opens its own context in a using block and
 * disposes it before returning, so returned entities are not attached to any live context. Read
 * methods return lists or single records. Write methods finish with SaveChanges. The
 * delete-all-and-reinsert write also goes through BulkInsert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data.Entity;
using System.Security.Cryptography;
using System.Data;
using System.Data.Entity.Core.Objects;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        #region Nativni vlastnosti

        /// <summary>
        /// Maps a numeric type code to the matching lookup list and projects each entry to an ID
        /// plus a display string. For example, code 1003 reads GetDornyList and turns each Hodnota
        /// into text with ToString. Code 1015 turns the boolean Hodnota into "Ano" or "Ne". A code
        /// outside 1001–1015 matches no case, so the empty list created first is returned.
        /// </summary>
        public List<HodnotaNativVlastnosti> GetNativVlastnost(int typ)
        {
            List<HodnotaNativVlastnosti> ll = new List<HodnotaNativVlastnosti>();
            switch (typ)
            {
                case 1001:
                    ll = GetBarvyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.BarvaID, Hodnota = b.Nazev }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1002:
                    ll = GetBezpecnostiList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.BezpecnostID, Hodnota = b.Hodnota }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1003:
                    ll = GetDornyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.DornID, Hodnota = b.Hodnota.ToString() }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1004:
                    ll = getMaterialyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.MaterialID, Hodnota = b.Material }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1005:
                    ll = GetModelyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.ModelID, Hodnota = b.Nazev }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1006:
                    ll = GetNalehavkyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.NalehavkaID, Hodnota = b.Hodnota.ToString() }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1007:
                    ll = GetOpracovaniList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.OpracovaníID, Hodnota = b.Typ }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1008:
                    ll = getOsyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.OsaID, Hodnota = b.Hodnota.ToString() }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1009:
                    ll = GetOtviraniList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.OtviraniID, Hodnota = b.Hodnota }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1010:
                    ll = GetPolodrazkyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.PolodrazkaID, Hodnota = b.Hodnota }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1011:
                    ll = GetPoziceList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.PoziceID, Hodnota = b.Hodnota }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1012:
                    ll = GetVuleList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.VuleID, Hodnota = b.Hodnota.ToString() }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1013:
                    ll = GetZalamovaniList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.ZalamovaniID, Hodnota = b.Nazev }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1014:
                    ll = getProfiloveSystemyList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.ProfilovySystemID, Hodnota = b.Nazev.ToString() }).ToList<HodnotaNativVlastnosti>();
                    break;
                case 1015:
                    ll = GetZamykatelnostList().Select(b => new HodnotaNativVlastnosti { VlastnostID = b.ZamykatelnostID, Hodnota = b.Hodnota ? "Ano" : "Ne" }).ToList<HodnotaNativVlastnosti>();
                    break;
            }

            return ll;
        }
        #endregion

        #region PodskupinySkupin

        /// <summary>
        /// Returns null when no row has the given id, because FirstOrDefault replaces the empty
        /// instance created first.
        /// </summary>
        public PodskupinySkupin GetPodskupinySkupin(Guid PodskupinaSkupinyID)
        {
            PodskupinySkupin pp = new PodskupinySkupin();
            using (var entity = new SeldaNorEntities())
            {
                pp = entity.PodskupinySkupin.Where(ps => ps.PodskupinySkupinID .CompareTo(PodskupinaSkupinyID) == 0).FirstOrDefault<PodskupinySkupin>();
            }

            return pp;
        }

        /// <summary>
        /// The id must exist. Otherwise FirstOrDefault yields null and setting Poznamka throws
        /// NullReferenceException before anything is saved.
        /// </summary>
        public void EditPoznamkaPodskupinySkupin(Guid PodskupinaSkupinyID, string Poznamka)
        {
            using (var entity = new SeldaNorEntities())
            {
                PodskupinySkupin pss = entity.PodskupinySkupin.Where(ps => ps.PodskupinySkupinID.CompareTo(PodskupinaSkupinyID) == 0).FirstOrDefault<PodskupinySkupin>();
                pss.Poznamka = Poznamka;
                entity.SaveChanges();
            }
        }
        #endregion

        #region LimitRozmery

        /// <summary>
        /// Always returns at least eight entries, ordered by Rozmer. The stored rows come first,
        /// then unsaved padding rows for the missing slots.
        /// </summary>
        public List<TvaryLimitRozmery> GetLimitRozmery(Guid SkupinaID )
        {
            List<TvaryLimitRozmery > tlr = new List<TvaryLimitRozmery>(8);
            using (var entity = new SeldaNorEntities())
            {
                tlr = entity.TvaryLimitRozmery.Where(t => t.Skupina.CompareTo( SkupinaID) == 0).OrderBy(t => t.Rozmer).ToList<TvaryLimitRozmery >();
            }

            // Padding rows are numbered from the stored count up to 7. For example, 3 stored rows
            // add Rozmer 3, 4, 5, 6 and 7. Their MinHodnota and MaxHodnota keep their default
            // values. A group with eight or more stored rows is returned unchanged.
            if (tlr.Count < 8)
            {
                for (short i = (short)tlr.Count; i < 8; i++)
                {
                    TvaryLimitRozmery  tvlr = new TvaryLimitRozmery();
                    tvlr.TvarLimitRozmerID = Guid.NewGuid();
                    tvlr.Skupina = SkupinaID;
                    tvlr.Rozmer = i;
                    tlr.Add(tvlr);
                }
            }
            return tlr;
        }

        /// <summary>
        /// Accepts the padded list from GetLimitRozmery as well as stored rows, because each entry
        /// is copied into a fresh entity rather than attached.
        /// </summary>
        public void EditSkupinaTvaryLimitRozmery(Guid SkupinaID, List<TvaryLimitRozmery > list)
        {
            using (var entity = new SeldaNorEntities())
            using (var dbContextTransaction = entity.Database.BeginTransaction())
            {
                // The group's limits are replaced wholesale: the old rows are removed and saved
                // first, then every entry of the list is added again with a new id. Both saves
                // are kept only together.
                List<TvaryLimitRozmery> rmlist = entity.TvaryLimitRozmery.Where(t => t.Skupina.CompareTo(SkupinaID) == 0).ToList<TvaryLimitRozmery>();
                entity.TvaryLimitRozmery.RemoveRange(rmlist);
                entity.SaveChanges();
                foreach (TvaryLimitRozmery t in list)
                {
                    TvaryLimitRozmery tt = new TvaryLimitRozmery();
                    tt.TvarLimitRozmerID = Guid.NewGuid();
                    // The group of each new row is taken from the list entry, not from the
                    // SkupinaID parameter. SkupinaID only selects which old rows are removed.
                    tt.Skupina = t.Skupina;
                    tt.Rozmer = t.Rozmer;
                    tt.MinHodnota = t.MinHodnota;
                    tt.MaxHodnota = t.MaxHodnota;
                    entity.TvaryLimitRozmery.Add(tt);
                }
                entity.SaveChanges();
                dbContextTransaction.Commit();
            }
        }

        #endregion

        #region HotovySestavy
        
        /// <summary>
        /// Checks whether a key is already taken, comparing both sides in lower case. A non-empty
        /// HotovaSestavaID leaves that record out of the search, so a record being edited does not
        /// collide with its own key. Guid.Empty searches every record, which suits a new key. For
        /// example, "ABC" on record X and a check for "abc" with X's id returns false.
        /// </summary>
        public static bool ExistsHotovaSestavaHodnota(string Klic, Guid HotovaSestavaID)
        {
            bool rtn = false;
            using (var entity = new SeldaNorEntities())
            {
                if (!HotovaSestavaID.Equals(Guid.Empty))
                {
                    rtn = entity.HotoveSestavy.Any(h => h.Klic .ToLower().CompareTo(Klic.ToLower()) == 0 && h.HotovaSestavaID.CompareTo(HotovaSestavaID) != 0);
                }
                else
                {
                    rtn = entity.HotoveSestavy.Any(h => h.Klic.ToLower().CompareTo(Klic.ToLower()) == 0);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Stores Klic as given without checking for duplicates. ExistsHotovaSestavaHodnota with
        /// Guid.Empty is the matching check for a new key.
        /// </summary>
        public void AddHotovaSestava(string Klic, string Nazev, Guid SestavaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                HotoveSestavy hs = new HotoveSestavy();
                hs.HotovaSestavaID  = Guid.NewGuid();
                hs.Klic = Klic;
                hs.Nazev = Nazev;
                hs.Sestava = SestavaID;
                entity.HotoveSestavy.Add(hs);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Removes the record and everything hanging on it, all within one SaveChanges. The removed
        /// rows are the property values listed for it in the vw_DataPropHotoveSestavyHodnoty view,
        /// the Vlastnosti2HotoveSestavy rows pointing at those values, and its customer links,
        /// default positions and material flags. No PoziceZakazek rows are touched.
        /// </summary>
        public void DeleteHotovaSestava(Guid HSestavaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                HotoveSestavy hss = entity.HotoveSestavy.FirstOrDefault<HotoveSestavy>(h => h.HotovaSestavaID.Equals(HSestavaID));
                List<vw_DataPropHotoveSestavyHodnoty> hsg = entity.vw_DataPropHotoveSestavyHodnoty.Where(w => w.HotovaSestava.Equals(HSestavaID)).ToList<vw_DataPropHotoveSestavyHodnoty>();
                // These value ids drive both the HodnotyVlastnosti and the
                // Vlastnosti2HotoveSestavy removals. An empty view result makes both removals
                // empty.
                List<Guid> hvglist = hsg.Select(s => s.HodnotaVlastnosti).ToList<Guid>();

                List<HodnotyVlastnosti> hvg = entity.HodnotyVlastnosti.Where(w => hvglist.Contains(w.HodnotaVlastnostiID)).ToList();
                entity.HodnotyVlastnosti.RemoveRange(hvg);
                
                List<Vlastnosti2HotoveSestavy> vvh = entity.Vlastnosti2HotoveSestavy.Where(w => hvglist.Contains(w.Hodnota)).ToList();
                entity.Vlastnosti2HotoveSestavy.RemoveRange(vvh);

                List<HotoveSestavy2Zakaznici> hsz = entity.HotoveSestavy2Zakaznici.Where(w => w.HotovaSestava.Equals(HSestavaID)).ToList();
                entity.HotoveSestavy2Zakaznici.RemoveRange(hsz);

                List<DefaultPoziceZakazek2Zakaznici> dpz = entity.DefaultPoziceZakazek2Zakaznici.Where(w => w.HotovaSestava.Equals(HSestavaID)).ToList();
                entity.DefaultPoziceZakazek2Zakaznici.RemoveRange(dpz);
                entity.HotoveSestavy2Materialy.RemoveRange(entity.HotoveSestavy2Materialy.Where(w => w.HotovaSestava.Equals(HSestavaID)));

                // An unknown id leaves hss null, and removing null makes DbSet.Remove throw
                // ArgumentNullException before SaveChanges.
                entity.HotoveSestavy.Remove(hss); 
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Tells whether any PoziceZakazek row still references the record, which
        /// DeleteHotovaSestava leaves in place.
        /// </summary>
        public bool IsHotovaSkupinaUsed(Guid HSestavaID)
        {
            bool rtn = false;
            using (var entity = new SeldaNorEntities())
            {
                rtn = entity.PoziceZakazek.Any(a => a.HotovaSestava.Equals(HSestavaID));
            }
            return rtn;
        }

        /// <summary>
        /// Like the note edit above, this needs an existing id. A null hss throws
        /// NullReferenceException at the first assignment.
        /// </summary>
        public void EditHotovaSestava(Guid HSestavaID, string Klic, string Nazev, Guid SestavaID)
        {
            using (var entity = new SeldaNorEntities())
            {
                HotoveSestavy hss = entity.HotoveSestavy.Where(s => s.HotovaSestavaID.CompareTo(HSestavaID) == 0).FirstOrDefault<HotoveSestavy>();
                hss.Klic = Klic;
                hss.Nazev = Nazev;
                hss.Sestava = SestavaID;
                entity.SaveChanges();
            }
        }

        public List<HotovaSestava> GetHotoveSestavyList()
        {
            List<HotovaSestava> hslist = new List<HotovaSestava>();
            using (var entity = new SeldaNorEntities())
            {
                // The projection runs inside the query, so Sestavy is read while the context is
                // still open. The results are plain HotovaSestava objects, not tracked entities.
                hslist = entity.HotoveSestavy.Select(h => new HotovaSestava
                {
                    HOznaceni = h.Klic,
                    HNazev = h.Nazev,
                    HSestavaID = h.HotovaSestavaID,
                    SestavaID = h.Sestavy.SestavaID,
                    Nazev = h.Sestavy.Nazev
                }).ToList<HotovaSestava>();

            }
            return hslist;
        }

        public List<HotoveSestavy2Materialy> GetHotoveSestavyMaterialyList()
        {
            List<HotoveSestavy2Materialy> hsmlist = new List<HotoveSestavy2Materialy>();
            using (var entity = new SeldaNorEntities())
            {
                hsmlist = entity.HotoveSestavy2Materialy.ToList<HotoveSestavy2Materialy>();
            }
            return hsmlist;
        }

        /// <summary>
        /// Expects a table with a Guid column "HSID" and one bool column named after each material.
        /// It builds one link row per table row per material, so 3 rows and 4 materials give 12
        /// entries.
        /// </summary>
        public void SaveHotoveSestavy2Materialy(DataTable HSMDefaultTable, List<Materialy> materialy)
        {
            // ToDictionary throws ArgumentException if two materials share the same Material name.
            Dictionary<string, Guid> MatDic = materialy.ToDictionary(x => x.Material, x => x.MaterialID);
            int count = HSMDefaultTable.Rows.Count;

            List<HotoveSestavy2Materialy> sqlRM = new List<HotoveSestavy2Materialy>(count * materialy.Count);

            for (int i = 0; i < count; i++)
            {
                materialy.ForEach(mater => {

                    HotoveSestavy2Materialy hsm = new HotoveSestavy2Materialy();
                    hsm.HotoveSestavy2MaterialyID = Guid.NewGuid();
                    hsm.HotovaSestava = HSMDefaultTable.Rows[i].Field<Guid>("HSID");
                    // Field<bool> throws if the cell is DBNull or the column for this material is
                    // missing.
                    bool v = HSMDefaultTable.Rows[i].Field<bool>(mater.Material);
                    hsm.Material = MatDic[mater.Material];
                    hsm.AssignValue = v;
                    sqlRM.Add(hsm);
                });
            }
            using (var entity = new SeldaNorEntities())
            {
                // Every existing link row is deleted, for all records, before the new set is
                // bulk-inserted. The table is therefore replaced as a whole rather than merged.
                entity.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, "Delete from HotoveSestavy2Materialy");
                entity.SaveChanges();
                BulkInsert(GetConnectionString(), "HotoveSestavy2Materialy", sqlRM);
            }
        }

        #endregion

        /// <summary>
        /// Returns the records linked to the customer in HotoveSestavy2Zakaznici, sorted by Klic. A
        /// customer with no links gets an empty list.
        /// </summary>
        public List<HotoveSestavy> GetPovoleneHotoveSestavy(Guid ZakaznikID )
        {
            List<HotoveSestavy> hss = new List<HotoveSestavy>();
            using (var entity = new SeldaNorEntities())
            {
                hss = entity.HotoveSestavy.Where(w => entity.HotoveSestavy2Zakaznici.Where(z => z.Zakaznik.Equals(ZakaznikID)).Select(s => s.HotovaSestava).Contains(w.HotovaSestavaID)).OrderBy(o => o.Klic ).ToList();
            }
            return hss;
        }

    }
}
