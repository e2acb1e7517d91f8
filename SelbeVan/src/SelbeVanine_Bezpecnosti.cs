/*
 * Reads and edits small value tables (Bezpecnosti, Dorny, Otvirani, Pozice, Opracovani) through
 * Entity Framework, and also loads a single Zakazky row by id. Each method opens its own
 * SeldaNorEntities context in a using block, runs one query or one change plus SaveChanges, and
 * disposes the context before returning, so no state is shared between calls. Add and Edit methods
 * do no duplicate check themselves; the static Exists…Hodnota methods do that check, with
 * Guid.Empty for a new entry or the row's own id for an edit. Lists come back sorted by their
 * value column.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.Entity;
using System.Collections.Generic;
using System.Data.Entity.Validation;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Upraví bezpečnost v db
        /// </summary>
        public void EditBezpecnosti(Guid BezpecnostID, string Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // The row must exist: if no BezpecnostID matches, FirstOrDefault yields null and
                // the assignment throws NullReferenceException before SaveChanges, so nothing is
                // written. On a match, the context tracks the change and SaveChanges issues the
                // UPDATE.
                db.Bezpecnosti.Where(be => be.BezpecnostID.CompareTo(BezpecnostID) == 0).FirstOrDefault().Hodnota = Hodnota;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Zjistí, zda je daná bezpecnost použita
        /// </summary>
        public bool IsBezpecnostUsed(Guid BezpecnostID)
        {
            return false;
        }

        /// <summary>
        /// Smaže bezpecnost
        /// </summary>
        public void DeleteBezpecnost(Guid BezpecnostID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // The entity is loaded first because DbSet.Remove only accepts an instance tracked
                // by this same context; a row fetched by another context could not be removed
                // here.
                Bezpecnosti Pom = db.Bezpecnosti.Where(be => be.BezpecnostID.CompareTo(BezpecnostID) == 0).FirstOrDefault();
                db.Bezpecnosti.Remove(Pom);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// vrátí list dornů v db
        /// </summary>
        public List<Dorny> GetDornyList()
        {
            List<Dorny> doly = new List<Dorny>();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // ToList runs the query while the context is still open; the list is complete
                // before the using block disposes the context. The empty list created above is
                // simply replaced.
                doly = db.Dorny.OrderBy(n => n.Hodnota).ToList<Dorny>();
            }
            return doly;
        }

        /// <summary>
        /// Vrátí list povolených dornů pro daného zákazníka
        /// </summary>
        public List<Dorny> GetPovoleneDorny(Guid ZakaznikID)
        {
            List<Dorny> doly = new List<Dorny>();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // The inner query collects the Dorn ids linked to the customer in Dorny2Zakaznici,
                // and Contains turns it into a membership test inside one database query. For
                // example, if the customer has links to dorns A and C, only A and C are returned,
                // ordered by Hodnota.
                doly = db.Dorny.Where(w => (from s in db.Dorny2Zakaznici where s.Zakaznik.Equals(ZakaznikID) select s.Dorn).Contains(w.DornID)).OrderBy(o => o.Hodnota).ToList<Dorny>();
            }
            return doly;
        }

        public bool ExistPovoleneDorny(Guid ZakaznikID)
        {
            bool existuja = false;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Uses the same link-table filter as GetPovoleneDorny, but Any returns as soon as
                // one linked dorn exists instead of loading the list.
                existuja = db.Dorny.Any(w => (from s in db.Dorny2Zakaznici where s.Zakaznik.Equals(ZakaznikID) select s.Dorn).Contains(w.DornID));
            }
            return existuja;
        }

        /// <summary>
        /// vrátí hodnotu pro daný dorn z db
        /// </summary>
        public int GetDorn(Guid DornID)
        {
            int hodnota = -1;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Hodnota is an int here, so for an unknown DornID FirstOrDefault returns 0, the
                // default of int, and that 0 replaces the initial -1.
                hodnota = db.Dorny.Where(d => d.DornID.Equals(DornID)).Select(s => s.Hodnota).FirstOrDefault();
            }
            return hodnota;
        }

        /// <summary>
        /// Zjistí, zda je v db hodnota dornu
        /// </summary>
        public static bool ExistsDornHodnota(int Hodnota, Guid DornID)
        {
            bool existuje;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // A non-empty DornID marks an edit: the row being edited is excluded, so keeping
                // its own value is not counted as a duplicate. For example, editing the dorn that
                // already holds 25 and saving 25 again returns false, while adding 25 with
                // Guid.Empty returns true.
                if (DornID.CompareTo(Guid.Empty) != 0)  //pokud se jedná o editaci
                {
                    existuje = db.Dorny.Any(d => d.Hodnota == Hodnota && d.DornID.CompareTo(DornID) != 0);
                }
                else
                {
                    // For a new entry, any row with an equal Hodnota counts as a duplicate.
                    existuje = db.Dorny.Any(d => d.Hodnota == Hodnota);
                }
            }
            return existuje;
        }

        /// <summary>
        /// Přídání dorn v db
        /// </summary>
        public void AddDorn(int Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                Dorny Dornik = new Dorny();
                // The key is generated on the client with Guid.NewGuid, so the id is known before
                // SaveChanges inserts the row.
                Dornik.DornID = Guid.NewGuid();
                Dornik.Hodnota = Hodnota;

                db.Dorny.Add(Dornik);
                db.SaveChanges();
                
            }
        }


        /// <summary>
        /// Upraví dorn v db
        /// </summary>
        public void EditDorn(Guid DornID, int Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Same rule as EditBezpecnosti: the DornID must exist, otherwise the null result
                // throws before anything is saved.
                db.Dorny.Where(dor => dor.DornID == DornID).FirstOrDefault().Hodnota = Hodnota;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Zjistí, zda je dorn v db použit
        /// </summary>
        public bool IsDornUsed(Guid DornID)
        {
            return false;
        }

        /// <summary>
        /// Smaže daný dorn z db
        /// </summary>
        public void DeleteDorn(Guid DornID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Loads the tracked entity so Remove and SaveChanges can delete it in this
                // context.
                Dorny Pom = db.Dorny.Where(dor => dor.DornID.CompareTo(DornID) == 0).FirstOrDefault();
                db.Dorny.Remove(Pom);
                db.SaveChanges();
            }
        }

        public List<Otvirani> GetOtviraniList()
        {
            List<Otvirani> otviraní = new List<Otvirani>();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Otvirani are sorted by Hodnota, which is a string, so the order is alphabetical
                // as the database collation defines it.
                otviraní = db.Otvirani.OrderBy(o => o.Hodnota).ToList<Otvirani>();
            }
            return otviraní;
        }
        /// <summary>
        /// Vyhledá v db danou otvíraní a vráti jeho typ.
        /// </summary>
        public String GetOtviraniName(Guid OtviraniID)
        {
            string otviraniName;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Projects only the Hodnota column, so the whole entity is not loaded; an unknown
                // id gives null.
                otviraniName = db.Otvirani.Where(o => o.OtviraniID.Equals(OtviraniID)).Select(s => s.Hodnota).FirstOrDefault();
            }
            return otviraniName;
        }
        /// <summary>
        /// Vyhledá v db danou otvíraní a vráti ho.
        /// </summary>
        public Otvirani GetOtvirani(Guid OtviraniID)
        {
            Otvirani otviraní;
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Returns the whole entity, detached once the context is disposed, or null when no
                // row matches.
                otviraní = db.Otvirani.Where(o => o.OtviraniID.Equals(OtviraniID)).FirstOrDefault();
            }
            return otviraní;
        }

        /// <summary>
        /// Zjistí, zda je v db hodnota otviraní
        /// </summary>
        public static bool ExistsOtviraniHodnota(string Hodnota, Guid OtviraniID)
        {
            bool existuje;

            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Non-empty OtviraniID means an edit and excludes that row. Both sides are lowered
                // inside the query, so the match ignores case: "Levé" matches an existing "levé".
                if (OtviraniID.CompareTo(Guid.Empty) != 0)  //pokud se jedná o editaci
                {
                    existuje = db.Otvirani.Any(o => o.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0 && o.OtviraniID.CompareTo(OtviraniID) != 0);
                }
                else
                {
                    // New-entry branch: any case-insensitive match on Hodnota counts as a
                    // duplicate.
                    existuje = db.Otvirani.Any(o => o.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0);
                }
            }
            return existuje;
        }

        /// <summary>
        /// Přídání otevíraní v db
        /// </summary>
        public void AddOtvirani(string Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                Otvirani otvirani = new Otvirani();
                // New rows get a client-generated Guid key, as with the other Add methods.
                otvirani.OtviraniID = Guid.NewGuid();
                otvirani.Hodnota = Hodnota;

                db.Otvirani.Add(otvirani);
                db.SaveChanges();

            }
        }
        /// <summary>
        /// Úprava otvírání
        /// </summary>
        public void EditOtvirani(Guid OtviraniID, string Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // The OtviraniID must exist. A missing id throws NullReferenceException on the
                // assignment, so SaveChanges is never reached.
                db.Otvirani.Where(ot => ot.OtviraniID.CompareTo(OtviraniID) == 0).FirstOrDefault().Hodnota = Hodnota;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Zjistí, zda je otevíraní v db použito
        /// </summary>
        public bool IsOtviraniUsed(Guid OtviraniID)
        {
            return false;
        }

        /// <summary>
        /// Smaže otivíraní z db
        /// </summary>
        public void DeleteOtvirani(Guid OtviraniID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Fetches the entity into this context first, because Remove works on tracked
                // instances.
                Otvirani otviraniToDelete = db.Otvirani.Where(ot => ot.OtviraniID.CompareTo(OtviraniID) == 0).FirstOrDefault();
                db.Otvirani.Remove(otviraniToDelete);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// vrátí list pozic v db
        /// </summary>
        public List<Pozice> GetPoziceList()
        {
            List<Pozice> pozice = new List<Pozice>();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Materialized with ToList before the context is disposed, sorted by Hodnota.
                pozice = db.Pozice.OrderBy(p => p.Hodnota).ToList<Pozice>();
            }
            return pozice;
        }

        /// <summary>
        /// Zjistí, zda je v db hodnota pozice
        /// </summary>
        public static bool ExistsPoziceHodnota(string Hodnota, Guid PoziceID)
        {
            bool existuje;

            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Same add/edit split as ExistsOtviraniHodnota. A non-empty PoziceID excludes that
                // row, and the comparison ignores case through ToLower on both sides.
                if (PoziceID.CompareTo(Guid.Empty) != 0)  //pokud se jedná o editaci
                {
                    existuje = db.Pozice.Any(p => p.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0 && p.PoziceID.CompareTo(PoziceID) != 0);
                }
                else
                {
                    existuje = db.Pozice.Any(p => p.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0);
                }
            }
            return existuje;
        }

        /// <summary>
        /// Přídání pozice v db
        /// </summary>
        public void AddPozice(string Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                Pozice poz = new Pozice();
                // The client-side Guid becomes the primary key of the inserted Pozice row.
                poz.PoziceID = Guid.NewGuid();
                poz.Hodnota = Hodnota;

                db.Pozice.Add(poz);
                db.SaveChanges();

            }
        }
        /// <summary>
        /// Úprava pozice
        /// </summary>
        public void EditPozice(Guid PoziceID, string Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // The PoziceID must match an existing row, otherwise the null result throws before
                // SaveChanges.
                db.Pozice.Where(po => po.PoziceID.CompareTo(PoziceID) == 0).FirstOrDefault().Hodnota = Hodnota;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Zjistí, zda je pozice v db použita
        /// </summary>
        public bool IsPoziceUsed(Guid PoziceID)
        {
            return false;
        }

        /// <summary>
        /// Smaže pozici z db
        /// </summary>
        public void DeletePozice(Guid PoziceID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Loaded through the same context so that Remove and SaveChanges delete it.
                Pozice Pom = db.Pozice.Where(po => po.PoziceID.CompareTo(PoziceID) == 0).FirstOrDefault();
                db.Pozice.Remove(Pom);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// vrátí list opracování v db
        /// </summary>
        public List<Opracovani> GetOpracovaniList()
        {
            List<Opracovani> opracovani = new List<Opracovani>();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Opracovani keeps its value in Typ rather than Hodnota, so sorting and the
                // duplicate checks below use Typ.
                opracovani = db.Opracovani.OrderBy(o => o.Typ).ToList<Opracovani>();
            }
            return opracovani;
        }

        /// <summary>
        /// Zjistí, zda je v db hodnota opracovaní
        /// </summary>
        public static bool ExistsOpracovaniHodnota(string Hodnota, Guid OpracovaniID)
        {
            bool existuje;

            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                if (OpracovaniID.CompareTo(Guid.Empty) != 0)  //pokud se jedná o editaci
                {
                    // The id property is spelled OpracovaníID, with an accented í, and the filter
                    // must use that exact name. An edit excludes its own row; Typ is compared
                    // without regard to case.
                    existuje = db.Opracovani.Any(o => o.Typ.ToLower().CompareTo(Hodnota.ToLower()) == 0 && o.OpracovaníID.CompareTo(OpracovaniID) != 0);
                }
                else
                {
                    // New-entry branch: any Typ equal to Hodnota, ignoring case, counts as a
                    // duplicate.
                    existuje = db.Opracovani.Any(o => o.Typ.ToLower().CompareTo(Hodnota.ToLower()) == 0);
                }
            }
            return existuje;
        }

        /// <summary>
        /// Přídání opracování v db
        /// </summary>
        public void AddOpracovani(string Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                Opracovani popis = new Opracovani();
                // The parameter Hodnota is stored in Typ, and the key is generated on the client.
                popis.OpracovaníID = Guid.NewGuid();
                popis.Typ = Hodnota;

                db.Opracovani.Add(popis);
                db.SaveChanges();

            }
        }

        /// <summary>
        /// Úprava opracování
        /// </summary>
        public void EditOpracovani(Guid OpracovaníID, string Hodnota)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // The row must exist, or the null result throws before SaveChanges. The new value
                // is written to Typ.
                db.Opracovani.Where(po => po.OpracovaníID.CompareTo(OpracovaníID) == 0).FirstOrDefault().Typ = Hodnota;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Zjistí, zda je opracování v db použito
        /// </summary>
        public bool IsOpracovaniUsed(Guid OpracovaníID)
        {
            return false;
        }

        /// <summary>
        /// Smaže opracování z db
        /// </summary>
        public void DeleteOpracovani(Guid OpracovaníID)
        {
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Fetched into this context first so that Remove can delete the tracked instance.
                Opracovani Pom = db.Opracovani.Where(po => po.OpracovaníID.CompareTo(OpracovaníID) == 0).FirstOrDefault();
                db.Opracovani.Remove(Pom);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Vráti z db zakázku s daným id
        /// </summary>
        public Zakazky GetZakazka(Guid ZakazkaID)
        {
            Zakazky zakazka = new Zakazky();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Returns null when no ZakazkaID matches, because FirstOrDefault replaces the
                // empty Zakazky created above. The entity is detached once the context is
                // disposed.
                zakazka = db.Zakazky.Where(z => z.ZakazkaID.Equals(ZakazkaID)).FirstOrDefault();
            }
            return zakazka;
        }
    }
}
