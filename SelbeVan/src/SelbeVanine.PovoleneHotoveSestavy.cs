/*
 * Reads and updates the SeldaNorEntities database, with each method opening its own context in a
 * using block and disposing it before returning, so no context or state carries over between
 * calls. The HotoveSestavy queries keep rows linked to a customer through HotoveSestavy2Zakaznici,
 * can also narrow them by an order's material, and project them into HotovaSestava objects ordered
 * by Klic. The remaining methods load one HotovaSestava, list the Zakazky whose positions in
 * vw_PoziceZakazek use a given HotovaSestava, and insert or edit Zakazky rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Net.Mail;
using System.Data.SqlClient;

namespace SelbeVan
{
    public partial class SelbeVanine: IDisposable
    {

        /// <summary>
        /// Returns the HotoveSestavy rows whose HotovaSestavaID appears among the customer's
        /// HotoveSestavy2Zakaznici links, ordered by Klic, or an empty list when there are none.
        /// </summary>
        public List<HotovaSestava> GetPovoleneHotoveSestavyList(Guid ZakaznikID)
        {
            List<HotovaSestava> itmList = new List<HotovaSestava>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The projection runs inside the query, so only Klic, Nazev, the ID and the linked
                // Sestavy ID and name are read, and the list is complete before the context is
                // disposed.
                itmList = entity.HotoveSestavy
                    .Where(w => entity.HotoveSestavy2Zakaznici.Where(z => z.Zakaznik.Equals( ZakaznikID)).Select(s => s.HotovaSestava).Contains(w.HotovaSestavaID))
                    .OrderBy(o => o.Klic)
                    .Select(h => new HotovaSestava
                    {
                        HOznaceni = h.Klic,
                        HNazev = h.Nazev,
                        HSestavaID = h.HotovaSestavaID,
                        SestavaID = h.Sestavy.SestavaID,
                        Nazev = h.Sestavy.Nazev                                       
                    }).ToList();
            }

            return itmList;
        }

        /// <summary>
        /// Works like the one-argument overload but also requires a HotoveSestavy2Materialy entry
        /// whose Material equals the order's material and whose AssignValue is true.
        /// </summary>
        public List<HotovaSestava> GetPovoleneHotoveSestavyList(Guid ZakaznikID, Guid ZakazkaID)
        {

            List<HotovaSestava> itmList = new List<HotovaSestava>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The order must exist and have a ProfiloveSystemy, because FirstOrDefault yields
                // null for an unknown ZakazkaID and the property access then throws.
                var mat = entity.Zakazky.Where(z => z.ZakazkaID == ZakazkaID).FirstOrDefault().ProfiloveSystemy.Material;

                itmList = entity.HotoveSestavy
                    .Where(w => entity.HotoveSestavy2Zakaznici.Where(z => z.Zakaznik.Equals(ZakaznikID)).Select(s => s.HotovaSestava).Contains(w.HotovaSestavaID) && w.HotoveSestavy2Materialy.Any(f => f.Material == mat && f.AssignValue))
                    .OrderBy(o => o.Klic)
                    .Select(h => new HotovaSestava
                    {
                        HOznaceni = h.Klic,
                        HNazev = h.Nazev,
                        HSestavaID = h.HotovaSestavaID,
                        SestavaID = h.Sestavy.SestavaID,
                        Nazev = h.Sestavy.Nazev
                    }).ToList();
            }

            
         
            return itmList;
        }


        /// <summary>
        /// Any lets the database stop at the first linked row instead of loading a list, and it
        /// yields false when the customer has no links.
        /// </summary>
        public bool ExistPovoleneHotoveSestavy(Guid ZakaznikID)
        {
            bool Exist = false;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Exist = entity.HotoveSestavy
                    .Any(w => entity.HotoveSestavy2Zakaznici.Where(z => z.Zakaznik.Equals(ZakaznikID)).Select(s => s.HotovaSestava).Contains(w.HotovaSestavaID));
            }

            return Exist;
        }

        public HotovaSestava GetHotovaSestava(Guid aHSID)
        {
            HotovaSestava itm = new HotovaSestava();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // CompareTo equal to zero is a plain equality test, and aHSID must exist, since a
                // null hs makes the next line throw.
                var hs = entity.HotoveSestavy.Where(s => s.HotovaSestavaID.CompareTo(aHSID) == 0).FirstOrDefault();
                // The object is first filled from the linked Sestavy, then its H fields are set
                // from the HotoveSestavy row itself.
                itm = new HotovaSestava(hs.Sestavy);
                itm.HSestavaID = hs.HotovaSestavaID;
                itm.HNazev = hs.Nazev;
                itm.HOznaceni = hs.Klic;
            }

            return itm;
        }
         
        public List<Zakazky> GetHotovaSestavaZakazkyList(Guid hSestavaID)
        {
            List<Zakazky> itmList = new List<Zakazky>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Filtering by membership means an order that has several positions using the same
                // HotovaSestava is still returned once, as a full Zakazky entity.
                itmList = entity.Zakazky.Where(w => entity.vw_PoziceZakazek.Where(w1 => w1.HotovaSestava.Equals(hSestavaID)).Select( s => s.Zakazka).Contains(w.ZakazkaID)).ToList();
            }

            return itmList;
        }

        /// <summary>
        /// Creates the order with a new random ZakazkaID, stores Uzivatel in Osoba and commits at
        /// once, but returns no ID to the caller.
        /// </summary>
        public void AddZakazka(string anOznaceni, DateTime aDatumDodani, DateTime aDatumVytvoreni, string aPoznamka, Guid aProfilovySystem, Guid aZakaznik, Guid Uzivatel)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Zakazky itm = new Zakazky();

                itm.ZakazkaID = Guid.NewGuid();
                itm.Oznaceni = anOznaceni;
                itm.DatumDodani = aDatumDodani;
                itm.DatumVytvoreni = aDatumVytvoreni;
                itm.Poznamka = aPoznamka;
                itm.ProfilovySystem = aProfilovySystem;
                itm.Zakaznik = aZakaznik;
                itm.Osoba = Uzivatel;

                entity.Zakazky.Add(itm);
                entity.SaveChanges();
            }
        }

        /// <summary>
        /// The loaded entity is tracked, so SaveChanges writes the changed fields, while
        /// DatumVytvoreni and Osoba keep their values, and an unknown ZakazkaID gives a null itm
        /// that throws.
        /// </summary>
        public void EditZakazka(Guid ZakazkaID, string anOznaceni, DateTime aDatumDodani, string aPoznamka, Guid aProfilovySystem, Guid aZakaznik)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Zakazky itm = entity.Zakazky.Where(x => x.ZakazkaID.Equals(ZakazkaID)).FirstOrDefault();

                itm.Oznaceni = anOznaceni;
                itm.DatumDodani = aDatumDodani;
                itm.Poznamka = aPoznamka;
                itm.ProfilovySystem = aProfilovySystem;
                itm.Zakaznik = aZakaznik;

                entity.SaveChanges();
            }
        }





    }
}
