/*
 * Keeps each customer's favourite parts as OblibenePolozky rows that pair a Dil with a Zakaznik.
 * Parts and customers can be read from either side, and single pairs can be added or removed. The
 * whole set of customers for one part can also be replaced in a single save. Each method uses its
 * own context and commits before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        public List<DilySimple> GetOblibenePolozkySimpleList(Guid ZakaznikID)
        {
            List<DilySimple> retVal = new List<DilySimple>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Takes only the parts referenced by the customer's favourite rows, projects them
                // to DilySimple with IntType taken from the unit's CeleCislo flag, and orders them
                // by Oznaceni.
                retVal = entity.Dily.Where(w => (from w2 in entity.OblibenePolozky where w2.Zakaznik == ZakaznikID select w2.Dil).Contains(w.DilID))
                                              .Select(s1 => new DilySimple() 
                                                             { 
                                                                 DilID = s1.DilID, 
                                                                 Nazev = s1.Nazev,
                                                                 Oznaceni = s1.Oznaceni,
                                                                 IntType = s1.Jednotky.CeleCislo
                                                             })
                                              .OrderBy(o => o.Oznaceni)
                                              .ToList();
            }

            return retVal;
        }

        /// <summary>
        /// Vrací seznam všech zákazníků, kteří uložili konkrétním dílem ID
        /// </summary>
        public List<Zakaznici> GetOblibenePolozkyZakaznici(Guid DilID)
        {
            List<Zakaznici> retVal = new List<Zakaznici>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Returns one customer per favourite row for the part, so a pair stored twice
                // would list that customer twice.
                retVal = entity.OblibenePolozky.Where(w => w.Dil == DilID).Select(s => s.Zakaznici).ToList();
            }

            return retVal;
        }

        public void AddOblibenaPolozka(Guid ZakaznikID, Guid DilID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Adding an existing pair does nothing, which keeps this method from creating more
                // than one row per part and customer.
                bool bExistPolozky = entity.OblibenePolozky.Any(a => a.Dil.Equals(DilID) && a.Zakaznik.Equals(ZakaznikID));
                if (bExistPolozky == false)
                {
                    OblibenePolozky oblPolozka = new OblibenePolozky();
                    oblPolozka.OblibenaPolozkaID = Guid.NewGuid();
                    oblPolozka.Dil = DilID;
                    oblPolozka.Zakaznik = ZakaznikID;

                    entity.OblibenePolozky.Add(oblPolozka);
                    entity.SaveChanges();
                }
            }
        }
        /// <summary>
        /// The part becomes a favourite of exactly the given customers; an empty list clears it.
        /// </summary>
        public void EditOblibenePolozky(Guid DilID, List<Guid> zakaznici)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<OblibenePolozky> stavajici = entity.OblibenePolozky.Where(w => w.Dil == DilID).ToList();
                // Rows for customers missing from the list are removed, while rows for customers
                // still listed stay untouched with their IDs.
                entity.OblibenePolozky.RemoveRange(stavajici.Where(w => !zakaznici.Contains(w.Zakaznik)));
                // Only listed customers without a row get a new one, and Distinct stops a repeated
                // ID from creating two rows. E.g. existing A and B with the list B, C, C removes
                // A, keeps B and adds one C; a null list throws.
                entity.OblibenePolozky.AddRange(zakaznici.Distinct().Where(z => !stavajici.Any(a => a.Zakaznik == z))
                    .Select(z => new OblibenePolozky { OblibenaPolozkaID = Guid.NewGuid(), Dil = DilID, Zakaznik = z }));
                // One SaveChanges applies the removals and additions together.
                entity.SaveChanges();
            }
        }

        public void DeleteOblibenaPolozka(Guid ZakaznikID, Guid DilID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Removes only the first matching row; when the pair is absent, nothing is saved.
                OblibenePolozky oblPolozka = entity.OblibenePolozky.FirstOrDefault(f => f.Dil.Equals(DilID) && f.Zakaznik.Equals(ZakaznikID));
                if (oblPolozka != null)
                {
                    entity.OblibenePolozky.Remove(oblPolozka);
                    entity.SaveChanges();
                }
            }          
        }
    }
}
