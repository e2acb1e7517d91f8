/*
 * Reads, checks and writes opening types, shapes and customers through SeldaNorEntities, and each
 * method opens and disposes its own context. The existence checks lowercase both names, so they
 * ignore case, and they report whether any row matches. The second AddZakaznik builds the customer
 * row, its addresses, users and link rows to profile systems, finished assemblies, colours and
 * Dorny in memory. It writes them all inside one database transaction, so a failure before the
 * commit leaves none of them stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Zjištění zda je daný typ otvíravosti použit v nějaké skupině
        /// </summary>
        /// <param name="TypOtvirkyID">ID typu otvíravosti ke kontrole</param>
        /// <returns>TRUE pokud se v skupinach nachází, jinak FALSE</returns>
        public bool IsTypOtvirkyUsed(Guid TypOtvirkyID)
        {
            bool res = false;
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                // Groups with no opening type are skipped by the null check, so only a group whose
                // TypOtvirky value equals the ID makes the result true.
                res = ctx.Skupiny.Any(x => x.TypOtvirky != null && x.TypOtvirky.Value.Equals(TypOtvirkyID));
            }
            return res;
        }
        /// <summary>
        /// Funkce pro odstranění zadaného typu otvíravosti z tabulky TypyOtvirky
        /// </summary>
        public void DeleteTypOtvirky(Guid TypOtvirkyID)
        {
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                // If no row has this ID, to is null and Remove throws before anything is saved.
                TypyOtvirky to = ctx.TypyOtvirky.FirstOrDefault(x => x.TypOtvirkyID.Equals(TypOtvirkyID));
                ctx.TypyOtvirky.Remove(to);
                ctx.SaveChanges();
            }
        }
        /// <summary>
        /// Funkce na načtení seznamu všech druhů otvíravosti
        /// </summary>
        /// <returns>Seznam všech typů otvíravosti</returns>
        public List<TypyOtvirky> GetTypyOtvirkyList()
        {
            List<TypyOtvirky> res = new List<TypyOtvirky>();
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                // Sorted by Kod; an empty table gives an empty list.
                res = ctx.TypyOtvirky.OrderBy(x => x.Kod).ToList();
            }
            return res;
        }
        /// <summary>
        /// Funkce na kontrolu existence tvaru
        /// </summary>
        /// <param name="nazev">název tvaru</param>
        public static bool ExistsTvar(string nazev)
        {
            bool exists = false;
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                // Both sides are lowercased, so a name that differs from a stored one only in case
                // counts as existing.
                exists = ctx.Tvary.Any(t => t.Nazev.ToLower().CompareTo(nazev.ToLower()) == 0);
            }
            return exists;
        }
        /// <summary>
        /// Pomocná funkce pro zjištění zda zadaný zákazník existuje
        /// </summary>
        public static bool ExistsZakaznikNazev(string Nazev)
        {
            bool exists = false;
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                // The match ignores case, and no customer is excluded, so a customer's own name
                // also counts as existing.
                exists = ctx.Zakaznici.Any(z => z.Nazev.ToLower().CompareTo(Nazev.ToLower()) == 0);
            }
            return exists;
        }
        /// <summary>
        /// Funkce pro přidání nového tvaru
        /// </summary>
        public void AddTvar(string nazev, Byte[] data, string r1, string r2, string r3, string r4, string r5)
        {
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                Tvary t = new Tvary();
                // The key is generated here, so every call inserts a new row, even for a name that
                // already exists.
                t.TvarID = Guid.NewGuid();
                t.Nazev = nazev;
                t.Obr = data;
                t.R1alias = r1;
                t.R2alias = r2;
                t.R3alias = r3;
                t.R4alias = r4;
                t.R5alias = r5;
                ctx.Tvary.Add(t);
                ctx.SaveChanges();
            }
        }
        /// <summary>
        /// Funkce pro přidání nového zákazníka
        /// </summary>
        public void AddZakaznik(string Nazev, int Oznaceni)
        {
            // This overload writes only the customer row, with no addresses, users or links.
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                Zakaznici z = new Zakaznici();
                z.ZakaznikID = Guid.NewGuid();
                z.Nazev = Nazev;
                // The int passed as Oznaceni is stored as the customer number CisloOdberatele.
                z.CisloOdberatele = Oznaceni;
                ctx.Zakaznici.Add(z);
                ctx.SaveChanges();
            }
        }
        /// <summary>
        /// Funkce pro přidání nového zákazníka se vší jeho konfigurací
        /// </summary>
        public void AddZakaznik(Zakaznik zak, List<ProfiloveSystemy> povProfiloveSystemy, List<HotovaSestava> povHotoveSestavy, List<Barvy> povBarvy, List<Dorny> povDorny)
        {
            // The customer row and its configuration are kept only together.
            using (SeldaNorEntities ctx = new SeldaNorEntities())
            using (var dbContextTransaction = ctx.Database.BeginTransaction())
            {
                // The key is assigned in memory, so every row built below can refer to it before
                // anything is written.
                Zakaznici z = new Zakaznici();
                z.ZakaznikID = Guid.NewGuid();
                z.Nazev = zak.Nazev;
                z.CisloOdberatele = zak.CisloOdberatele;
                z.ICO = zak.ICO;
                z.DIC = zak.DIC;
                ctx.Zakaznici.Add(z);
                // This save writes the customer inside the open transaction. The row is kept only
                // if the commit at the end is reached, because disposing the transaction
                // uncommitted rolls it back.
                ctx.SaveChanges();

                List<Adresy> alist = new List<Adresy>(zak.Adresy.Count);
                // Addresses are copied field by field and tied to the new customer's ID.
                zak.Adresy.ForEach(a => {
                    Adresy adr = new Adresy
                    {
                        AdresaID = Guid.NewGuid(),
                        Zakaznik = z.ZakaznikID,
                        Ulice = a.Ulice,
                        Mesto = a.Mesto,
                        PSC = a.PSC,
                        Zeme = a.Zeme,
                        TypAdresy = (byte)a.TypAdresy,
                        Platne = true
                    };
                    alist.Add(adr);
                });
                ctx.Adresy.AddRange(alist);

                List<Uzivatele> ulist = new List<Uzivatele>(zak.Uzivatele.Count);
                List<Uzivatele2Zakaznici> u2zlist = new List<Uzivatele2Zakaznici>(zak.Uzivatele.Count);
                // Each user gets a new ID and a link row tying it to the new customer. Both lists
                // are filled in the same pass, so each link matches its user.
                zak.Uzivatele.ForEach(u=> {
                    Uzivatele us = new Uzivatele
                    {
                        UzivatelID = Guid.NewGuid(),
                        Jmeno = u.Jmeno,
                        Prijmeni = u.Prijmeni,
                        PrihlasovaciJmeno = u.PrihlasovaciJmeno,
                        Heslo = u.Heslo,
                        Opravneni = u.Opravneni,
                        Aktivni = u.Aktivni
                    };
                    ulist.Add(us);

                    Uzivatele2Zakaznici u2z = new Uzivatele2Zakaznici
                    {
                        Uzivatele2ZakazniciID = Guid.NewGuid(),
                        Zakaznik = z.ZakaznikID,
                        Uzivatel = us.UzivatelID
                    };
                    u2zlist.Add(u2z);
                });
                ctx.Adresy.AddRange(alist);
                ctx.Uzivatele.AddRange(ulist);
                ctx.Uzivatele2Zakaznici.AddRange(u2zlist);
                
                List<ProfiloveSystemy2Zakaznici> ps2zlist = new List<ProfiloveSystemy2Zakaznici>();
                // Each item in a configuration list yields one link row with a fresh key, so
                // duplicates in a list give duplicate links, and a null list throws before the
                // commit.
                povProfiloveSystemy.ForEach(item => {
                    ps2zlist.Add(new ProfiloveSystemy2Zakaznici
                    {
                        ProfilovaSystemy2ZakazniciID = Guid.NewGuid(),
                        ProfilovySystem = item.ProfilovySystemID,
                        Zakaznik = z.ZakaznikID
                    });
                });
                ctx.ProfiloveSystemy2Zakaznici.AddRange(ps2zlist);

                List<HotoveSestavy2Zakaznici> hs2zlist = new List<HotoveSestavy2Zakaznici>();
                povHotoveSestavy.ForEach(item => {
                    hs2zlist.Add(new HotoveSestavy2Zakaznici
                    {
                        HotoveSestavy2ZakazniciID = Guid.NewGuid(),
                        HotovaSestava = item.HSestavaID,
                        Zakaznik = z.ZakaznikID
                    });
                });
                ctx.HotoveSestavy2Zakaznici.AddRange(hs2zlist);

                List<Barvy2Zakaznici> b2zlist = new List<Barvy2Zakaznici>();
                povBarvy.ForEach(item => {
                    b2zlist.Add(new Barvy2Zakaznici
                    {
                        Barvy2ZakazniciID = Guid.NewGuid(),
                        Barva = item.BarvaID,
                        Zakaznik = z.ZakaznikID
                    });
                });
                ctx.Barvy2Zakaznici.AddRange(b2zlist);

                List<Dorny2Zakaznici> d2zlist = new List<Dorny2Zakaznici>();
                // Here the key property is Dorny2Zakaznici1.
                povDorny.ForEach(item => {
                    d2zlist.Add(new Dorny2Zakaznici
                    {
                        Dorny2Zakaznici1 = Guid.NewGuid(),
                        Dorn = item.DornID,
                        Zakaznik = z.ZakaznikID
                    });
                });
                ctx.Dorny2Zakaznici.AddRange(d2zlist);

                // One save writes every address, user and link row added above.
                ctx.SaveChanges();
                // Only this commit makes the customer and its configuration permanent. If an
                // exception comes earlier, the transaction is disposed uncommitted and rolled
                // back.
                dbContextTransaction.Commit();
            }
        }
    }
}
