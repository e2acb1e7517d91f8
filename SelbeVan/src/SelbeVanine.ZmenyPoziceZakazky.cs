/*
 * Records and reads back per-position change data for an order, and deletes a position together
 * with its dependent rows. AddChangedDataPozice appends a change row only when a value differs
 * from its original, keeping Guids in Hodnota and every other value as text in HodnotaVal.
 * GetPoziceZakazkyTech reads rows with input codes below 20000 and turns the text back into typed
 * values by code, while GetPoziceZakazkyRozmeryTech joins codes above 20000 to the dimension
 * change table through the Guid in Hodnota. Every public method opens and disposes its own
 * SeldaNorEntities context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Nothing is added when the value equals its original; the list is only appended to, so
        /// the caller's list grows in place.
        /// </summary>
        private void AddChangedDataPozice(ref List<PoziceZakazekDataZmeny> data, Guid PoziceID, dynamic origVal, dynamic item, int itemID)
        {
            if (!item.Equals(origVal))
            {
                PoziceZakazekDataZmeny pzdz = new PoziceZakazekDataZmeny();
                pzdz.PoziceZakazekDataZmenyID = Guid.NewGuid();
                pzdz.PoziceZakazek = PoziceID;
                pzdz.Vstup = itemID;
                // Hodnota defaults to Guid.Empty so non-Guid values still carry a Guid; only the
                // Guid case overwrites it.
                pzdz.Hodnota = Guid.Empty;
                // The runtime type name picks the storage. For example, an int 5 falls to default
                // and is stored as "5", and a bool true is stored as "True", which bool.TryParse
                // reads back later.
                switch (((object)item).GetType().Name)
                {
                    case "Guid":
                        pzdz.Hodnota = item;
                        pzdz.HodnotaVal = string.Empty;
                        break;
                    case "String":
                        pzdz.HodnotaVal = item;
                        break;
                    default:
                        pzdz.HodnotaVal = item.ToString();
                        break;
                }
                data.Add(pzdz);
            }
        }

        public Dictionary<int, dynamic> GetPoziceZakazkyTech(Guid PoziceID)
        {
            Dictionary<int, dynamic> list = new Dictionary<int, dynamic>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Vstup below 20000 selects the scalar inputs, and codes above 20000 belong to
                // GetPoziceZakazkyRozmeryTech, so a code of exactly 20000 is read by neither.
                // Dictionary.Add throws if two rows of this position share a Vstup.
                entity.PoziceZakazekDataZmeny.Where(p => p.PoziceZakazek.Equals(PoziceID) == true && p.Vstup < 20000).ToList().ForEach(item =>
                {
                    switch (item.Vstup)
                    {
                        case 2001:
                        case 2002:
                        case 2003:
                        case 2006:
                        case 2007:
                        case 2012:
                            // These codes take the Guid from Hodnota, and .Value throws
                            // InvalidOperationException when Hodnota holds no value.
                            list.Add(item.Vstup, item.Hodnota.Value);
                            break;
                        case 2004:
                            // Text that fails to parse is skipped, so the key is missing from the
                            // result rather than set to a default.
                            if (short.TryParse(item.HodnotaVal, out short hodShort)) list.Add(item.Vstup, hodShort);
                            break;
                        case 2005:
                            if (int.TryParse(item.HodnotaVal, out int hodInt)) list.Add(item.Vstup, hodInt);
                            break;
                        case 2008:
                        case 2009:
                        case 2010:
                            // bool.TryParse accepts "True" and "False" in any case, matching what
                            // ToString wrote.
                            if (bool.TryParse(item.HodnotaVal, out bool hodBool)) list.Add(item.Vstup, hodBool);
                            break;
                        case 2011:
                            list.Add(item.Vstup, item.HodnotaVal);
                            break;
                    }
                });
            }
            return list;
        }

        public Dictionary<int, double> GetPoziceZakazkyRozmeryTech(Guid PoziceID)
        {
            Dictionary<int, double> list = new Dictionary<int, double>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                var pozDataZmeny = entity.PoziceZakazekDataZmeny.Where(p => p.PoziceZakazek.Equals(PoziceID) == true && p.Vstup > 20000);
                var rozmZmeny = entity.PoziceZakazekRozmeryZmeny;
                // The Guid in the change row's Hodnota points at a dimension change row. Change
                // rows with no matching dimension row drop out of the inner join, and each
                // dimension value is cast to double.
                pozDataZmeny.Join(rozmZmeny, pr => pr.Hodnota, r => r.PoziceZakazekRozmeryZmenyID, (pr, r) => new { Vstup = pr.Vstup, Hodnota = r.Hodnota }).ToList().ForEach(p =>
                {
                    list.Add(p.Vstup, (double)p.Hodnota);
                });
            }
            return list;
        }

        public void DeletePoziceZakazky(Guid PoziceZakazkyID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // FirstOrDefault yields null when no position matches, and the queries below then
                // throw NullReferenceException on pz.
                PoziceZakazek pz = entity.PoziceZakazek.Where(p => p.PoziceZakazkyID.Equals(PoziceZakazkyID) == true).FirstOrDefault();
                List<RozmeryPoziceZakazek> rPozZakList = entity.RozmeryPoziceZakazek.Where(r => r.PoziceZakazky.Equals(pz.PoziceZakazkyID) == true).ToList();
                List<DilyPozice> dPozZakList = entity.DilyPozice.Where(d => d.PoziceZakazky.Equals(pz.PoziceZakazkyID) == true).ToList();
                List<Vlastnosti2PoziceZakazek> v2PozZakList = entity.Vlastnosti2PoziceZakazek.Where(v => v.PoziceZakazky.Equals(pz.PoziceZakazkyID) == true).ToList();
                List<PoziceZakazekDataZmeny> pzdzList = pz.PoziceZakazekDataZmeny.ToList();
                List<PoziceZakazekKliky> pzkList = pz.PoziceZakazekKliky.ToList();
                List<PoziceZakazekDorny> pzdList = pz.PoziceZakazekDorny.ToList();
                List<VlastnostiHotoveSestavyPozice> vhspList = entity.VlastnostiHotoveSestavyPozice.Where(w => w.Pozice.Equals(pz.PoziceZakazkyID) == true).ToList();
                // The property values are gathered through the finished-assembly rows before those
                // rows are removed.
                var listHodnProm = entity.HodnotyVlastnosti.Where(w => vhspList.Select(s => s.Hodnota).Contains(w.HodnotaVlastnostiID)).ToList();

                entity.PoziceZakazekDataZmeny.RemoveRange(pzdzList);
                entity.PoziceZakazekKliky.RemoveRange(pzkList);
                entity.PoziceZakazekDorny.RemoveRange(pzdList);

                entity.RozmeryPoziceZakazek.RemoveRange(rPozZakList);
                entity.DilyPozice.RemoveRange(dPozZakList);
                entity.Vlastnosti2PoziceZakazek.RemoveRange(v2PozZakList);

                // The first save commits the child rows before the property values, assembly
                // properties and the position are removed. The two saves are separate, so a
                // failure in the second leaves the first committed.
                entity.SaveChanges();

                entity.HodnotyVlastnosti.RemoveRange(listHodnProm);
                entity.VlastnostiHotoveSestavyPozice.RemoveRange(vhspList);
                entity.PoziceZakazek.Remove(pz);
                entity.SaveChanges();
            }
        }

        public List<DilyPozice> GetDilyPoziceZakazkyPerKridloList(Guid PoziceID)
        {
            List<DilyPozice> list = new List<DilyPozice>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {

                // Parts come back ordered by Oznaceni, or as an empty list when the position has
                // none.
                list = entity.DilyPozice.Where(d => d.PoziceZakazky.Equals(PoziceID) == true).OrderBy(o => o.Oznaceni).ToList();
            }
            return list;
        }
    }
}
