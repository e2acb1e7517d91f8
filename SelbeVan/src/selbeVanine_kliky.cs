/*
 * Reads and writes the handle assignments of assemblies and of order-position wings through a
 * SeldaNorEntities context, opening a fresh context in each method so no state carries between
 * calls. A handle row stored per position and wing (Kridlo) holds a Varianty2Kliky key, and
 * Varianty2Kliky turns that key into a variant GUID (Varianta). Some methods return the key and
 * others the translated variant, so callers must know which one they get. Assemblies reach handle
 * defaults through their groups in Skupiny2Sestavy. EditPoziceZakazekKliky is the write path: it
 * takes variant GUIDs and stores the matching keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// vrati guid varianty kliky. Pouzije se pokud existuje vychozi klika. Vychozi klika se pouzije pokud existuje shoda kategorie a zakaznika v tabulce VariantyKliky2Skupiny. 
        /// </summary>
        /// <param name="SestavaID"></param>
        /// <param name="ZakaznikID"></param>
        /// <returns></returns>
        public Guid GetVariantaKlikySestavyDefault(Guid SestavaID, Guid ZakaznikID)
        {
            // Returned unchanged when neither the customer-specific pass nor the default pass
            // finds a row.
            Guid ret = Guid.Empty;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // First pass takes a row whose group is one of the assembly's groups from
                // Skupiny2Sestavy and whose customer equals ZakaznikID; the group subquery runs
                // inside the same database query.
                VariantyKliky2Skupiny klika = entity.VariantyKliky2Skupiny.Where(w => entity.Skupiny2Sestavy.Where(w1 => w1.Sestava.Equals(SestavaID)).Select(s => s.Skupina).Contains(w.Skupina) && w.Zakaznik.Equals(ZakaznikID)).FirstOrDefault();
                // The second pass runs only when the customer has no row and takes any row of the
                // assembly's groups flagged Vychozi. With several matches FirstOrDefault takes
                // whichever the query returns first, because no order is given.
                if (klika == null)
                    klika = entity.VariantyKliky2Skupiny.Where(w => entity.Skupiny2Sestavy.Where(w1 => w1.Sestava.Equals(SestavaID)).Select(s => s.Skupina).Contains(w.Skupina) && w.Vychozi == true).FirstOrDefault();
                
                if (klika != null)
                {
                    ret = klika.VariantaKliky;
                    // The matched row stores a Varianty2Kliky key, and this lookup turns it into
                    // the variant GUID that the method returns.
                    ret = entity.Varianty2Kliky.Where(w => w.Varianty2KlikyID.Equals(klika.VariantaKliky)).FirstOrDefault().Varianta;
                }
            }

            return ret;
        }
        /// <summary>
        /// vrati list variant kliky pro list kliky.
        /// </summary>
        /// <param name="klist"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<Guid> GetVariantyFromKliky(List<PoziceZakazekKliky> klist)
        {
            List<Guid> ret = new List<Guid>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Keys are made distinct so that one query fetches every needed row; for example,
                // three wings sharing one handle send a single key.
                List<Guid> glGuid = klist.Select(s => s.Klika).Distinct().ToList();
                List<Varianty2Kliky> variantakliky = entity.Varianty2Kliky.Where(w => glGuid.Contains(w.Varianty2KlikyID)).ToList();
                // Loops over the input list rather than the distinct keys, so the result has one
                // variant per input item in the same order, with duplicates kept; each Klika here
                // is a Varianty2Kliky key.
                for (int i = 0; i < klist.Count; i++)
                {
                    ret.Add(variantakliky.FirstOrDefault(f => f.Varianty2KlikyID == klist[i].Klika).Varianta);
                }
            }
            return ret;
        }

        /// <summary>
        /// Zjisti, zda existuji pro danou sestavu nejake kliky
        /// </summary>
        /// <param name="SestavaID"></param>
        /// <returns></returns>
        public bool HasSestavyKlika(Guid SestavaID)
        {
            bool Result = true;
                           
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                    // The result is false when the assembly has no groups or when none of its
                    // groups has the Klika flag set.
                    Result = entity.Skupiny.Any(a => entity.Skupiny2Sestavy.Where(w => w.Sestava.Equals(SestavaID)).Select(s => s.Skupina).Contains(a.SkupinaID) && a.Klika == true);
            }
            
            return Result;
        }

        /// <summary>
        /// Returns the Varianty2Kliky key (not the variant) for the given wing, or Guid.Empty when
        /// the position should have no handle or has no row for that wing.
        /// </summary>
        [Obsolete]
        public Guid GetPoziceZakazekKlikyEx(Guid PoziceZakazkyID, int PoradiKridla)
        {
            Guid ret = Guid.Empty;
            bool vratitKliku = true;
            bool useMc = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                PoziceZakazek poziceZakazky = entity.PoziceZakazek.FirstOrDefault(f => f.PoziceZakazkyID.Equals(PoziceZakazkyID));
                // A change-data entry with input code 2010 whose value parses as a bool overrides
                // the position's own Klika flag.
                PoziceZakazekDataZmeny varKlikyMc = entity.PoziceZakazekDataZmeny.FirstOrDefault(f => f.PoziceZakazek.Equals(PoziceZakazkyID) && f.Vstup == 2010);
                bool booltmp;
                if ((varKlikyMc != null) && (bool.TryParse(varKlikyMc.HodnotaVal, out booltmp)))
                {
                    vratitKliku = booltmp;
                    useMc = false;
                }
                else
                {
                    if (useMc && poziceZakazky != null)
                    {
                        // Without a parsable override the position's Klika flag decides, and a
                        // missing position keeps the default of true.
                        vratitKliku = poziceZakazky.Klika;
                    }
                }
                if (vratitKliku)
                {
                    // The wing is matched by its exact number PoradiKridla.
                    PoziceZakazekKliky poziceZakazekKliky = entity.PoziceZakazekKliky.Where(f => f.PoziceZakazky.Equals(PoziceZakazkyID) && f.Kridlo == PoradiKridla)?.FirstOrDefault();
                    ret = poziceZakazekKliky == null ? Guid.Empty : poziceZakazekKliky.Varianty2Kliky.Varianty2KlikyID;
                }
            }
            return ret;
        }

        /// <summary>
        /// Vrati guid varianty kliky v zavislosti na giudu pozice zakazky a zadaneho poradi kridla.
        /// </summary>
        /// <param name="PoziceZakazkyID"></param>
        /// <param name="PoradiKridla"></param>
        /// <returns></returns>
        public Guid GetPoziceZakazekKliky(Guid PoziceZakazkyID, int PoradiKridla)
        {
            // Unlike the obsolete variant, this one ignores the position's Klika flag and returns
            // the translated Varianta rather than the key.
            Guid ret = new Guid();
                        
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                PoziceZakazekKliky klika = entity.PoziceZakazekKliky.Where(f => f.PoziceZakazky.Equals(PoziceZakazkyID) && f.Kridlo == PoradiKridla)?.FirstOrDefault();                                
                ret = klika == null ? Guid.Empty : klika.Varianty2Kliky.Varianta;                
            }
            return ret;
        }

        /// <summary>
        /// Vrati guid varianty kliky v zavislosti na giudu pozice zakazky.
        /// </summary>
        /// <param name="PoziceZakazkyID"></param>
        /// <returns></returns>
        public Guid GetPoziceZakazekKliky(Guid PoziceZakazkyID)
        {
            // Returns the Varianty2Kliky key of the lowest-numbered wing; for example, rows for
            // wings 2 and 3 give the key stored for wing 2, and a position with no rows gives
            // Guid.Empty.
            Guid ret = new Guid();
            PoziceZakazekKliky klika = null;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                long? minkridlo = null;
                // The existence check makes Min run only when the position has rows.
                if (entity.PoziceZakazekKliky.Where(w => w.PoziceZakazky.Equals(PoziceZakazkyID)).ToList().Count()>0)
                {
                    minkridlo = entity.PoziceZakazekKliky.Where(w => w.PoziceZakazky.Equals(PoziceZakazkyID))?.Min(m => m.Kridlo); //najdi minimalni hodnotu kridla.
                    klika = entity.PoziceZakazekKliky.Where(f => f.PoziceZakazky.Equals(PoziceZakazkyID) && f.Kridlo == minkridlo.Value)?.FirstOrDefault();
                }
                ret = klika==null ? Guid.Empty : klika.Varianty2Kliky.Varianty2KlikyID;
            }
            return ret;
        }

        /// <summary>
        /// Vrati list kliky v zavislosti na GUID pozice zakazky.
        /// </summary>
        /// <param name="PoziceZakazkyID"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<PoziceZakazekKliky> GetPoziceZakazekKlikyList(Guid PoziceZakazkyID)
        {
            System.Collections.Generic.List<PoziceZakazekKliky> ret = new System.Collections.Generic.List<PoziceZakazekKliky>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Rows are sorted by wing, so the list order follows wing order.
                ret = entity.PoziceZakazekKliky.Where(w => w.PoziceZakazky.Equals(PoziceZakazkyID)).OrderBy(o => o.Kridlo).ToList();
            }
            return ret;
        }

        /// <summary>
        /// Vrati list Variant Kliky v zavislosti na GUID pozice zakazky.
        /// </summary>
        /// <param name="PoziceZakazkyID"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<Guid> GetPoziceZakazekKlikyVariantaKlikyList(Guid PoziceZakazkyID)
        {
            System.Collections.Generic.List<Guid> ret = new System.Collections.Generic.List<Guid>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Returns the same rows in the same order as GetPoziceZakazekKlikyList, projected
                // through the navigation property to variant GUIDs instead of keys.
                ret = entity.PoziceZakazekKliky.Where(w => w.PoziceZakazky.Equals(PoziceZakazkyID)).OrderBy(o => o.Kridlo).Select(s => s.Varianty2Kliky.Varianta).ToList<Guid>();
            }
            return ret;
        }

        /// <summary>
        /// Editace PoziceZakazekKliky
        /// </summary>
        /// <param name="klist"></param>
        public void EditPoziceZakazekKliky(List<PoziceZakazekKliky> klist)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Each item is matched to a stored row by position and wing, and its Klika is read
                // as a variant GUID (Varianta), not as a Varianty2Kliky key.
                foreach (PoziceZakazekKliky item in klist)
                {
                    PoziceZakazekKliky klika = entity.PoziceZakazekKliky.FirstOrDefault(w => w.PoziceZakazky.Equals(item.PoziceZakazky) && w.Kridlo == item.Kridlo);
                    if (klika == null)
                    {
                        // When the wing has no row yet, a new one with a fresh ID is added; it
                        // stores the Varianty2Kliky key found for the given variant.
                        klika = new PoziceZakazekKliky
                        {
                            PoziceZakazkyKlikaID = Guid.NewGuid(),
                            Kridlo = item.Kridlo,
                            PoziceZakazky = item.PoziceZakazky,
                            Klika = entity.Varianty2Kliky.FirstOrDefault(f => f.Varianta.Equals(item.Klika)).Varianty2KlikyID
                        };
                        entity.PoziceZakazekKliky.Add(klika);
                    }
                    else
                    {
                        // An existing row keeps its ID and only has its key replaced by the one
                        // found for the given variant.
                        klika.Klika = entity.Varianty2Kliky.FirstOrDefault(f => f.Varianta.Equals(item.Klika)).Varianty2KlikyID;
                    }
                }
                // A single SaveChanges writes all inserts and updates for the list together.
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// Vrati variantu varianty kliky
        /// </summary>
        /// <param name="KlikaID"></param>
        /// <returns></returns>
        protected Varianty GetVariantaKlikyEx(Guid KlikaID)
        {
            // Returns the Varianty entity reached from the Varianty2Kliky row, or null when no row
            // has that key, because the ?. operator yields null.
            Varianty ret = new Varianty(); // V TOMTO TO JE TEDY VARIANTA VARIANTY
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ret = entity.Varianty2Kliky.FirstOrDefault(f => f.Varianty2KlikyID.Equals(KlikaID))?.Varianty;
            }
            return ret;
        }

        /// <summary>
        /// Returns the Dorn value stored for the given wing of the position, or Guid.Empty when
        /// that wing has no row.
        /// </summary>
        [Obsolete]
        public Guid GetPoziceZakazekDorny(Guid PoziceZakazkyID, int PoradiKridla)
        {
            Guid ret = new Guid();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                PoziceZakazekDorny poziceZakazekDorny = entity.PoziceZakazekDorny.Where(f => f.PoziceZakazky.Equals(PoziceZakazkyID) && f.Kridlo == PoradiKridla)?.FirstOrDefault();
                ret = poziceZakazekDorny == null ? Guid.Empty : poziceZakazekDorny.Dorn;
            }
            return ret;
        }
    }
}
