/*
 * Data-access methods on one partial class, each working against the SeldaNorEntities database.
 * They cover the lookup tables Zalamovani, Zamykatelnost and TypySestav, Sestavy records and their
 * Skupiny2Sestavy links, and adding parts to a Zakazky record with a customer-specific price. Most
 * methods open their own context in a using block, query or change rows, call SaveChanges and
 * dispose, so no state is shared between calls except the database. The protected AddDil2Zakazka
 * overload instead works in the caller's context so that the public overload can recompute the
 * order total in that same context. The static Exists...Nazev/Klic checks and the Is...Used checks
 * are separate from Add/Edit/Delete, which do not call them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Primary-key lookup that returns null when nothing matches. The context is disposed
        /// before the return, so the caller gets an entity no longer attached to any context.
        /// </summary>
        public Zalamovani GetZalamovani(Guid zalamovani)
        {
            Zalamovani zll = null;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                zll = eng.Zalamovani.Where(z => z.ZalamovaniID.Equals(zalamovani)).FirstOrDefault();
            }
            return zll;
        }

        #region Enum Zalamovani
        public static bool ExistsZalamovaniNazev(string Nazev)
        {
            bool exists = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // Both sides are lowercased, so "Okno" and "OKNO" count as the same name.
                // AddZalamovani and EditZalamovani do not run this check themselves.
                exists = eng.Zalamovani.Any(z => z.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return exists;
        }
        public void AddZalamovani(string Nazev)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                Zalamovani zll = new Zalamovani();
                // The key is generated client-side with Guid.NewGuid before insert.
                zll.ZalamovaniID = Guid.NewGuid();
                zll.Nazev = Nazev;

                eng.Zalamovani.Add(zll);
                eng.SaveChanges();
            }
        }
        public void EditZalamovani(Guid ZalamovaniID, string Nazev)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // The row is loaded as a tracked entity, so setting Nazev is enough for
                // SaveChanges to write an UPDATE.
                eng.Zalamovani.Where(f => f.ZalamovaniID.Equals(ZalamovaniID)).FirstOrDefault().Nazev = Nazev;
                eng.SaveChanges();
            }
        }
        public bool IsZalamovaniUsed(Guid ZalamovaniID)
        {
            bool IsUsed = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // A Zalamovani counts as used when any Sestavy row stores its ID in the Zalamovani
                // column. DeleteZalamovani does not call this, so callers check it first if
                // referenced rows must be kept.
                IsUsed = eng.Sestavy.Any(a => a.Zalamovani.Equals(ZalamovaniID));
            }
            return IsUsed;
        }
        public void DeleteZalamovani(Guid ZalamovaniID)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                var item = eng.Zalamovani.Where(f => f.ZalamovaniID.Equals(ZalamovaniID)).FirstOrDefault();
                eng.Zalamovani.Remove(item);
                eng.SaveChanges();
            }
        }
        #endregion

        #region Enum Zamykatelnost
        public List<Zamykatelnost> GetZamykatelnostList()
        {
            List<Zamykatelnost> ret = new List<Zamykatelnost>();
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // Highest Hodnota comes first.
                ret = eng.Zamykatelnost.OrderByDescending(o => o.Hodnota).ToList();
            }
            return ret;
        }
        #endregion

        #region Enum TypySestavy
        public List<SelbeVan.TypySestav> GetTypySestavList()
        {
            List<SelbeVan.TypySestav> ret = new List<SelbeVan.TypySestav>();
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                ret = eng.TypySestav.OrderBy(ts => ts.Nazev).ToList();
            }
            return ret;
        }
        public string GetTypSestavyName(Guid TypSestavyID)
        {
            string ret = string.Empty;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // Only Nazev is selected. FirstOrDefault overwrites the initial string.Empty, so
                // an unknown ID yields null rather than an empty string.
                ret = eng.TypySestav.Where(t => t.TypSestavyID.Equals(TypSestavyID)).Select(s => s.Nazev).FirstOrDefault();
            }
            return ret;
        }
        public static bool ExistsTypSestavyNazev(string Nazev)
        {
            bool exists = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                exists = eng.TypySestav.Any(ts => ts.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return exists;
        }
        public void AddTypSestavy(string Nazev)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                TypySestav typSestav = new TypySestav();
                typSestav.TypSestavyID = Guid.NewGuid();
                typSestav.Nazev = Nazev;

                eng.TypySestav.Add(typSestav);
                eng.SaveChanges();
            }
        }
        public void EditTypSestavy(Guid TypSestavyID, string Nazev)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                eng.TypySestav.Where(f => f.TypSestavyID.Equals(TypSestavyID)).FirstOrDefault().Nazev = Nazev;
                eng.SaveChanges();
            }
        }
        public bool IsTypSestavyUsed(Guid TypSestavyID)
        {
            bool IsUsed = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // A type is used when any Sestavy row stores its ID in the TypSestavy column.
                // DeleteTypSestavy does not check this.
                IsUsed = eng.Sestavy.Any(a => a.TypSestavy.Equals(TypSestavyID));
            }
            return IsUsed;
        }
        public void DeleteTypSestavy(Guid TypSestavyID)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                var item = eng.TypySestav.Where(f => f.TypSestavyID.Equals(TypSestavyID)).FirstOrDefault();
                eng.TypySestav.Remove(item);
                eng.SaveChanges();
            }
        }
        #endregion

        #region Sestavy
        public List<Sestava> GetSestavaList()
        {
            List<Sestava> ret = new List<Sestava>();
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // Rows are ordered by Klic and each is wrapped in a Sestava. The wrapping runs
                // inside the using block, so the Sestava constructor runs while the context is
                // still open.
                List<Sestavy> sts = eng.Sestavy.OrderBy(s => s.Klic).ToList();
                foreach (Sestavy r in sts)
                {
                    Sestava sest = new Sestava(r);
                    ret.Add(sest);
                }

            }
            return ret;
        }
        public string GetHlaseni(Guid SestavaID)
        {
            string ret = string.Empty;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                Sestavy sst = eng.Sestavy.Where(f => f.SestavaID == SestavaID).FirstOrDefault();
                List<string> Hlaseni = new List<string>();
                Hlaseni.Add(sst.Hlaseni);
                // Group texts follow the Sestava's own Hlaseni, ordered by PoradiKridla from
                // highest to lowest, each trimmed. The navigation property is read while the
                // context is open.
                Hlaseni.AddRange(sst.Skupiny2Sestavy.OrderByDescending(o => o.PoradiKridla).Select(s => s.Skupiny.Hlaseni.Trim()).ToList());
                // string.Join treats a null Hlaseni as empty, and the final Trim removes the
                // leading space that leaves. Example: own text null and groups "y" (PoradiKridla
                // 2) and "x " (1) give " y x", returned as "y x".
                ret = string.Join(" ", Hlaseni).Trim();
            }
            return ret;
        }
        public static bool ExistsSestavaNazev(string Nazev, Guid SestavaID)
        {
            bool exists = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // A non-empty SestavaID means an existing record is being edited, so that record
                // is excluded and its own current name is not reported as a duplicate. Guid.Empty
                // means a new record, so any case-insensitive match counts.
                if (SestavaID.CompareTo(Guid.Empty) != 0)
                {
                    exists = eng.Sestavy.Any(p => p.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0 && p.SestavaID.CompareTo(SestavaID) != 0);
                }
                else
                {
                    exists = eng.Sestavy.Any(p => p.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
                }
            }
            return exists;
        }
        /// <summary>
        /// The Oznaceni parameter is compared against the Klic column, which is where AddSestavy
        /// and EditSestavy store it. The Guid.Empty rule matches ExistsSestavaNazev.
        /// </summary>
        public static bool ExistsSestavaKlic(string Oznaceni, Guid SestavaID)
        {//kontrola na Klic
            bool exists = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                if (SestavaID.CompareTo(Guid.Empty) != 0)
                {
                    exists = eng.Sestavy.Any(p => p.Klic.ToLower().CompareTo(Oznaceni.ToLower()) == 0 && p.SestavaID.CompareTo(SestavaID) != 0);
                }
                else
                {
                    exists = eng.Sestavy.Any(p => p.Klic.ToLower().CompareTo(Oznaceni.ToLower()) == 0);
                }
            }
            return exists;
        }
        public void AddSestavy(string Oznaceni, string Nazev, int pocetKridel, Guid Zalamovani, Guid TypSestavy, string Hlaseni, string Komentar, Guid Model, Guid Zakaznik)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                Sestavy sst = new Sestavy();
                sst.SestavaID = Guid.NewGuid();
                sst.Klic = Oznaceni;
                sst.SestavaID = Guid.NewGuid();
                sst.Nazev = Nazev;
                sst.PocetKridel = pocetKridel;
                sst.Zalamovani = Zalamovani;
                sst.TypSestavy = TypSestavy;
                sst.Hlaseni = Hlaseni;
                sst.Komentar = Komentar;
                // Every Sestava created here is flagged Sablona = true.
                sst.Sablona = true;
                sst.Model = Model;
                sst.Zakaznik = Zakaznik;

                eng.Sestavy.Add(sst);
                eng.SaveChanges();
            }
        }
        public void EditSestavy(Guid SestavaID, string Oznaceni, string Nazev, int pocetKridel, Guid Zalamovani, Guid TypSestavy, string Hlaseni, string Komentar, Guid Model, Guid Zakaznik)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // The tracked entity has every editable column overwritten, including Sablona,
                // which is forced back to true.
                Sestavy sst = eng.Sestavy.Where(ss => ss.SestavaID.CompareTo(SestavaID) == 0).FirstOrDefault();
                sst.Klic = Oznaceni;
                sst.Nazev = Nazev;
                sst.PocetKridel = pocetKridel;
                sst.Zalamovani = Zalamovani;
                sst.TypSestavy = TypSestavy;
                sst.Hlaseni = Hlaseni;
                sst.Komentar = Komentar;
                sst.Sablona = true;
                sst.Model = Model;
                sst.Zakaznik = Zakaznik;
                eng.SaveChanges();
            }
        }
        public Sestavy GetSestavy(Guid SestavaID)
        {
            Sestavy sst;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                sst = eng.Sestavy.Where(s => s.SestavaID.CompareTo(SestavaID) == 0).FirstOrDefault();
            }
            return sst;
        }
        public bool IsSestavaUsed(Guid SestavaID)
        {
            bool IsUsed = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // A Sestava is used when any HotoveSestavy row references it.
                IsUsed = eng.HotoveSestavy.Any(a => a.Sestava.Equals(SestavaID));
            }
            return IsUsed;
        }
        public void DeleteSestava(Guid SestavaID)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                var item = eng.Sestavy.Where(f => f.SestavaID.Equals(SestavaID)).FirstOrDefault();

                // The link rows and the Sestava are both marked for removal before a single
                // SaveChanges, so they are deleted in one save.
                List<Skupiny2Sestavy> list = eng.Skupiny2Sestavy.Where(w => w.Sestava.Equals(SestavaID)).ToList();
                eng.Skupiny2Sestavy.RemoveRange(list);

                eng.Sestavy.Remove(item);
                eng.SaveChanges();
            }
        }
        public void DeleteSkupinaSestavy(Guid SestavaID, Guid SkupinaID)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // Removes one link for the given pair. If the same pair was linked more than once,
                // only the first match is removed.
                var item = eng.Skupiny2Sestavy.Where(f => f.Sestava.Equals(SestavaID) && f.Skupina.Equals(SkupinaID)).FirstOrDefault();
                eng.Skupiny2Sestavy.Remove(item);
                eng.SaveChanges();
            }
        }
        public List<HotoveSestavy> GetSestavaHotoveSestavyList(Guid SestavaID)
        {
            List<HotoveSestavy> ret = new List<HotoveSestavy>();
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                ret = eng.HotoveSestavy.Where(w => w.Sestava.Equals(SestavaID)).ToList();
            }
            return ret;
        }
        #endregion
        #region Sestavy skupiny
        public static bool ExistsSestavaSkupiny()
        {
            bool exists = false;
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                bool exSest = eng.Sestavy.Any();
                bool exSkup = eng.Skupiny.Any();

                // True only when both Sestavy and Skupiny contain at least one row.
                exists = exSest && exSkup;
            }
            return exists;
        }
        public List<Guid> GetSkupinyIDList(Guid SestavaID)
        {
            List<Guid> ret = new List<Guid>();
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                // Distinct collapses a Skupina linked to the Sestava more than once into a single
                // ID.
                ret = eng.Skupiny2Sestavy.Where(s => s.Sestava.CompareTo(SestavaID) == 0).Select(sk => sk.Skupina).Distinct().ToList();
            }
            return ret;
        }

        /// <summary>
        /// Replaces all links of a Sestava. Existing rows are deleted and saved first, then the new
        /// set is written through BulkInsert, outside the EF context. An empty dls leaves the
        /// Sestava with no links, and a Skupina listed twice gets two link rows, each with its own
        /// ID.
        /// </summary>
        public void EditSestavaSkupiny(Guid SestavaID, List<Skupina> dls)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                List<Skupiny2Sestavy> list = eng.Skupiny2Sestavy.Where(s => s.Sestava.CompareTo(SestavaID) == 0).ToList();
                eng.Skupiny2Sestavy.RemoveRange(list);
                eng.SaveChanges();

                List<Skupiny2Sestavy> toAddSkp = new List<Skupiny2Sestavy>();
                foreach (Skupina sess in dls)
                {
                    Skupiny2Sestavy sks = new Skupiny2Sestavy();
                    sks.Skupina2SestavaID = Guid.NewGuid();
                    sks.Sestava = SestavaID;
                    sks.Skupina = sess.SkupinaID;
                    toAddSkp.Add(sks);
                }
                // The rows go to the Skupiny2Sestavy table by name, using the connection string
                // rather than eng, so the context does not track them.
                BulkInsert(GetConnectionString(), "Skupiny2Sestavy", toAddSkp);
            }
        }
        #endregion

        #region Sestavy varianty

        /// <summary>
        /// Creates one link row between a Vlastnost and a Varianta with a fresh ID.
        /// </summary>
        public void AddVlastnost2Varianta(Guid VlastnostID, Guid VariantaID)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                Vlastnosti2Varianty vv = new Vlastnosti2Varianty();
                vv.Vlastnosti2VariantyID = Guid.NewGuid();
                vv.Varianta = VariantaID;
                vv.Vlastnost = VlastnostID;
                eng.Vlastnosti2Varianty.Add(vv);
                eng.SaveChanges();
            }
        }
        /// <summary>
        /// Cache-first read. Any exception from FileCache is swallowed, and an empty list also
        /// counts as a miss. On a miss, every Dily row is loaded with no filter, ordered by
        /// Oznaceni, and written back to the cache.
        /// </summary>
        public List<DilySimple> GetDilyNotAssignedList()
        {
            List<DilySimple> ret = new List<DilySimple>();
            bool isCacheOk = false;
            try
            {
                FileCache f = new FileCache();
                ret = f.ReadData();
                if (ret.Count > 0)
                {
                    isCacheOk = true;
                }
            }
            catch (Exception)
            {
            }
            if (!isCacheOk)
            {
                using (SeldaNorEntities eng = new SeldaNorEntities())
                {
                    // IntType comes from the part's unit, via Jednotky.CeleCislo.
                    ret = eng.Dily.Select(s => new DilySimple() { DilID = s.DilID, Nazev = s.Nazev, Oznaceni = s.Oznaceni, IntType = s.Jednotky.CeleCislo }).OrderBy(d => d.Oznaceni).ToList();
                }

                FileCache f = new FileCache();
                // An empty result is also written, and reading it back next time counts as a miss,
                // so the database query runs again.
                f.WriteData(ret);
            }
            return ret;
        }
        public void AddDil2Zakazka(Guid DilID, decimal Pocet, Guid ZakazkaID)
        {
            using (SeldaNorEntities eng = new SeldaNorEntities())
            {
                this.AddDil2Zakazka(DilID, Pocet, ZakazkaID, eng);


                var list = eng.Dily2Zakazky.Where(w => w.Zakazka.Equals(ZakazkaID));
                // Sum runs as a database query, so it sees only rows already saved. The overload's
                // SaveChanges calls make the new or increased row part of it. Example: rows 10×3
                // and 5×2 give Cena 40.
                decimal sumDily = list.Sum(s => s.Cena * s.Mnozstvi);
                // The order price is recomputed from all its part rows each time rather than
                // incremented.
                eng.Zakazky.Where(w => w.ZakazkaID.Equals(ZakazkaID)).FirstOrDefault().Cena = sumDily;
                eng.SaveChanges();
            }
        }
        protected void AddDil2Zakazka(Guid DilID, decimal Pocet, Guid ZakazkaID, SeldaNorEntities entity)
        {
            // When the part is already on the order, only Mnozstvi grows and the stored unit price
            // is kept unchanged.
            if (entity.Dily2Zakazky.Any(w => w.Dil.Equals(DilID) && w.Zakazka.Equals(ZakazkaID)))
            {
                entity.Dily2Zakazky.Where(w => w.Dil.Equals(DilID) && w.Zakazka.Equals(ZakazkaID)).FirstOrDefault().Mnozstvi += Pocet;
                entity.SaveChanges();
                return;
            }


            Guid zakaznikID = entity.Zakazky.Where(w => w.ZakazkaID.Equals(ZakazkaID)).Select(s => s.Zakaznik).FirstOrDefault();

            Dily dil = this.GetDil(DilID);
            // Customer discounts are keyed by the discount group's Oznaceni. ToDictionary requires
            // each Oznaceni to appear only once per customer.
            Dictionary<string, decimal> rab = entity.RabatoveSkupiny2Zakaznici.Where(w => w.Zakaznik.Equals(zakaznikID)).Select(dix => new { dix.RabatoveSkupiny.Oznaceni, dix.Rabat }).ToDictionary(dix => dix.Oznaceni, dix => dix.Rabat);
            decimal cena = new decimal(0.0);
            // OznaceniDilu is trimmed before the comparison, while dil.Oznaceni is not.
            NettoCeny nt = entity.NettoCeny.Where(w => w.Zakaznik.Equals(zakaznikID) && w.OznaceniDilu.Trim().Equals(dil.Oznaceni)).FirstOrDefault();
            if (nt == null)
            {
                decimal s = new decimal(0.0);
                vw_DilyHodnoty dh = entity.vw_DilyHodnoty.Where(w => w.DilID.Equals(dil.DilID)).FirstOrDefault();
                // Precedence: the customer's rate for the part's discount group, else the part's
                // own Rabat, else 0.
                s = rab.Keys.Any(a => a.Equals(dh.RabatovaSkupinaOznaceni)) ? rab[dh.RabatovaSkupinaOznaceni] : dh.Rabat.HasValue ? dh.Rabat.Value : new decimal(0.0);
                // s is applied as a percentage. Example: Cena 200 with s = -10 gives 180, and with
                // s = 15 gives 230.
                cena = dil.Cena * (1 + s / 100);
            }
            else
            {
                // A customer netto price replaces the percentage calculation entirely.
                cena = nt.Cena;
            }

            // Nazev and Oznaceni are taken from the part at insert time. The group numbers start
            // as empty strings.
            Dily2Zakazky dilz = new Dily2Zakazky()
            {
                Dily2ZakazkyID = Guid.NewGuid(),
                Zakazka = ZakazkaID,
                Dil = DilID,
                Mnozstvi = Pocet,
                Cena = cena,
                CisloPodskupiny = string.Empty,
                CisloSkupiny = string.Empty,
                Nazev = dil.Nazev,
                Oznaceni = dil.Oznaceni
            };

            entity.Dily2Zakazky.Add(dilz);
            // Saving here, before returning to the public overload, lets its Sum query include
            // this row.
            entity.SaveChanges();
        }
        #endregion

    }
}
