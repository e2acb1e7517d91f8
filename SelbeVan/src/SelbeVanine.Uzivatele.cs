/*
 * Each method here opens its own SeldaNorEntities context in a using block, runs its query or
 * changes and disposes the context before returning, so nothing is shared between calls. The
 * methods cover users and their logins, user-to-customer links, materials, Vule values and the map
 * between dimensions and properties for a group subgroup. The two Update methods replace data
 * rather than merge it: they delete all rows for the key, commit, then insert the new rows and
 * commit again. ExistsMaterialNazev and ExistsVuleHodnota take the record's own ID so that an edit
 * does not clash with itself, with Guid.Empty meaning a new record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Builds the editable map for one subgroup. RozmerNazev and HodnotaVlastnosti are left as
        /// an empty string and Guid.Empty for the caller to fill in.
        /// </summary>
        public List<MapaRozmerVlastnost> GetMapaRozmeryVlastnostiEx(Guid PodskupinaSkupinyID)
        {
            List<MapaRozmerVlastnost> res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                // The inner join with Vlastnosti drops any map row whose property ID has no
                // matching property. For example, three map rows where one points to a missing
                // property give two results, sorted by Rozmer.
                res = entities.MapaRozmeryVlastnosti.Where<MapaRozmeryVlastnosti>(mrv => mrv.PodskupinaSkupiny.Equals(PodskupinaSkupinyID)).Join(entities.Vlastnosti,
                    m => m.Vlastnost,
                    v => v.VlastnostID,
                    (m, v) => new
                    {
                        Rozmer = m.Rozmer,
                        VlastnostID = v.VlastnostID
                    }).Select(s => new MapaRozmerVlastnost()
                    {
                        Rozmer = s.Rozmer,
                        RozmerNazev = string.Empty,
                        Vlastnost = s.VlastnostID,
                        HodnotaVlastnosti = Guid.Empty
                    }).OrderBy(mx => mx.Rozmer).ToList();
            }

            return res;
        }

        /// <summary>
        /// Returns the first alias whose TvarID equals ID, or null when there is none.
        /// </summary>
        public TvaryAliasy GetTvarAlias(Guid ID)
        {
            TvaryAliasy item;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                item = entities.TvaryAliasy.Where(t => t.TvarID.Equals(ID) == true).FirstOrDefault();
            }

            return item;
        }

        /// <summary>
        /// Replaces the whole map of the subgroup with the entries in mapa. An empty list leaves
        /// the subgroup with no rows.
        /// </summary>
        public void UpdateMapaRozmeryVlastnosti(Guid PodskupinaSkupinyID, List<MapaRozmerVlastnost> mapa)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                List<MapaRozmeryVlastnosti> currData = entities.MapaRozmeryVlastnosti.Where<MapaRozmeryVlastnosti>(m => m.PodskupinaSkupiny.CompareTo(PodskupinaSkupinyID) == 0).ToList<MapaRozmeryVlastnosti>();
                // The removal is committed by its own SaveChanges before any insert. If the later
                // save fails, the subgroup keeps no rows.
                entities.MapaRozmeryVlastnosti.RemoveRange(currData);
                entities.SaveChanges();

                foreach (MapaRozmerVlastnost item in mapa)
                {
                    MapaRozmeryVlastnosti mrv = new MapaRozmeryVlastnosti();
                    // Each inserted row gets a fresh ID, because the input items carry none.
                    mrv.MapaRozmeryVlastnostiID = Guid.NewGuid(); ;
                    mrv.PodskupinaSkupiny = PodskupinaSkupinyID;
                    mrv.Rozmer = item.Rozmer;

                    // An entry is kept only when its Vlastnost is an existing property of type
                    // VTypS.Rozmer, checked with one query per entry. For example, four entries
                    // where one refers to a property of another type insert three rows.
                    Vlastnosti vlastnost = entities.Vlastnosti.Where(v => v.Typ == (int)VTypS.Rozmer && v.VlastnostID.CompareTo(item.Vlastnost) == 0).FirstOrDefault();
                    if (vlastnost != null)
                    {
                        mrv.Vlastnost = vlastnost.VlastnostID;
                        entities.MapaRozmeryVlastnosti.Add(mrv);
                    }
                }

                entities.SaveChanges();

            }
        }

        /// <summary>
        /// Returns all users sorted by surname.
        /// </summary>
        public List<Uzivatele> GetUzivateleList()
        {
            List<Uzivatele> res = new List<Uzivatele>();
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele.OrderBy(z => z.Prijmeni).ToList();
            }
            return res;
        }

        /// <summary>
        /// Builds a fixed list of permission options without touching the database. With
        /// ZakaznikOnly false it gives four entries, Administrator and Technik first. With true it
        /// gives only Uživatel 1 and Uživatel 2.
        /// </summary>
        public List<UzivOpravneni> GetUzivateleOpravneniList(bool ZakaznikOnly = false)
        {
            List<UzivOpravneni> res = new List<UzivOpravneni>();

            if(ZakaznikOnly == false)
            {
                res.Add(new UzivOpravneni(UOpravneni.Administrator, "Administrátor"));
                res.Add(new UzivOpravneni(UOpravneni.Technik, "Technik"));
            }

            res.Add(new UzivOpravneni(UOpravneni.Uzivatel1, "Uživatel 1"));
            res.Add(new UzivOpravneni(UOpravneni.Uzivatel2, "Uživatel 2"));

            return res;
        }

        /// <summary>
        /// Static, so it can be called without an instance. It matches logins case-insensitively by
        /// lowering both sides, so "Novak" and "NOVAK" count as the same login.
        /// </summary>
        public static bool ExistsUzivatel(string aPrihlasovaciJmeno)
        {
            bool res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele.Any<Uzivatele>(u => u.PrihlasovaciJmeno.ToLower().CompareTo(aPrihlasovaciJmeno.ToLower()) == 0);
            }
            return res;
        }

        /// <summary>
        /// Stores the values as given, under a new GUID. This method does not check that the login
        /// is unique; ExistsUzivatel is the separate check.
        /// </summary>
        public void AddUzivatel(string Jmeno, string Prijmeni, string PrihlasovaciJmeno, string Heslo, int Opravneni, bool Aktivni = true)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                Uzivatele uzivatel = new Uzivatele();

                uzivatel.UzivatelID = Guid.NewGuid();
                uzivatel.Jmeno = Jmeno;
                uzivatel.Prijmeni = Prijmeni;
                uzivatel.PrihlasovaciJmeno = PrihlasovaciJmeno;
                uzivatel.Heslo = Heslo;
                uzivatel.Opravneni = Opravneni;
                uzivatel.Aktivni = Aktivni;

                entities.Uzivatele.Add(uzivatel);
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes a user together with the user's customer links.
        /// </summary>
        public void DeleteUzivatele(Guid anUzivatelID)
        {
            using(SeldaNorEntities entities = new SeldaNorEntities())
            {
                // The links that refer to the user by ID are removed and saved before the user
                // row. The first save runs only when there was at least one link.
                List<Uzivatele2Zakaznici> u2zList = entities.Uzivatele2Zakaznici.Where(u2 => u2.Uzivatel.CompareTo(anUzivatelID) == 0).ToList();
                entities.Uzivatele2Zakaznici.RemoveRange(u2zList);
                if (u2zList.Count > 0)
                {
                    entities.SaveChanges();
                }

                Uzivatele uzivatel = entities.Uzivatele.Where(u => u.UzivatelID.CompareTo(anUzivatelID) == 0).FirstOrDefault();
                entities.Uzivatele.Remove(uzivatel);
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Overwrites every field, Heslo included, so a caller that wants to keep the password must
        /// pass the current value back in.
        /// </summary>
        public void EditUzivatel(Guid UzivatelID, string Jmeno, string Prijmeni, string PrihlasovaciJmeno, string Heslo, int Opravneni, bool Aktivni = true)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                Uzivatele uzivatel = entities.Uzivatele.Where(u => u.UzivatelID.CompareTo(UzivatelID) == 0).FirstOrDefault(); ;
                uzivatel.Jmeno = Jmeno;
                uzivatel.Prijmeni = Prijmeni;
                uzivatel.PrihlasovaciJmeno = PrihlasovaciJmeno;
                uzivatel.Heslo = Heslo;
                uzivatel.Opravneni = Opravneni;
                uzivatel.Aktivni = Aktivni;

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Requires an exact match of both login and password and ignores the Aktivni flag.
        /// ExistsAktivniJmenoHeslo adds that flag.
        /// </summary>
        public bool ExistsJmenoHeslo(string Jmeno, string Heslo)
        {
            bool res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele.Any<Uzivatele>(u => u.PrihlasovaciJmeno.CompareTo(Jmeno) == 0 && u.Heslo.CompareTo(Heslo) == 0);
            }
            return res;
        }

        /// <summary>
        /// Same as ExistsJmenoHeslo, but only active users match.
        /// </summary>
        public bool ExistsAktivniJmenoHeslo(string Jmeno, string Heslo)
        {
            bool res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele.Any<Uzivatele>(u => u.PrihlasovaciJmeno.CompareTo(Jmeno) == 0 && u.Heslo.CompareTo(Heslo) == 0 && u.Aktivni == true);
            }
            return res;
        }

        /// <summary>
        /// Looks up an active user by login and password. It returns null when nothing matches.
        /// </summary>
        public Uzivatele GetUzivatel(string Jmeno, string Heslo)
        {
            Uzivatele res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele.Where(u => u.PrihlasovaciJmeno.CompareTo(Jmeno) == 0 && u.Heslo.CompareTo(Heslo) == 0 && u.Aktivni == true).FirstOrDefault();
                if(res != null)
                {
                    // The password is blanked only on the returned object. No SaveChanges follows,
                    // so the stored value stays unchanged.
                    res.Heslo = String.Empty;
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the raw link rows of one user in database order.
        /// </summary>
        public List<Uzivatele2Zakaznici> GetUzivatele2Zakaznici(Guid UzivatelID)
        {
            List<Uzivatele2Zakaznici> res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele2Zakaznici.Where(u => u.Uzivatel.CompareTo(UzivatelID) == 0).ToList();
            }
            return res;
        }

        /// <summary>
        /// Replaces the customer links of a user with one new row per GUID in clist. An empty list
        /// removes all links, and a GUID repeated in clist gives repeated link rows.
        /// </summary>
        public void UpdateUzivatele2Zakaznici(Guid UzivatelID, List<Guid> clist)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                List<Uzivatele2Zakaznici> uzivatelZakaznik = entities.Uzivatele2Zakaznici.Where(u => u.Uzivatel.CompareTo(UzivatelID) == 0).ToList();
                entities.Uzivatele2Zakaznici.RemoveRange(uzivatelZakaznik);
                // The deletion is committed before the new links are added, in a separate
                // SaveChanges.
                entities.SaveChanges();

                foreach (Guid item in clist)
                {
                    Uzivatele2Zakaznici uzivatelZakaznikNew = new Uzivatele2Zakaznici();

                    uzivatelZakaznikNew.Uzivatele2ZakazniciID = Guid.NewGuid();
                    uzivatelZakaznikNew.Uzivatel = UzivatelID;
                    uzivatelZakaznikNew.Zakaznik = item;

                    entities.Uzivatele2Zakaznici.Add(uzivatelZakaznikNew);
                }

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Runs two queries. The first loads the user's customer IDs into memory. The second turns
        /// that list into an ID filter and sorts by Nazev. A user with no links gets an empty list.
        /// </summary>
        public List<Zakaznici> GetZakazniciList(Guid UzivatelID)
        {
            List<Zakaznici> res = new List<Zakaznici>();
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                List<Guid> usersData = entities.Uzivatele2Zakaznici.Where(u => u.Uzivatel.CompareTo(UzivatelID) == 0).Select(uid => uid.Zakaznik).ToList();
                res = entities.Zakaznici.Where(z => usersData.Contains(z.ZakaznikID)).OrderBy(z1 => z1.Nazev).ToList();
            }
            return res;
            
        }

        /// <summary>
        /// Same as GetZakazniciList, but a customer is also required to appear in
        /// DefaultPoziceZakazek2Zakaznici.
        /// </summary>
        public List<Zakaznici> GetZakazniciDefaultNotEmptyList(Guid UzivatelID)
        {
            List<Zakaznici> res = new List<Zakaznici>();
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                List<Guid> usersData = entities.Uzivatele2Zakaznici.Where(u => u.Uzivatel.CompareTo(UzivatelID) == 0).Select(uid => uid.Zakaznik).ToList();
                // The DefaultPoziceZakazek2Zakaznici check is written against the same context, so
                // it is part of the one customer query rather than a separate load.
                res = entities.Zakaznici.Where(z => usersData.Contains(z.ZakaznikID) && entities.DefaultPoziceZakazek2Zakaznici.Select(s => s.Zakaznik).Contains(z.ZakaznikID)).OrderBy(z1 => z1.Nazev).ToList();
            }
            return res;

        }


        /// <summary>
        /// The initial new Zakaznici is replaced by the query result, so the method returns null
        /// when no customer has that ID.
        /// </summary>
        public Zakaznici GetZakaznik(Guid ZakaznikID)
        {
            Zakaznici res = new Zakaznici();
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Zakaznici.Where(z => z.ZakaznikID.Equals(ZakaznikID)).FirstOrDefault();
            }

            return res;
        }

        /// <summary>
        /// True when fewer than two active administrators exist, that is zero or one. For example,
        /// one active and one inactive administrator give true.
        /// </summary>
        public bool IsPosledniAdmin()
        {
            bool res = true;
            using(SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele.Where(u => u.Opravneni == (int)UOpravneni.Administrator && u.Aktivni == true).Count() < 2;
            }

            return res;
        }

        /// <summary>
        /// True when the user has at least one customer link.
        /// </summary>
        public bool IsUserAssigned(Guid UserID)
        {
            bool res = true;

            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele2Zakaznici.Any(u => u.Uzivatel.CompareTo(UserID) == 0);
            }

            return res;
        }

        /// <summary>
        /// Reads the customer through the Zakaznici navigation of the first link. With several
        /// links and no ordering, which customer comes back is not fixed.
        /// </summary>
        public Zakaznici GetAssignedZakaznik(Guid UserID)
        {
            Zakaznici res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Uzivatele2Zakaznici.Where(u => u.Uzivatel.CompareTo(UserID) == 0).FirstOrDefault().Zakaznici;
            }

            return res;
        }

        /// <summary>
        /// The stored integer Opravneni is cast straight to UOpravneni.
        /// </summary>
        public UOpravneni GetUzivatelOpravneni(Guid UserID)
        {
            UOpravneni res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = (UOpravneni)entities.Uzivatele.Where(u => u.UzivatelID.CompareTo(UserID) == 0).FirstOrDefault().Opravneni;
            }

            return res;
        }

        /// <summary>
        /// Returns all materials sorted by name.
        /// </summary>
        public List<Materialy> getMaterialyList()
        {
            List<Materialy> res = new List<Materialy>();
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Materialy.OrderBy(m => m.Material).ToList();
            }
            return res;
        }

        /// <summary>
        /// Static, case-insensitive name check. A non-empty MaterialID leaves that material out.
        /// For example, renaming material A from "Ocel" to "ocel" gives false, because the only
        /// match is A itself.
        /// </summary>
        public static bool ExistsMaterialNazev(string Nazev, Guid MaterialID)
        {
            bool res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                if (MaterialID.CompareTo(Guid.Empty) != 0)
                {
                    res = entities.Materialy.Any<Materialy>(m => m.Material.ToLower().CompareTo(Nazev.ToLower()) == 0 && m.MaterialID.CompareTo(MaterialID) != 0);
                }
                else
                {
                    res = entities.Materialy.Any<Materialy>(m => m.Material.ToLower().CompareTo(Nazev.ToLower()) == 0);
                }
            }
            return res;
        }

        /// <summary>
        /// Adds a material under a new GUID. The name is not checked here; ExistsMaterialNazev does
        /// that.
        /// </summary>
        public void AddMaterial(string Nazev)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                Materialy material = new Materialy();

                material.MaterialID = Guid.NewGuid();
                material.Material = Nazev;

                entities.Materialy.Add(material);
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Renames the material with the given ID and saves.
        /// </summary>
        public void EditMaterial(Guid MaterialID, string Nazev)
        {
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                Materialy material = entities.Materialy.Where(mt => mt.MaterialID.CompareTo(MaterialID) == 0).FirstOrDefault();
                material.Material = Nazev;

                entities.SaveChanges();
            }
        }

        /// <summary>
        /// A material counts as used when any ProfiloveSystemy row refers to it.
        /// </summary>
        public bool IsMaterialUsed(Guid MaterialID)
        {
            bool res = true;

            using(SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.ProfiloveSystemy.Any(p => p.Material.CompareTo(MaterialID) == 0);
            }

            return res;
        }

        /// <summary>
        /// Removes the material without checking usage; IsMaterialUsed is the separate check.
        /// </summary>
        public void DeleteMaterial(Guid MaterialID)
        {
            using(SeldaNorEntities entities = new SeldaNorEntities())
            {
                Materialy material = entities.Materialy.Where(mt => mt.MaterialID.CompareTo(MaterialID) == 0).FirstOrDefault();
                entities.Materialy.Remove(material);
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Returns all Vule rows in ascending order of Hodnota.
        /// </summary>
        public List<Vule> GetVuleList()
        {
            List<Vule> res = new List<Vule>();
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                res = entities.Vule.OrderBy(v => v.Hodnota).ToList();
            }
            return res;
        }

        /// <summary>
        /// Same pattern as ExistsMaterialNazev, but with an exact integer match on Hodnota. A
        /// non-empty VuleID leaves that row out.
        /// </summary>
        public static bool ExistsVuleHodnota(int Hodnota, Guid VuleID)
        {
            bool res;
            using (SeldaNorEntities entities = new SeldaNorEntities())
            {
                if (VuleID.CompareTo(Guid.Empty) != 0)
                {
                    res = entities.Vule.Any<Vule>(v => v.Hodnota == Hodnota && v.VuleID.CompareTo(VuleID) != 0);
                }
                else
                {
                    res = entities.Vule.Any<Vule>(v => v.Hodnota == Hodnota);
                }
            }
            return res;
        }
    }
}
