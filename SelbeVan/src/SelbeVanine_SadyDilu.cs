/*
 * Manages SadyDilu records and their Dily2SadyDilu lines. The list overloads filter on Zakaznik:
 * the parameterless one returns rows whose Zakaznik is Guid.Empty, the ZakaznikID one returns that
 * Zakaznik's rows, and GetSadyDiluAllList returns both, each sorted by Nazev. Every method opens
 * and disposes its own SeldaNorEntities context, so calls pass Guids rather than live entities. A
 * set's lines are added, listed through vw_DataSadyDilu and deleted one at a time, and deleting
 * the set removes its lines first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        public List<SadyDilu> GetSadyDiluList()
        {
            List<SadyDilu> retVal = new List<SadyDilu>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.SadyDilu.Where(w => w.Zakaznik.Equals(Guid.Empty)).OrderBy(o => o.Nazev).ToList();
            }
            return retVal;
        }

        public List<SadyDilu> GetSadyDiluList(Guid ZakaznikID)
        {
            List<SadyDilu> retVal = new List<SadyDilu>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.SadyDilu.Where(w => w.Zakaznik.Equals(ZakaznikID)).OrderBy(o => o.Nazev).ToList();
            }
            return retVal;
        }

        public List<SadyDilu> GetSadyDiluAllList(Guid ZakaznikID)
        {
            List<SadyDilu> retVal = new List<SadyDilu>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.SadyDilu.Where(w => w.Zakaznik.Equals(ZakaznikID) || w.Zakaznik.Equals(Guid.Empty)).OrderBy(o => o.Nazev).ToList();
            }
            return retVal;
        }

        public SadyDilu GetSadyDilu(Guid SadaDiluID)
        {
            // The new instance is replaced by the query result, so an unknown SadaDiluID yields
            // null rather than this empty object.
            SadyDilu retVal = new SadyDilu();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.SadyDilu.Where(f => f.SadaDiluID.Equals(SadaDiluID)).FirstOrDefault();
            }
            return retVal;
        }

        /// <summary>
        /// Static, so it can be called without an instance; it opens its own context.
        /// </summary>
        public static bool ExistsSadyDilu(string Nazev, Guid SadyDiluID)
        {
            bool _retVal = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // With a non-empty SadyDiluID that record is excluded, so renaming a set to its
                // own name is not a clash; with Guid.Empty every record counts. The match is
                // case-insensitive through ToLower on both sides and ignores Zakaznik, so names
                // clash across all Zakaznik values.
                if (SadyDiluID.CompareTo(Guid.Empty) != 0)
                    _retVal = entity.SadyDilu.Any(p => p.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0 && p.SadaDiluID.CompareTo(SadyDiluID) != 0);
                else
                    _retVal = entity.SadyDilu.Any(p => p.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return _retVal;
        }

        public bool IsSadaDiluUsed(Guid g)
        {
            bool retVal = false;
            return retVal;
        }

        public Guid AddSadyDilu(string Nazev, Guid ZakaznikID)
        {
            Guid g = Guid.Empty;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                SadyDilu sd = new SadyDilu();
                sd.SadaDiluID = Guid.NewGuid();
                sd.Nazev = Nazev;
                sd.Zakaznik = ZakaznikID;
                entity.SadyDilu.Add(sd);
                entity.SaveChanges();
                // The key is read after SaveChanges and returned so it can be passed on, for
                // example to AddDil2SadaDilu; no Nazev check happens here.
                g = sd.SadaDiluID;
            }
            return g;
        }

        public void EditSadyDilu(Guid SadaDiluID, string Nazev)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                SadyDilu sd = entity.SadyDilu.Where(f => f.SadaDiluID.Equals(SadaDiluID)).FirstOrDefault();
                sd.Nazev = Nazev;
                entity.SaveChanges();
            }
        }

        public void DeleteSadaDilu(Guid SadaDiluID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                SadyDilu sd = entity.SadyDilu.Where(f => f.SadaDiluID.Equals(SadaDiluID)).FirstOrDefault();
                // Lines referencing the set are removed and saved first, so the set row is deleted
                // only once nothing points at it; the two SaveChanges calls are separate, so a
                // failure in the second leaves the set with no lines.
                List<Dily2SadyDilu> ds = entity.Dily2SadyDilu.Where(w => w.SadaDilu.Equals(sd.SadaDiluID)).ToList();
                entity.Dily2SadyDilu.RemoveRange(ds);
                entity.SaveChanges();
                entity.SadyDilu.Remove(sd);
                entity.SaveChanges();
            }
        }

        public void AddDil2SadaDilu(Guid SadaDiluID, Guid DilID, int Pocet)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Each call adds a new line even when the same DilID is already in the set; Pocet
                // is stored as given.
                Dily2SadyDilu d = new Dily2SadyDilu();
                d.Dil2SadaDiluID = Guid.NewGuid();
                d.SadaDilu = SadaDiluID;
                d.Dil = DilID;
                d.Pocet = Pocet;
                entity.Dily2SadyDilu.Add(d);
                entity.SaveChanges();
            }
        }

        public List<vw_DataSadyDilu> GetDataSadyDiluList(Guid SadaDiluID)
        {
            List<vw_DataSadyDilu> retVal = new List<vw_DataSadyDilu>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.vw_DataSadyDilu.Where(w => w.SadaDilu.Equals(SadaDiluID)).OrderBy(o => o.OznaceniDilu).ToList();
            }
            return retVal;
        }

        public void DeleteDataSadyDilu(Guid Dil2SadaDiluID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Removes one line by its Dil2SadaDiluID and leaves the SadyDilu record in place.
                Dily2SadyDilu d = entity.Dily2SadyDilu.Where(f => f.Dil2SadaDiluID.Equals(Dil2SadaDiluID)).FirstOrDefault();
                entity.Dily2SadyDilu.Remove(d);
                entity.SaveChanges();
            }
        }
    }
}
