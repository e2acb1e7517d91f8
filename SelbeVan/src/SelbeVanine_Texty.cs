/*
 * Lists and maintains Texty records, each holding a Zkratka and a Text. The list overloads filter
 * on Zakaznik, taking Guid.Empty rows when no ZakaznikID is given and one Zakaznik's rows
 * otherwise, and sort by Zkratka. ExistsTextZkratka tests a Zkratka against the given Zakaznik's
 * rows together with the Guid.Empty rows, skipping one TextID. Each method uses its own
 * short-lived SeldaNorEntities context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        public List<Texty> GetTextyList()
        {
            List<Texty> retVal = new List<Texty>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.Texty.Where(w => w.Zakaznik.Equals(Guid.Empty)).OrderBy(o => o.Zkratka).ToList();
            }
            return retVal;
        }

        public List<Texty> GetTextyList(Guid ZakaznikID)
        {
            List<Texty> retVal = new List<Texty>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.Texty.Where(w => w.Zakaznik.Equals(ZakaznikID)).OrderBy(o => o.Zkratka).ToList();
            }
            return retVal;
        }

        public bool IsTextUsed(Guid TextID)
        {
            bool retVal = false;
            return retVal;
        }

        public static bool ExistsTextZkratka(string Zkratka)
        {
            // Passing Guid.Empty for both checks only the Guid.Empty rows and excludes no record
            // created by AddText, since those get Guid.NewGuid keys.
            return ExistsTextZkratka(Zkratka, Guid.Empty, Guid.Empty);
        }
        public static bool ExistsTextZkratka(string Zkratka, Guid ZakaznikID, Guid TextID)
        {
            bool _retVal = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Excluding TextID lets an edit keep its own Zkratka, and a Zkratka held by a
                // Guid.Empty row counts as taken for every Zakaznik. Unlike ExistsSadyDilu, the
                // match uses Equals with no ToLower.
                _retVal = entity.Texty.Where(a => (a.Zakaznik.Equals(ZakaznikID) || a.Zakaznik.Equals(Guid.Empty)) && a.TextyID.Equals(TextID) == false).Any(x => x.Zkratka.Equals(Zkratka));
            }
            return _retVal;
        }

        public Guid AddText(string Zkratka, string Text, Guid ZakaznikID)
        {
            Guid g = Guid.Empty;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Texty t = new Texty();
                t.TextyID = Guid.NewGuid();
                t.Zkratka = Zkratka;
                t.Text = Text;
                t.Zakaznik = ZakaznikID;
                entity.Texty.Add(t);
                entity.SaveChanges();
                // AddText does not check Zkratka uniqueness itself; the generated TextyID is
                // returned.
                g = t.TextyID;
            }
            return g;
        }

        public void EditText(Guid TextyID, string Zkratka, string Text)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Only Zkratka and Text are overwritten; Zakaznik keeps its stored value.
                Texty t = entity.Texty.Where(f => f.TextyID.Equals(TextyID)).FirstOrDefault();
                t.Zkratka = Zkratka;
                t.Text = Text;
                entity.SaveChanges();
            }
        }

        public void DeleteText(Guid TextID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Texty t = entity.Texty.Where(f => f.TextyID.Equals(TextID)).FirstOrDefault();
                entity.Texty.Remove(t);
                entity.SaveChanges();
            }
        }
    }
}
