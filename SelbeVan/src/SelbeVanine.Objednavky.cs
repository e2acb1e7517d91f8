/*
 * Reads orders and their links to customers, jobs and part sets, works out the next order numbers
 * and checks whether an order label is already taken. Every method opens its own SeldaNorEntities
 * context, runs one or two queries and disposes the context before returning, so no context
 * outlives a call. The link tables Zakazky2Objednavky and SadyDilu2Objednavky are queried as
 * subqueries to connect orders with jobs and part sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace SelbeVan
{
    public partial class SelbeVanine
    {
        /// <summary>
        /// Vrací objekt obsahující nastavení defaultního modelu pozice zakázek daného zákazníka
        /// </summary>
        public DefaultPoziceZakazek2Zakaznici GetDefaultPoziceZakazek(Guid ZakaznikID)
        {
            DefaultPoziceZakazek2Zakaznici retVal = new DefaultPoziceZakazek2Zakaznici();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // FirstOrDefault yields null when the customer has no row, so callers get null
                // rather than the empty object created above.
                retVal = entity.DefaultPoziceZakazek2Zakaznici.FirstOrDefault(f => f.Zakaznik.Equals(ZakaznikID));
            }
            return retVal;
        }

        /// <summary>
        /// Vrací další pořadové číslo které je potřeba pro zakládání nové objednávky
        /// </summary>
        public int GetObjednavkaPoradoveCislo()
        {
            int retVal = 1;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // With no orders at all the number starts at 1, and the check keeps Max away from
                // an empty set. Otherwise the result is the highest PoradoveCislo across all
                // customers plus one, e.g. a maximum of 41 gives 42.
                if (entity.Objednavky.Count() > 0)
                    retVal = entity.Objednavky.Select(s => s.PoradoveCislo).Max() + 1;
            }
            return retVal;
        }
        public int GetObjednavkaPoradoveCislo(Guid ZakaznikID)
        {
            int retVal = 1;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Same rule scoped to one customer's PoradoveCisloZakaznika: a customer whose
                // highest number is 7 gets 8, and a customer without orders gets 1 whatever other
                // customers hold.
                if (entity.Objednavky.Any(w => w.Zakaznik.Equals(ZakaznikID)))
                    retVal = entity.Objednavky.Where(w => w.Zakaznik.Equals(ZakaznikID)).Select(s => s.PoradoveCisloZakaznika).Max() + 1;
            }
            return retVal;
        }

        public static bool ExistsObjednavkaOznaceni(Guid ZakaznikID, String Oznaceni)
        {
            bool retVal = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Both sides are lowered before comparing, so labels that differ only in letter
                // case count as the same label within the customer.
                retVal = entity.Objednavky.Any(a => a.Zakaznik.Equals(ZakaznikID) && a.Oznaceni.ToLower().CompareTo(Oznaceni.ToLower()) == 0);
            }
            return retVal;
        }
        public static bool ExistsObjednavkaOznaceni(Guid ZakaznikID, String Oznaceni, Guid ObjednavkaID)
        {
            bool retVal = false;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Leaves out the order with the given ObjednavkaID, so an order being edited does
                // not clash with its own stored label.
                retVal = entity.Objednavky.Any(a => a.Zakaznik.Equals(ZakaznikID) && a.Oznaceni.ToLower().CompareTo(Oznaceni.ToLower()) == 0 && a.ObjednavkaID.Equals(ObjednavkaID) == false);
            }
            return retVal;
        }

        /// <summary>
        /// Vrací seznam všech objednávek vybraných zákazníků v daném období
        /// </summary>
        public List<Objednavky> GetObjednavkyList(IEnumerable<Guid> ZakList, DateTime ZakazkyOd, DateTime ZakazkyDo)
        {
            List<Objednavky> retVal = new List<Objednavky>();

            // Od becomes the last second of ZakazkyOd's day and Do the first second of ZakazkyDo's
            // day, and the query keeps orders created between Do and Od inclusive. E.g. ZakazkyOd
            // on day 10 at 14:00 and ZakazkyDo on day 1 at 09:00 select day 1 00:00 through day 10
            // 23:59:59, newest first; if Do falls after Od, nothing matches.
            DateTime Od = ZakazkyOd.Date.AddDays(1).AddSeconds(-1); // Konec dne
            DateTime Do = ZakazkyDo.Date; // Začátek dne

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.Objednavky.Where(w => ZakList.Contains(w.Zakaznik) && (w.DatumVytvoreni <= Od && w.DatumVytvoreni >= Do))
                                          .OrderByDescending(o => o.DatumVytvoreni)
                                          .ToList();
            }


            return retVal;
        }

        public List<Objednavky> GetObjednavkyZakazkyList(Guid ZakazkaID)
        {
            List<Objednavky> retVal = new List<Objednavky>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The inner query collects the IDs of orders linked to the job, and orders are
                // matched against that set, so an order linked twice still appears once.
                retVal = entity.Objednavky.Where(w => (from w1 in entity.Zakazky2Objednavky where w1.Zakazka.Equals(ZakazkaID) select w1.Objednavka).Contains(w.ObjednavkaID))                
                                          .ToList();
            }

            return retVal;
        }

        /// <summary>
        /// Konkrétní objednávka
        /// </summary>
        public Objednavky GetObjednavka(Guid ObjednavkaID)
        {
            Objednavky retVal = new Objednavky();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.Objednavky.FirstOrDefault(f => f.ObjednavkaID.Equals(ObjednavkaID));
            }

            return retVal;
        }

        public List<SadyDilu> GetSadyDiluObjednavky2List(Guid ObjednavkaID)
        {
            List<SadyDilu> retVal = new List<SadyDilu>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Returns the part sets themselves, found through their SadyDilu2Objednavky links,
                // whereas GetSadyDiluObjednavkyList returns the link rows.
                retVal = entity.SadyDilu.Where(wsd => (from w in entity.SadyDilu2Objednavky where w.Objednavka.Equals(ObjednavkaID) select w.SadaDilu).Contains(wsd.SadaDiluID)).ToList();
            }

            return retVal;
        }

        public List<Zakazky> GetZakazkyObjednavkyList(Guid ObjednavkaID)
        {
            List<Zakazky> retVal = new List<Zakazky>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Reverse direction of GetObjednavkyZakazkyList: jobs whose IDs are linked to the
                // order in Zakazky2Objednavky.
                retVal = entity.Zakazky.Where(wz => (from w in entity.Zakazky2Objednavky where w.Objednavka.Equals(ObjednavkaID) select w.Zakazka).Contains(wz.ZakazkaID)).ToList();
            }

            return retVal;
        }

        public List<SadyDilu2Objednavky> GetSadyDiluObjednavkyList(Guid ObjednavkaID)
        {
            List<SadyDilu2Objednavky> retVal = new List<SadyDilu2Objednavky>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                retVal = entity.SadyDilu2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList();
            }

            return retVal;
        }
    }
}
