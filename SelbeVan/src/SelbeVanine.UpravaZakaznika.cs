/*
 * Updates a customer record and rebuilds the data attached to it, and reads the lists that
 * customer editing uses. EditZakaznik works in one context but in four SaveChanges steps: it first
 * deletes certain users of the customer, then syncs addresses and users and replaces the price,
 * discount, profile-system, finished-assembly, colour and mandrel lists, then inserts or updates
 * the customer's default order position, and last replaces the default values. Because each step
 * is saved on its own, a failure in a later step leaves the earlier steps stored. The getters each
 * open a short-lived context and return lists or single entities, sorted by name where sorting is
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// The passed lists are taken as the complete new state: every rabaty, povProfiloveSystemy,
        /// povHotoveSestavy, povBarvy, povDorny and vHodnoty row already stored for the customer is
        /// deleted and replaced by the ones given, so an empty list clears that set. A null list
        /// throws.
        /// </summary>
        public void EditZakaznik (Zakaznik zak, List<NettoCeny> nclist, List<ProfiloveSystemy> povProfiloveSystemy, List<HotovaSestava> povHotoveSestavy, List<Barvy> povBarvy, List<Dorny> povDorny, DefaultPoziceZakazek2Zakaznici defaultPoziceZakazek, List<RabatovaSkupinaZakaznik> rabaty, List<VychoziHodnoty> vHodnoty)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown ZakaznikID leaves Z null and the next line throws before anything is
                // saved.
                var Z = entity.Zakaznici.Where(zk => zk.ZakaznikID.Equals(zak.ZakaznikID)).FirstOrDefault();
                Z.Nazev = zak.Nazev;
                Z.CisloOdberatele = zak.CisloOdberatele;
                Z.ICO = zak.ICO;
                Z.DIC = zak.DIC;
                var U = entity.Uzivatele;
                // TU holds the users linked to this customer whose Opravneni is above Technik and
                // who appear as the user of no order in Objednavky. Users at or below Technik, and
                // users with orders, are not selected.
                var TU = U.Where(u => entity.Uzivatele2Zakaznici.Where(uz => uz.Zakaznik.Equals(Z.ZakaznikID)).Select(s => s.Uzivatel).Contains(u.UzivatelID) && u.Opravneni > (int)UOpravneni.Technik && entity.Objednavky.Select(so => so.Uzivatele.UzivatelID).Contains(u.UzivatelID) == false).ToList();
                var uslist = Z.Uzivatele2Zakaznici.ToList();
                // Each pass drops the links of one TU user, so uslist ends with only the links of
                // users that are kept.
                TU.ForEach(tu =>
                 {
                     uslist = uslist.Where(tukl => tukl.Uzivatel != tu.UzivatelID).ToList();
                 });
                // removelist is therefore exactly the links belonging to TU users, removed
                // together with the users themselves.
                var removelist = Z.Uzivatele2Zakaznici.Where(tukl => uslist.Contains(tukl) == false).ToList();
                entity.Uzivatele2Zakaznici.RemoveRange(removelist);
                entity.Uzivatele.RemoveRange(TU);
                // This first save deletes the TU users and their links. A user deleted here who is
                // still in zak.Uzivatele is not found by the lookup below and is inserted again
                // with the same UzivatelID. An exception later in the method does not undo this
                // deletion.
                entity.SaveChanges();
                List<Adresy> alist = new List<Adresy>(zak.Adresy.Count);
                List<Guid> aidlist = zak.Adresy.Select(s => s.AdresaID).ToList();
                // Stored addresses of this customer whose IDs are missing from zak.Adresy are
                // deleted. If zak.Adresy is empty, aidlist is empty and all of the customer's
                // addresses go.
                List<Adresy> removeAlist = entity.Adresy.Where(a => aidlist.Contains(a.AdresaID) == false && a.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.Adresy.RemoveRange(removeAlist);

                zak.Adresy.ForEach(new Action<Adresa>((Adresa a) =>
                {
                    // Z.Adresy is read through the navigation property while the context is open.
                    // A match by AdresaID is updated in place, and any other address is collected
                    // as a new row.
                    Adresy newAdresa = Z.Adresy.Where(na => na.AdresaID.Equals(a.AdresaID)).FirstOrDefault();
                    if (newAdresa != null)
                    {
                        // The update path copies every field except Platne; only newly inserted
                        // addresses take Valid into Platne.
                        newAdresa.TypAdresy = (byte)a.TypAdresy;
                        newAdresa.Nazev = a.Nazev;
                        newAdresa.Ulice = a.Ulice;
                        newAdresa.Misto = a.Misto;
                        newAdresa.PSC = a.PSC;
                        newAdresa.Cislo = a.Cislo;
                        newAdresa.Telefon = a.Telefon;
                        newAdresa.EMAIL = a.EMAIL;
                        newAdresa.Mesto = a.Mesto;
                        newAdresa.Kontaktni_osoba = a.Kontaktni_osoba;
                        newAdresa.Zeme = a.Zeme;
                        newAdresa.CisloPovoleni = a.CisloPovoleni;
                        newAdresa.PlatnostPovoleni = a.PlatnostPovoleni;
                        newAdresa.Poznamka = a.Poznamka;
                        newAdresa.Mobil = a.Mobil;
                        newAdresa.KontaktniOsobaMobil = a.KontaktniOsobaMobil;
                        newAdresa.TypKontaktu = a.TypKontaktu;
                        newAdresa.KocovkaAccess = a.KocovkaAccess;
                        newAdresa.PotlacovacAccess = a.PotlacovacAccess;
                        newAdresa.ImportNaKoceVychozi = a.ImportNaKoceVychozi;
                        newAdresa.VychoziFakturacni = a.VychoziFakturacni;
                    }
                    else
                    {
                        alist.Add(new Adresy
                        {
                            AdresaID = a.AdresaID,
                            TypAdresy = (byte)a.TypAdresy,
                            Nazev = a.Nazev,
                            Ulice = a.Ulice,
                            Platne = a.Valid,
                            Misto = a.Misto,
                            PSC = a.PSC,
                            Cislo = a.Cislo,
                            Telefon = a.Telefon,
                            EMAIL = a.EMAIL,
                            Mesto = a.Mesto,
                            Kontaktni_osoba = a.Kontaktni_osoba,
                            Zeme = a.Zeme,
                            CisloPovoleni = a.CisloPovoleni,
                            PlatnostPovoleni = a.PlatnostPovoleni,
                            Poznamka = a.Poznamka,
                            Zakaznik = Z.ZakaznikID,
                            Mobil = a.Mobil,
                            KontaktniOsobaMobil = a.KontaktniOsobaMobil,
                            TypKontaktu = a.TypKontaktu,
                            KocovkaAccess = a.KocovkaAccess,
                            PotlacovacAccess = a.PotlacovacAccess,
                            ImportNaKoceVychozi = a.ImportNaKoceVychozi,
                            VychoziFakturacni = a.VychoziFakturacni
                        });
                    }
                }));

                List<Uzivatele> ulist = new List<Uzivatele>(zak.Uzivatele.Count);
                List<Uzivatele2Zakaznici> u2zlist = new List<Uzivatele2Zakaznici>(zak.Uzivatele.Count);
                zak.Uzivatele.ForEach(new Action<Uzivatel>((Uzivatel u) =>
                {
                    // Only users above Technik are written. Entries at or below that level in
                    // zak.Uzivatele are ignored, matching the filter used for deletion above.
                    if (u.Opravneni > (int)UOpravneni.Technik)
                    {
                        // The user is looked up through the customer's links, so a user that
                        // exists but is linked only to another customer is treated as new, and a
                        // second row with the same UzivatelID is added.
                        Uzivatele newUzivatel = Z.Uzivatele2Zakaznici.Where(uz => uz.Uzivatel == u.UzivatelID).Select(s => s.Uzivatele).FirstOrDefault();
                        if (newUzivatel != null)
                        {
                            newUzivatel.Jmeno = u.Jmeno;
                            newUzivatel.Prijmeni = u.Prijmeni;
                            newUzivatel.Aktivni = u.Aktivni;
                            newUzivatel.PrihlasovaciJmeno = u.PrihlasovaciJmeno;
                            newUzivatel.Heslo = u.Heslo;
                            newUzivatel.Email = u.Email;
                            newUzivatel.Telefon = u.Telefon;
                            // Guid.Parse throws for an Adresa string that is not a GUID. By this
                            // point the deletions from the first save are already stored.
                            newUzivatel.Adresa = Guid.Parse(u.Adresa);
                            newUzivatel.Administrator = u.Administrator;
                            newUzivatel.Opravneni = u.Opravneni;
                            newUzivatel.VazbaNaAD = u.VazbaNaAD;
                            newUzivatel.AnyDeskId = u.AnyDeskId;
                            newUzivatel.Pobocka = u.Pobocka;
                            newUzivatel.Upo = u.Upo;
                            newUzivatel.Prostredi = u.Prostredi;
                        }
                        else
                        {
                            ulist.Add(new Uzivatele
                            {
                                UzivatelID = u.UzivatelID,
                                Jmeno = u.Jmeno,
                                Prijmeni = u.Prijmeni,
                                Aktivni = u.Aktivni,
                                PrihlasovaciJmeno = u.PrihlasovaciJmeno,
                                Heslo = u.Heslo,
                                Email = u.Email,
                                Telefon = u.Telefon,
                                Adresa = Guid.Parse(u.Adresa),
                                Administrator = u.Administrator,
                                Opravneni = u.Opravneni,
                                VazbaNaAD = u.VazbaNaAD,
                                AnyDeskId = u.AnyDeskId,
                                Pobocka = u.Pobocka,
                                Upo = u.Upo,
                                Prostredi = u.Prostredi
                            });
                            // Each new user gets a new link row with a fresh key, tying it to
                            // zak.ZakaznikID.
                            u2zlist.Add(
                                new Uzivatele2Zakaznici
                                {
                                    Uzivatele2ZakazniciID = Guid.NewGuid(),
                                    Uzivatel = u.UzivatelID,
                                    Zakaznik = zak.ZakaznikID
                                }
                                );
                        }
                    }
                }));
                entity.Adresy.AddRange(alist);
                entity.Uzivatele.AddRange(ulist);
                entity.Uzivatele2Zakaznici.AddRange(u2zlist);
                // Net prices are replaced wholesale. nclist entities are added as passed, so their
                // keys and customer reference must already be set by the caller.
                var removeNClist = entity.NettoCeny.Where(w => w.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.NettoCeny.RemoveRange(removeNClist);
                entity.NettoCeny.AddRange(nclist);
                var removeRS2ZList = entity.RabatoveSkupiny2Zakaznici.Where(w => w.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.RabatoveSkupiny2Zakaznici.RemoveRange(removeRS2ZList);
                // Each new discount row takes its customer from r.Zakaznik, not from
                // zak.ZakaznikID, so the rows are attached to whatever customer the caller put in
                // each item.
                rabaty.ForEach(new Action<RabatovaSkupinaZakaznik>((RabatovaSkupinaZakaznik r) =>
                {
                    entity.RabatoveSkupiny2Zakaznici.Add(new RabatoveSkupiny2Zakaznici
                    {
                        Rabat = r.Rabat,
                        RabatovaSkupina = r.RabatovaSkupinaID,
                        Zakaznik = r.Zakaznik,
                        RabatovaSkupina2ZakaznikID = Guid.NewGuid()
                    });
                }));
                // Profile systems, finished assemblies, colours and mandrels all follow the same
                // pattern: delete the customer's existing links, then add one link per passed item
                // with a new GUID key and zak.ZakaznikID.
                var removePS2ZList = entity.ProfiloveSystemy2Zakaznici.Where(w => w.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.ProfiloveSystemy2Zakaznici.RemoveRange(removePS2ZList);
                var ps2zList = new List<ProfiloveSystemy2Zakaznici>();
                povProfiloveSystemy.ForEach(new Action<ProfiloveSystemy>((ProfiloveSystemy p) =>
                {
                    ps2zList.Add(
                        new ProfiloveSystemy2Zakaznici
                        {
                            ProfilovaSystemy2ZakazniciID = Guid.NewGuid(),
                            ProfilovySystem = p.ProfilovySystemID,
                            Zakaznik = zak.ZakaznikID
                        }
                        );
                }));
                entity.ProfiloveSystemy2Zakaznici.AddRange(ps2zList);
                var removeHS2ZList = entity.HotoveSestavy2Zakaznici.Where(w => w.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.HotoveSestavy2Zakaznici.RemoveRange(removeHS2ZList);
                var hs2zList = new List<HotoveSestavy2Zakaznici>();
                povHotoveSestavy.ForEach(new Action<HotovaSestava>((HotovaSestava h) =>
                {
                    hs2zList.Add(
                        new HotoveSestavy2Zakaznici
                        {
                            HotoveSestavy2ZakazniciID = Guid.NewGuid(),
                            HotovaSestava = h.HSestavaID,
                            Zakaznik = zak.ZakaznikID
                        }
                        );
                }));
                entity.HotoveSestavy2Zakaznici.AddRange(hs2zList);
                var removeB2ZList = entity.Barvy2Zakaznici.Where(w => w.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.Barvy2Zakaznici.RemoveRange(removeB2ZList);
                var b2zList = new List<Barvy2Zakaznici>();
                povBarvy.ForEach(new Action<Barvy>((Barvy b) =>
                {
                    b2zList.Add(
                        new Barvy2Zakaznici
                        {
                            Barvy2ZakazniciID = Guid.NewGuid(),
                            Barva = b.BarvaID,
                            Zakaznik = zak.ZakaznikID
                        }
                        );
                }));
                entity.Barvy2Zakaznici.AddRange(b2zList);
                var removeD2ZList = entity.Dorny2Zakaznici.Where(w => w.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.Dorny2Zakaznici.RemoveRange(removeD2ZList);
                var d2zList = new List<Dorny2Zakaznici>();
                povDorny.ForEach(new Action<Dorny>((Dorny d) =>
                {
                    d2zList.Add(
                        new Dorny2Zakaznici
                        {
                            Dorny2Zakaznici1 = Guid.NewGuid(),
                            Dorn = d.DornID,
                            Zakaznik = zak.ZakaznikID
                        }
                        );
                }));
                entity.Dorny2Zakaznici.AddRange(d2zList);

                // One save commits the address and user changes together with all the replaced
                // link lists.
                entity.SaveChanges();

                bool isInsert = false;
                // This is an upsert: an existing default position for the customer is overwritten
                // field by field, and otherwise a new one is created and added only after its
                // fields are filled.
                var dpz = entity.DefaultPoziceZakazek2Zakaznici.Where(f => f.Zakaznik.Equals(zak.ZakaznikID)).FirstOrDefault();
                if (dpz == null)
                {
                    dpz = new DefaultPoziceZakazek2Zakaznici();
                    dpz.DefaultPoziceZakazek2ZakazniciID = Guid.NewGuid();
                    isInsert = true;
                }
                dpz.Barva = defaultPoziceZakazek.Barva;
                // A mandrel or assembly that was not chosen (Guid.Empty) falls to the first one
                // stored, as both columns need one. An unchosen handle stays Guid.Empty, which a new
                // position reads as the assembly's default handle.
                dpz.Dorn = defaultPoziceZakazek.Dorn.Equals(Guid.Empty) ? entity.Dorny.FirstOrDefault().DornID : defaultPoziceZakazek.Dorn;
                dpz.Klika = defaultPoziceZakazek.Klika;
                dpz.KlikaID = defaultPoziceZakazek.KlikaID;
                // If Dorny or HotoveSestavy has no rows, FirstOrDefault returns null and this
                // fallback throws NullReferenceException.
                dpz.HotovaSestava = defaultPoziceZakazek.HotovaSestava.Equals(Guid.Empty) ? entity.HotoveSestavy.FirstOrDefault().HotovaSestavaID : defaultPoziceZakazek.HotovaSestava;
                dpz.Krytky = defaultPoziceZakazek.Krytky;
                dpz.Mnozstvi = defaultPoziceZakazek.Mnozstvi;
                dpz.Otvirani = defaultPoziceZakazek.Otvirani;
                dpz.SmerOtvirani = defaultPoziceZakazek.SmerOtvirani;
                dpz.Zakaznik = zak.ZakaznikID;
                dpz.Zamykatelny = defaultPoziceZakazek.Zamykatelny;
                dpz.ProfilovySystem = defaultPoziceZakazek.ProfilovySystem;
                dpz.ObjednaciMisto = defaultPoziceZakazek.ObjednaciMisto;
                dpz.DodaciMisto = defaultPoziceZakazek.DodaciMisto;
                dpz.Doprava = defaultPoziceZakazek.Doprava;
                dpz.VolitelnyText = defaultPoziceZakazek.VolitelnyText;
                dpz.TypSestavy = defaultPoziceZakazek.TypSestavy;
                if (isInsert)
                {
                    entity.DefaultPoziceZakazek2Zakaznici.Add(dpz);
                }

                entity.SaveChanges();

                // The old default values are deleted and saved in a separate call before the new
                // ones are added, so the delete reaches the database before the inserts. vHodnoty
                // entities are added as passed.
                var removeVHList = entity.VychoziHodnoty.Where(w => w.Zakaznik.Equals(zak.ZakaznikID)).ToList();
                entity.VychoziHodnoty.RemoveRange(removeVHList);
                entity.SaveChanges();
                entity.VychoziHodnoty.AddRange(vHodnoty);

                entity.SaveChanges();

            }
        }
        public List<Tvary> GetTvaryList()
        {
            List<Tvary> tvaryList = new List<Tvary>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Shapes are returned sorted by Nazev.
                tvaryList = entity.Tvary.OrderBy(t => t.Nazev).ToList();
            }
            return tvaryList;
        }
        public List<Zakaznici> GetZakazniciList()
        {
            List<Zakaznici> zakaznici = new List<Zakaznici>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // All customers are returned sorted by Nazev; no filter is applied.
                zakaznici = entity.Zakaznici.OrderBy(z => z.Nazev).ToList();
            }
            return zakaznici;
        }
        public Adresy GetZakaznikSidlo(Guid zakaznikID)
        {
            Adresy sidlo = new Adresy();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // An unknown zakaznikID leaves zak null and the next line throws.
                var zak = entity.Zakaznici.Where(z => z.ZakaznikID.Equals(zakaznikID)).FirstOrDefault();
                // Addresses load lazily while the context is still open. The first address of type
                // Sídlo is returned, or null if the customer has none, because the empty Adresy
                // created above is replaced.
                sidlo = zak.Adresy.Where(a => a.TypAdresy == (int)Adresa.TypAdresyEnum.Sídlo).FirstOrDefault();
            }
            return sidlo;
        }
        public List<Barvy> GetBarvyList()
        {
            List<Barvy> barvyList = new List<Barvy>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // All colours are returned sorted by Nazev, regardless of customer.
                barvyList = entity.Barvy.OrderBy(z => z.Nazev).ToList();
            }
            return barvyList;
        }
        public List<Barvy> GetPovoleneBarvy(Guid ZakaznikID)
        {
            List<Barvy> barvyList = new List<Barvy>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // The permitted colour IDs stay in a subquery that is not materialised, so the
                // filter runs in one database query. A customer with no Barvy2Zakaznici rows gets
                // an empty list.
                barvyList = entity.Barvy.Where(w => entity.Barvy2Zakaznici.Where(z => z.Zakaznik.Equals(ZakaznikID)).Select(s => s.Barva).Contains(w.BarvaID)).OrderBy(o => o.Nazev).ToList();
            }
            return barvyList;
        }
    }
}
