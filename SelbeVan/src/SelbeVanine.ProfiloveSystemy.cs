/*
 * Reads and changes the lookup tables Vule, Osy, Nalehavky, Polodrazky and Bezpecnosti, and the
 * ProfiloveSystemy records that point at them by Guid. Each method opens its own SeldaNorEntities
 * context in a using block, runs one query or one change, saves and disposes the context, so calls
 * share no state. Lists are filled with ToList while the context is still open, so the entities
 * are loaded before it closes. The Exists* uniqueness checks and the Is*Used reference checks are
 * separate calls: no Add, Edit or Delete method runs them itself.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;


namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        #region Vule
        /// <summary>
        /// Creates a Vule row with a Guid key generated here rather than by the database, then
        /// saves it straight away.
        /// </summary>
        public void AddVule(int Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Vule vu = new Vule();
                vu.VuleID = Guid.NewGuid();
                vu.Hodnota = Hodnota;
                entity.Vule.Add(vu);
                entity.SaveChanges();
            }
        }
        public void EditVule(Guid VuleID, int Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // FirstOrDefault gives null for an unknown VuleID, so the assignment below then
                // throws NullReferenceException and nothing is saved.
                Vule v = entity.Vule.Where(vu => vu.VuleID == VuleID).FirstOrDefault();
                v.Hodnota = Hodnota;
                entity.SaveChanges();
            }
        }

        public Boolean IsVuleUsed(Guid VuleID)
        {
            Boolean used = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Returns true as soon as any profile system stores this Guid in its Vule column.
                // CompareTo(...) == 0 is plain Guid equality, so this becomes a single existence
                // test in the query. The initial value of used is always overwritten.
                used = entity.ProfiloveSystemy.Any(p => p.Vule.CompareTo(VuleID) == 0);
            }

            return used;
        }

        public void DeleteVule(Guid VuleID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown VuleID gives null here, and that null is what gets passed to Remove.
                Vule vu = (from a in entity.Vule where a.VuleID.CompareTo(VuleID) == 0 select a).FirstOrDefault();
                entity.Vule.Remove(vu);
                entity.SaveChanges();
            }
        }
        #endregion

        #region Osa
        public List<Osy> getOsyList()
        {
            List<Osy> list = new List<Osy>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Sorted ascending by the numeric Hodnota.
                list = entity.Osy.OrderBy(o => o.Hodnota).ToList();
            }
            return list;
        }

        /// <summary>
        /// Guid.Empty marks a new record, so any row with this Hodnota counts as a clash. A real
        /// OsaID marks an edit, so the row being edited is excluded. Example: Osa A already holds
        /// 5. Calling this with 5 and A's id gives false, because A may keep its own value. Calling
        /// it with 5 and Guid.Empty gives true.
        /// </summary>
        public static Boolean ExistsOsaHodnota(int Hodnota, Guid OsaID)
        {
            Boolean found;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                if (OsaID.CompareTo(Guid.Empty) != 0)
                {
                    // The OsaID != check is what excludes the edited row from its own uniqueness
                    // test.
                    found = entity.Osy.Any(o => o.Hodnota == Hodnota && o.OsaID.CompareTo(OsaID) != 0);
                }
                else
                {
                    found = entity.Osy.Any(o => o.Hodnota == Hodnota);
                }
            }
            return found;
        }

        public void AddOsa(int Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Osy os = new Osy();
                os.OsaID = Guid.NewGuid();
                os.Hodnota = Hodnota;
                entity.Osy.Add(os);
                entity.SaveChanges();
            }
        }
        public void EditOsa(Guid OsaID, int Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown OsaID makes o null, and the next line throws before SaveChanges.
                Osy o = entity.Osy.Where(os => os.OsaID == OsaID).FirstOrDefault();
                o.Hodnota = Hodnota;
                entity.SaveChanges();
            }
        }

        public Boolean IsOsyUsed(Guid OsaID)
        {
            Boolean used = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // True when at least one profile system references this Osa through its Osa
                // column.
                used = entity.ProfiloveSystemy.Any(p => p.Osa.CompareTo(OsaID) == 0);
            }

            return used;
        }

        public void DeleteOsy(Guid OsaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown OsaID gives null, and that null is what gets passed to Remove.
                Osy os = (from a in entity.Osy where a.OsaID.CompareTo(OsaID) == 0 select a).FirstOrDefault();
                entity.Osy.Remove(os);
                entity.SaveChanges();
            }
        }
        #endregion

        #region Nalehavka
        public List<Nalehavky> GetNalehavkyList()
        {
            List<Nalehavky> list = new List<Nalehavky>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                list = entity.Nalehavky.OrderBy(n => n.Hodnota).ToList();
            }
            return list;
        }

        /// <summary>
        /// Uses the same Guid.Empty rule as ExistsOsaHodnota: empty means an insert, and any other
        /// id is left out of the search as the row being edited.
        /// </summary>
        public static Boolean ExistsNalehavkaHodnota(int Hodnota, Guid NalehavkaID)
        {
            Boolean found;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                if (NalehavkaID.CompareTo(Guid.Empty) != 0)
                {
                    found = entity.Nalehavky.Any(n => n.Hodnota == Hodnota && n.NalehavkaID.CompareTo(NalehavkaID) != 0);
                }
                else
                {
                    found = entity.Nalehavky.Any(n => n.Hodnota == Hodnota);
                }
            }
            return found;
        }

        public void AddNalehavka(int Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Nalehavky n = new Nalehavky();
                n.NalehavkaID = Guid.NewGuid();
                n.Hodnota = Hodnota;
                entity.Nalehavky.Add(n);
                entity.SaveChanges();
            }
        }
        public void EditNalehavka(Guid NalehavkaID, int Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown NalehavkaID gives null, so the assignment throws.
                Nalehavky n = entity.Nalehavky.Where(na => na.NalehavkaID == NalehavkaID).FirstOrDefault();
                n.Hodnota = Hodnota;
                entity.SaveChanges();
            }
        }

        public Boolean IsNalehavkyUsed(Guid NalehavkaID)
        {
            Boolean used = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // True when at least one profile system references this Nalehavka.
                used = entity.ProfiloveSystemy.Any(p => p.Nalehavka.CompareTo(NalehavkaID) == 0);
            }

            return used;
        }
        public void DeleteNalehavky(Guid NalehavkaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown NalehavkaID gives null, and that null is what gets passed to Remove.
                Nalehavky n = (from a in entity.Nalehavky where a.NalehavkaID.CompareTo(NalehavkaID) == 0 select a).FirstOrDefault();
                entity.Nalehavky.Remove(n);
                entity.SaveChanges();
            }
        }
        #endregion

        #region Polodrazka
        public List<Polodrazky> GetPolodrazkyList()
        {
            List<Polodrazky> list = new List<Polodrazky>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Hodnota is a string here, so the list is sorted in text order.
                list = entity.Polodrazky.OrderBy(p => p.Hodnota).ToList();
            }
            return list;
        }

        /// <summary>
        /// The comparison ignores case because both sides are lowered before comparing, so "Abc"
        /// clashes with a stored "aBC". Guid.Empty means an insert. Any other id is treated as the
        /// edited row and excluded.
        /// </summary>
        public static Boolean ExistsPolodrazkaHodnota(String Hodnota, Guid PolodrazkaID)
        {
            Boolean found;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                if (PolodrazkaID.CompareTo(Guid.Empty) != 0)
                {
                    found = entity.Polodrazky.Any(p => p.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0 && p.PolodrazkaID.CompareTo(PolodrazkaID) != 0);
                }
                else
                {
                    found = entity.Polodrazky.Any(p => p.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0);
                }
            }
            return found;
        }

        public void AddPolodrazka(String Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Polodrazky p = new Polodrazky();
                p.PolodrazkaID = Guid.NewGuid();
                p.Hodnota = Hodnota;
                entity.Polodrazky.Add(p);
                entity.SaveChanges();
            }
        }
        public void EditPolodrazka(Guid PolodrazkaID, String Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // CompareTo(...) == 0 matches the same row as == would. An unknown id makes p
                // null, and the next line throws.
                Polodrazky p = entity.Polodrazky.Where(po => po.PolodrazkaID.CompareTo(PolodrazkaID) == 0).FirstOrDefault();
                p.Hodnota = Hodnota;
                entity.SaveChanges();
            }
        }

        public Boolean IsPolodrazkaUsed(Guid PolodrazkaID)
        {
            Boolean used = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // True when at least one profile system references this Polodrazka.
                used = entity.ProfiloveSystemy.Any(p => p.Polodrazka.CompareTo(PolodrazkaID) == 0);
            }

            return used;
        }

        public void DeletePolodrazka(Guid PolodrazkaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown PolodrazkaID gives null, and that null is what gets passed to Remove.
                Polodrazky po = (from a in entity.Polodrazky where a.PolodrazkaID.CompareTo(PolodrazkaID) == 0 select a).FirstOrDefault();
                entity.Polodrazky.Remove(po);
                entity.SaveChanges();
            }
        }
        #endregion

        #region ProfiloveSystemy
        public List<ProfiloveSystemy> getProfiloveSystemyList()
        {
            List<ProfiloveSystemy> list = new List<ProfiloveSystemy>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Sorted by Nazev, unlike GetPovoleneProfiloveSystemy, which sorts by Oznaceni.
                list = entity.ProfiloveSystemy.OrderBy(p => p.Nazev).ToList();
            }
            return list;
        }

        #region POVOLENE PROF. SYSTEMY
        /// <summary>
        /// Returns the profile systems linked to one Zakaznik through ProfiloveSystemy2Zakaznici.
        /// The inner Where/Select builds the set of linked ProfilovySystem ids, and Contains keeps
        /// only the systems whose id is in that set. The whole expression is one query because
        /// entity is referenced inside the lambda. A customer with no link rows gets an empty list.
        /// </summary>
        public List<ProfiloveSystemy> GetPovoleneProfiloveSystemy(Guid ZakaznikID)
        {
            List<ProfiloveSystemy> profiloveSystemy = new List<ProfiloveSystemy>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                profiloveSystemy = entity.ProfiloveSystemy.Where(w => entity.ProfiloveSystemy2Zakaznici.Where(z =>
                    z.Zakaznik.Equals(ZakaznikID)).Select(s => s.ProfilovySystem).Contains(w.ProfilovySystemID)).OrderBy
                    (o => o.Oznaceni).ToList();
            }

            return profiloveSystemy;
        }

        /// <summary>
        /// Applies the same link filter but asks only Any, so no rows are loaded. Link rows whose
        /// ProfilovySystem has no matching ProfiloveSystemy row are not counted, because the query
        /// starts from ProfiloveSystemy.
        /// </summary>
        public Boolean ExistPovoleneProfiloveSystemy(Guid ZakaznikID)
        {
            Boolean existPovolene = false;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                existPovolene = entity.ProfiloveSystemy.Any(w => entity.ProfiloveSystemy2Zakaznici.Where(z =>
                    z.Zakaznik.Equals(ZakaznikID)).Select(s => s.ProfilovySystem).Contains(w.ProfilovySystemID));
            }

            return existPovolene;
        }

        #endregion

        public ProfiloveSystemy GetProfilovySystem(Guid ProfilovySystemID)
        {
            ProfiloveSystemy ps = new ProfiloveSystemy();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Returns null for an unknown id, and the newly constructed object above is thrown
                // away in every case. The result is no longer tracked by a context once the using
                // block ends.
                ps = entity.ProfiloveSystemy.Where(p => p.ProfilovySystemID.Equals(ProfilovySystemID)).FirstOrDefault();
            }
            return ps;
        }

        /// <summary>
        /// Checks Nazev without regard to case, using the same Guid.Empty insert-versus-edit rule
        /// as the lookup checks above.
        /// </summary>
        public static Boolean ExistsProfilovySystemNazev(String Nazev, Guid ProfilovySystemID)
        {
            Boolean found;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                if (ProfilovySystemID.CompareTo(Guid.Empty) != 0)
                {
                    found = entity.ProfiloveSystemy.Any(p => p.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0 && p.ProfilovySystemID.CompareTo(ProfilovySystemID) != 0);
                }
                else
                {
                    found = entity.ProfiloveSystemy.Any(p => p.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
                }
            }
            return found;
        }
        /// <summary>
        /// Checks Oznaceni for uniqueness using an exact integer match and the same Guid.Empty
        /// rule.
        /// </summary>
        public static Boolean ExistsProfilovySystemOznaceni(int Oznaceni, Guid ProfilovySystemID)
        {
            Boolean found;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                if (ProfilovySystemID.CompareTo(Guid.Empty) != 0)
                {
                    found = entity.ProfiloveSystemy.Any(p => p.Oznaceni == Oznaceni && p.ProfilovySystemID.CompareTo(ProfilovySystemID) != 0);
                }
                else
                {
                    found = entity.ProfiloveSystemy.Any(p => p.Oznaceni == Oznaceni);
                }
            }
            return found;
        }

        /// <summary>
        /// The five Guid parameters are stored directly as foreign-key values. This method does not
        /// check whether the referenced rows exist.
        /// </summary>
        public void AddProfilovySystem(String Nazev, int Oznaceni, Guid MaterialID, Guid VuleID, Guid OsaID, Guid NalehavkaID, Guid PolodrazkaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ProfiloveSystemy ps = new ProfiloveSystemy();
                ps.ProfilovySystemID = Guid.NewGuid();
                ps.Nazev = Nazev;
                ps.Oznaceni = Oznaceni;
                ps.Material = MaterialID;
                ps.Vule = VuleID;
                ps.Osa = OsaID;
                ps.Nalehavka = NalehavkaID;
                ps.Polodrazka = PolodrazkaID;

                entity.ProfiloveSystemy.Add(ps);
                entity.SaveChanges();
            }
        }
        public void EditProfilovySystem(Guid ProfilovySystemID, String Nazev, int Oznaceni, Guid MaterialID, Guid VuleID, Guid OsaID, Guid NalehavkaID, Guid PolodrazkaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Every column is overwritten with the values passed in, so a caller changing one
                // field must pass the current values for all the others. An unknown id makes
                // system null, and the first assignment throws.
                ProfiloveSystemy system = entity.ProfiloveSystemy.Where(ps => ps.ProfilovySystemID.CompareTo(ProfilovySystemID) == 0).FirstOrDefault();
                system.Nazev = Nazev;
                system.Oznaceni = Oznaceni;
                system.Material = MaterialID;
                system.Vule = VuleID;
                system.Osa = OsaID;
                system.Nalehavka = NalehavkaID;
                system.Polodrazka = PolodrazkaID;

                entity.SaveChanges();
            }
        }

        public Boolean IsProfilovySystemUsed(Guid ProfilovySystemID)
        {
            Boolean used = true;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Usage is checked against Zakazky, not ProfiloveSystemy: a profile system counts
                // as used once any Zakazky row stores its id in ProfilovySystem.
                used = entity.Zakazky.Any(a => a.ProfilovySystem.Equals(ProfilovySystemID));
            }

            return used;
        }

        public void DeleteProfilovySystem(Guid ProfilovySystemID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown id gives null, and that null is what gets passed to Remove.
                ProfiloveSystemy ps = (from a in entity.ProfiloveSystemy where a.ProfilovySystemID.CompareTo(ProfilovySystemID) == 0 select a).FirstOrDefault();
                entity.ProfiloveSystemy.Remove(ps);
                entity.SaveChanges();
            }
        }
        #endregion

        #region Bezpecnosti
        public List<Bezpecnosti> GetBezpecnostiList()
        {
            List<Bezpecnosti> list = new List<Bezpecnosti>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Hodnota is a string, so the list comes back in text order.
                list = entity.Bezpecnosti.OrderBy(p => p.Hodnota).ToList();
            }
            return list;
        }

        /// <summary>
        /// Same case-insensitive, Guid.Empty-aware rule as ExistsPolodrazkaHodnota, applied to
        /// Bezpecnosti.
        /// </summary>
        public static Boolean ExistsBezpecnostHodnota(String Hodnota, Guid BezpecnostID)
        {
            Boolean found;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                if (BezpecnostID.CompareTo(Guid.Empty) != 0)
                {
                    found = entity.Bezpecnosti.Any(b => b.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0 && b.BezpecnostID.CompareTo(BezpecnostID) != 0);
                }
                else
                {
                    found = entity.Bezpecnosti.Any(b => b.Hodnota.ToLower().CompareTo(Hodnota.ToLower()) == 0);
                }
            }
            return found;
        }

        public void AddBezpecnost(String Hodnota)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Bezpecnosti b = new Bezpecnosti();
                // The key is generated here. Hodnota is stored exactly as passed, even though the
                // uniqueness check above compares values in lower case.
                b.BezpecnostID = Guid.NewGuid();
                b.Hodnota = Hodnota;
                entity.Bezpecnosti.Add(b);
                entity.SaveChanges();
            }
        }
        #endregion
    }
}
