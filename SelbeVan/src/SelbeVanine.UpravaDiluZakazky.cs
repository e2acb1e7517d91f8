/*
 * Keeps per-order part data in step with order totals, and also serves lookups for positions,
 * dimensions, addresses, countries and users, plus a part import. Summary rows for an order are
 * priced from the customer's net price or from a discounted list price. Every edit or delete of an
 * order part saves first, then sums the order's remaining rows back into Zakazky.Cena. Apart from
 * AddDilSumareZakazky, methods open their own SeldaNorEntities context and dispose it before
 * returning, so returned entities are no longer tracked by any context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;


namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Adds count of a part to the order's summary row, creating the row if none exists for
        /// this order and part pair, then reprices it. It works in the caller's context and never
        /// saves, so the caller must call SaveChanges; a new row is only added to the set at the
        /// end, once its price is set.
        /// </summary>
        public void AddDilSumareZakazky(Guid zakazkaID, Guid dilID, decimal count, SeldaNorEntities entity)
        {
            bool Add = false;
            Dily dil = entity.Dily.FirstOrDefault(f => f.DilID.Equals(dilID));
            SumarDiluZakazky dilforlist = null;
            dilforlist = entity.SumarDiluZakazky.FirstOrDefault(f => f.Zakazka.Equals(zakazkaID) && f.Dil.Equals(dilID));
            // No summary row yet: a new one copies the part's name and marking. The part must
            // exist, because dil is dereferenced without a null check.
            if (dilforlist == null)
            {
                dilforlist = new SumarDiluZakazky();
                dilforlist.DilZakazkyID = Guid.NewGuid();
                dilforlist.Dil = dilID;
                dilforlist.Mnozstvi = count;
                dilforlist.Nazev = dil.Nazev;
                dilforlist.Oznaceni = dil.Oznaceni;
                dilforlist.Zakazka = zakazkaID;
                Add = true;
            }
            else
            {
                // Existing row: the quantity accumulates, e.g. 3 already present plus count 2
                // gives 5, and CenaCelkem is recomputed below from the new total.
                dilforlist.Mnozstvi += count;
            }

            // The order must exist, since its customer drives every price lookup that follows.
            Zakazky car = entity.Zakazky.FirstOrDefault(f => f.ZakazkaID.Equals(zakazkaID));
            Guid ZakaznikID = car.Zakaznik;
            var asd = from s in entity.RabatoveSkupiny2Zakaznici
                      where s.Zakaznik.Equals(ZakaznikID)
                      select new { s.RabatoveSkupiny.Oznaceni, s.Rabat };
            // Maps the discount group marking to the customer's discount percentage; ToDictionary
            // throws if the customer has two entries with the same marking.
            Dictionary<string, decimal> rabaty = asd.ToDictionary(dix => dix.Oznaceni, dix => dix.Rabat);
            decimal cena = 0.0M;
            // A customer-specific net price wins over any discount. The stored part marking is
            // trimmed before comparison, but dil.Oznaceni is compared as is.
            NettoCeny nettoCena = entity.NettoCeny.Where(w => w.Zakaznik.Equals(ZakaznikID) && w.OznaceniDilu.Trim().Equals(dil.Oznaceni)).FirstOrDefault();
            if (nettoCena == null)
            {
                decimal rabat = 0.0M;
                var dilv = entity.vw_DilyHodnoty.Where(w => w.DilID.Equals(dil.DilID)).FirstOrDefault();
                // Takes the customer's discount for the part's discount group if one exists, else
                // the part's own Rabat, else 0.
                rabat = rabaty.Keys.Any(a => a.Equals(dilv.RabatovaSkupinaOznaceni)) ? rabaty[dilv.RabatovaSkupinaOznaceni]
                    : dilv.Rabat.HasValue ? dilv.Rabat.Value : 0.0M;
                // Rabat is a percentage added to the list price, so a negative value lowers it:
                // Cena 200 with rabat -10 gives 200 × 0.9 = 180.
                cena = dil.Cena * (1.0M + (rabat / 100.0M));
            }
            else
            {
                cena = nettoCena.Cena;
            }

            dilforlist.Cena = cena;
            // Line total is unit price times the accumulated quantity, e.g. 180 × 5 = 900.
            dilforlist.CenaCelkem = dilforlist.Cena * dilforlist.Mnozstvi;
            if (Add) entity.SumarDiluZakazky.Add(dilforlist);
        }


        /// <summary>
        /// Returns false for a null id without opening a context.
        /// </summary>
        public bool ExistsZakazkaSumar(Guid? ZakazkaID)
        {
            bool exists = false;
            if (ZakazkaID.HasValue)
            {
                using (SeldaNorEntities entity = new SeldaNorEntities())
                {
                    exists = entity.SumarDiluZakazky.Any(a => a.Zakazka.Equals(ZakazkaID.Value));
                }
            }
            return exists;
        }

        /// <summary>
        /// Sets the quantity on one order part row and saves before summing. The sum runs as a
        /// database query, so without the first save the new quantity would not be included. The
        /// order's Cena becomes the sum of Cena × Mnozstvi over all its Dily2Zakazky rows.
        /// </summary>
        public void EditDilZakazky(Guid dil2ZakazkaID, short val)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Dily2Zakazky d2z = entity.Dily2Zakazky.Where(f => f.Dily2ZakazkyID.Equals(dil2ZakazkaID)).FirstOrDefault();
                d2z.Mnozstvi = val;
                entity.SaveChanges();
                decimal celkem = entity.Dily2Zakazky.Where(w => w.Zakazka.Equals(d2z.Zakazka)).Sum(s => (s.Cena * s.Mnozstvi));
                entity.Zakazky.FirstOrDefault(f => f.ZakazkaID.Equals(d2z.Zakazka)).Cena = celkem;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Summary-row counterpart of EditDilZakazky. CenaCelkem is recomputed from the stored unit
        /// price before saving. The order total here sums CenaCelkem of SumarDiluZakazky rows, so
        /// Zakazky.Cena reflects whichever table was edited last.
        /// </summary>
        public void EditDilSumareZakazky(Guid dilZakazkyID, decimal val)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                SumarDiluZakazky dZ = entity.SumarDiluZakazky.Where(f => f.DilZakazkyID.Equals(dilZakazkyID)).FirstOrDefault();
                dZ.Mnozstvi = val;
                dZ.CenaCelkem = dZ.Cena * dZ.Mnozstvi;
                entity.SaveChanges();
                decimal celkem = entity.SumarDiluZakazky.Where(w => w.Zakazka.Equals(dZ.Zakazka)).Sum(s => s.CenaCelkem);
                entity.Zakazky.FirstOrDefault(f => f.ZakazkaID.Equals(dZ.Zakazka)).Cena = celkem;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// The removal is saved before the total is queried so the deleted row is excluded. d2z is
        /// still held in memory, which lets its Zakazka be read after removal.
        /// </summary>
        public void DeleteDilZakazky(Guid dil2ZakazkaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Dily2Zakazky d2z = entity.Dily2Zakazky.Where(f => f.Dily2ZakazkyID.Equals(dil2ZakazkaID)).FirstOrDefault();
                entity.Dily2Zakazky.Remove(d2z);
                entity.SaveChanges();
                decimal celkem = entity.Dily2Zakazky.Where(w => w.Zakazka.Equals(d2z.Zakazka)).Sum(s => (s.Cena * s.Mnozstvi));
                entity.Zakazky.FirstOrDefault(f => f.ZakazkaID.Equals(d2z.Zakazka)).Cena = celkem;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Same save-then-sum order as DeleteDilZakazky, totalling CenaCelkem over the summary
        /// rows.
        /// </summary>
        public void DeleteDilSumareZakazky(Guid dilZakazkyID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                SumarDiluZakazky dZ = entity.SumarDiluZakazky.Where(f => f.DilZakazkyID.Equals(dilZakazkyID)).FirstOrDefault();
                entity.SumarDiluZakazky.Remove(dZ);
                entity.SaveChanges();
                decimal celkem = entity.SumarDiluZakazky.Where(w => w.Zakazka.Equals(dZ.Zakazka)).Sum(s => s.CenaCelkem);
                entity.Zakazky.FirstOrDefault(f => f.ZakazkaID.Equals(dZ.Zakazka)).Cena = celkem;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Removes every order part row for this order and part. If none match, nothing is removed
        /// but the order total is still recomputed and saved.
        /// </summary>
        public void DeleteDilZakazky(Guid ZakazkaID, Guid DilID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<Dily2Zakazky> dz = entity.Dily2Zakazky.Where(f => f.Zakazka.Equals(ZakazkaID) && f.Dil.Equals(DilID)).ToList();
                entity.Dily2Zakazky.RemoveRange(dz);
                entity.SaveChanges();
                decimal celkem = entity.Dily2Zakazky.Where(w => w.Zakazka.Equals(ZakazkaID)).Sum(s => (s.Cena * s.Mnozstvi));
                entity.Zakazky.FirstOrDefault(f => f.ZakazkaID.Equals(ZakazkaID)).Cena = celkem;
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// An unknown id is a no-op.
        /// </summary>
        public void DeleteVariantaPodskupinySkupin(Guid VariantaPodskupinySkupinID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                VariantyPodskupinySkupin vps = entity.VariantyPodskupinySkupin.Where(v => v.VariantyPodskupinySkupinID.Equals(VariantaPodskupinySkupinID)).FirstOrDefault();
                if (vps != null)
                {
                    entity.VariantyPodskupinySkupin.Remove(vps);
                    entity.SaveChanges();
                }
            }
        }

        public vw_PoziceZakazek GetVwPoziceZakazky(Guid PoziceZakazkyID)
        {
            vw_PoziceZakazek vwp = new vw_PoziceZakazek();


            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // FirstOrDefault replaces the pre-built instance, so the result is null when no
                // position matches.
                vwp = entity.vw_PoziceZakazek.Where(p => p.PoziceZakazkyID.Equals(PoziceZakazkyID) == true).FirstOrDefault();

            }

            return vwp;
        }

        public List<RozmeryPoziceZakazek> GetRozmeryPoziceZakazek(Guid PoziceZakazkyID)
        {
            List<RozmeryPoziceZakazek> rpz = new List<RozmeryPoziceZakazek>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Wings come back ordered by PoradiKridla; an unknown position yields an empty
                // list.
                rpz = entity.RozmeryPoziceZakazek.Where(r => r.PoziceZakazky.Equals(PoziceZakazkyID)).OrderBy(o => o.PoradiKridla).ToList();
            }
            return rpz;
        }

        /// <summary>
        /// Always returns eight values, Rozmer1 to Rozmer8 in order. Each .Value throws
        /// InvalidOperationException if that dimension is null, so all eight must be set.
        /// </summary>
        public List<double> RozmeryPoziceZakazekToList(RozmeryPoziceZakazek rozmeryPoziceZakazek)
        {
            List<double> ret = new List<double>(8);
            for (int x = 0; x < 8; x++)
            {
                switch (x)
                {
                    case 0:


                        ret.Add((double)rozmeryPoziceZakazek.Rozmer1.Value);
                        break;
                    case 1:
                        ret.Add((double)rozmeryPoziceZakazek.Rozmer2.Value);
                        break;
                    case 2:
                        ret.Add((double)rozmeryPoziceZakazek.Rozmer3.Value);
                        break;
                    case 3:
                        ret.Add((double)rozmeryPoziceZakazek.Rozmer4.Value);
                        break;
                    case 4:
                        ret.Add((double)rozmeryPoziceZakazek.Rozmer5.Value);
                        break;
                    case 5:
                        ret.Add((double)rozmeryPoziceZakazek.Rozmer6.Value);
                        break;
                    case 6:
                        ret.Add((double)rozmeryPoziceZakazek.Rozmer7.Value);
                        break;
                    case 7:
                        ret.Add((double)rozmeryPoziceZakazek.Rozmer8.Value);
                        break;
                }
            }
            return ret;
        }

        public List<TypAdresy> GetTypAdresyList()
        {
            List<TypAdresy> tal = new List<TypAdresy>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Only address types flagged Platne, sorted by Popis.
                tal = entity.TypAdresy.Where(a => a.Platne == true).OrderBy(o => o.Popis).ToList();
            }
            return tal;
        }

        public List<Zeme> GetZemeList()
        {
            List<Zeme> ret = new List<Zeme>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ret = entity.Zeme.OrderBy(o => o.Nazev).ToList();
            }
            return ret;
        }

        public static bool ExistsTypAdresy(Guid ZakaznikID)
        {
            bool ret = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // True when the customer has an address whose TypAdresy equals the Sídlo enum
                // value.
                ret = entity.Adresy.Where(a => a.Zakaznik.Equals(ZakaznikID)).Any(x => x.TypAdresy == (int)Adresa.TypAdresyEnum.Sídlo);
            }
            return ret;
        }

        public List<Adresy> GetAdresy(Guid ZakaznikID)
        {
            List<Adresy> ls = new List<Adresy>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ls = entity.Adresy.Where(a => a.Zakaznik.Equals(ZakaznikID)).OrderBy(o => o.TypAdresy).ToList();
            }
            return ls;
        }


        public List<Uzivatele> GetUzivateleList(Guid ZakaznikID)
        {
            List<Uzivatele> ret = new List<Uzivatele>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Selects users linked to the customer through Uzivatele2Zakaznici; the inner
                // query is translated into a subquery of the same database call.
                ret = entity.Uzivatele.Where(u =>
                    entity.Uzivatele2Zakaznici.Where(uz => uz.Zakaznik.Equals(ZakaznikID))
                    .Select(s => s.Uzivatel).Contains(u.UzivatelID))
                    .ToList();
            }
            return ret;
        }


        public Adresy GetAdresa(Guid DodaciMisto)
        {
            Adresy ret = new Adresy();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Null when no address has this id.
                ret = entity.Adresy.Where(f => f.AdresaID.Equals(DodaciMisto)).FirstOrDefault();
            }
            return ret;
        }

        /// <summary>
        /// Imports parts matched by Oznaceni. Markings already in the database have their fields
        /// overwritten from the input and are saved through EF; the rest are written with
        /// BulkInsert into the Dily table afterwards. If the input repeats a marking, only its
        /// first entry updates an existing part, while repeated new markings all go to the insert
        /// list.
        /// </summary>
        public void ImportDily(List<Dily> dily)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Loads all stored parts only to find which incoming markings already exist.
                List<Dily> exists = entity.Dily.ToList();
                List<string> elist = exists.Select(s => s.Oznaceni).Intersect(dily.Select(ds => ds.Oznaceni)).ToList();
                List<Dily> addlist = dily.Where(d => !elist.Contains(d.Oznaceni)).ToList();
                List<Dily> editlist = dily.Where(d => elist.Contains(d.Oznaceni)).ToList();

                elist.ForEach(s =>
                {
                    Dily soucasny = entity.Dily.Where(d => d.Oznaceni.Equals(s)).FirstOrDefault();
                    Dily nove = editlist.Where(d => d.Oznaceni.Equals(s)).FirstOrDefault();
                    soucasny.Cena = nove.Cena;
                    soucasny.Druh = nove.Druh;
                    soucasny.Hmotnost = nove.Hmotnost;
                    soucasny.MernaJednotka = nove.MernaJednotka;
                    soucasny.Mnozstvi = nove.Mnozstvi;
                    soucasny.Nazev = nove.Nazev;
                    soucasny.RabatovaSkupina = nove.RabatovaSkupina;
                });
                entity.SaveChanges();
                if (addlist.Count > 0)
                    BulkInsert<Dily>(GetConnectionString(), "Dily", addlist);
            }
        }
    }
}
