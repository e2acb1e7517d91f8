/*
 * Three tests create and edit customers through SelbeVanine on the shared database. Each starts
 * from a fresh Zaklad, whose customer, address and reference rows the assertions compare against.
 * The first test adds a new customer with two addresses, a user and allowed colours, mandrels,
 * profile systems and assemblies. It then shows that a save naming an unknown colour leaves no
 * customer behind. The other two load an existing customer into a Zakaznik, change it and pass it
 * to Uloz, which calls EditZakaznik with freshly built net prices, discounts, allowed items and
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Customers with their addresses and allowed items (SelbeVanine.ZalozeniZakaznika.cs, .UpravaZakaznika.cs, .UpravaDiluZakazky.cs).
    [Collection("db")]
    public class ZakazniciTests
    {
        [Fact]
        public void A_customer_is_added_with_addresses_and_allowed_items()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var zak = new Zakaznik { Nazev = "Okna " + z.S, CisloOdberatele = 7, ICO = "12345678" };
            // The type 0 address is the one GetZakaznikSidlo returns below, though it is added
            // second.
            zak.Adresy.Add(new Adresa { TypAdresy = 1, Ulice = "Skladová 2", Mesto = "Zlín", PSC = "76001", Zeme = Zaklad.Cesko });
            zak.Adresy.Add(new Adresa { TypAdresy = 0, Ulice = "Hlavní 5", Mesto = "Praha", PSC = "11000", Zeme = Zaklad.Cesko });
            zak.Uzivatele.Add(new Uzivatel { Jmeno = "Eva", Prijmeni = "Nová", PrihlasovaciJmeno = "z" + z.S, Heslo = "heslo", Opravneni = (int)UOpravneni.Uzivatel1, Aktivni = true });
            en.AddBarva("Černá " + z.S);
            // Takes every colour whose name ends with z.S; the count below expects two of them.
            var barvy = en.GetBarvyList().Where(b => b.Nazev.EndsWith(z.S)).ToList();
            en.AddZakaznik(zak, new List<ProfiloveSystemy> { new ProfiloveSystemy { ProfilovySystemID = z.ProfilovySystem } },
                new List<HotovaSestava> { new HotovaSestava { HSestavaID = z.HotovaSestava } }, barvy, new List<Dorny> { new Dorny { DornID = z.Dorn } });

            Assert.True(SelbeVanine.ExistsZakaznikNazev("OKNA " + z.S));   // the name is taken, in any case
            var id = en.GetZakazniciList().Single(c => c.Nazev == "Okna " + z.S).ZakaznikID;
            Assert.Equal("Praha", en.GetZakaznikSidlo(id).Mesto);
            // GetAdresy returns Praha before Zlín, the reverse of the order they were added in.
            Assert.Equal(new[] { "Praha", "Zlín" }, en.GetAdresy(id).Select(a => a.Mesto));
            Assert.Equal(2, en.GetPovoleneBarvy(id).Count);
            Assert.Single(en.GetPovoleneDorny(id));
            Assert.Single(en.GetPovoleneProfiloveSystemy(id));
            Assert.Single(en.GetPovoleneHotoveSestavy(id));
            // The user in zak.Uzivatele is stored with the customer and is active, so its login
            // and password are accepted.
            Assert.True(en.ExistsAktivniJmenoHeslo("z" + z.S, "heslo"));   // the customer's user can log in

            // a colour removed meanwhile fails the save, and no customer without its configuration is left
            Assert.ThrowsAny<Exception>(() => en.AddZakaznik(new Zakaznik { Nazev = "Dveře " + z.S }, new List<ProfiloveSystemy>(), new List<HotovaSestava>(),
                new List<Barvy> { new Barvy { BarvaID = Guid.NewGuid() } }, new List<Dorny>()));
            Assert.False(SelbeVanine.ExistsZakaznikNazev("Dveře " + z.S));
        }

        [Fact]
        public void Customers_are_edited_with_net_prices_discounts_and_defaults()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddRabatovaSkupina("R" + z.S, 10m);
            var rabat = en.GetRabatoveSkupinyList().Single(r => r.Oznaceni == "R" + z.S).RabatovaSkupinaID;
            var zak = new Zakaznik(en.GetZakaznik(z.Zakaznik), en.GetAdresy(z.Zakaznik), new List<Uzivatele>(), new List<RabatovaSkupinaZakaznik>());
            zak.Nazev = "Upravený " + z.S;
            // The change to the loaded address is saved, and its city reads Olomouc afterwards.
            zak.Adresy[0].Mesto = "Olomouc";
            zak.Adresy.Add(new Adresa { AdresaID = Guid.NewGuid(), Action = Zakaznik.ActionEnum.New, Ulice = "Nádražní 3", Mesto = "Ostrava", PSC = "70200", TypAdresy = 1, Zeme = Zaklad.Cesko, Valid = true });   // as AdresaEditWindow builds it
            Uloz(en, z, zak, rabat);
            Assert.Equal(2, en.GetAdresy(z.Zakaznik).Count);
            Assert.Equal(new[] { "Hlavní 1 True", "Nádražní 3 True" }, en.GetAdresy(z.Zakaznik).Select(a => a.Ulice + " " + a.Platne).OrderBy(a => a));   // the street and validity stay
            // Removing the new address from the list and saving again deletes it, which leaves
            // only Olomouc.
            zak.Adresy.RemoveAt(1);
            Uloz(en, z, zak, rabat);   // a second save replaces the lists, it does not add to them
            var z2 = new Zaklad();     // and another customer's save keeps its own rows
            // z2's save uses the same discount group. Afterwards z still has one colour and two
            // net prices, so each save replaces only its own customer's rows.
            Uloz(en, z2, new Zakaznik(en.GetZakaznik(z2.Zakaznik), en.GetAdresy(z2.Zakaznik), new List<Uzivatele>(), new List<RabatovaSkupinaZakaznik>()), rabat);

            Assert.Equal("Upravený " + z.S, en.GetZakaznik(z.Zakaznik).Nazev);
            Assert.Equal("Olomouc", en.GetAdresy(z.Zakaznik).Single().Mesto);
            // Two saves each passed two net prices, yet only 99 and 33 remain.
            Assert.Equal(new[] { 99m, 33m }, en.GetNettoCenyList(z.Zakaznik).OrderByDescending(c => c.Cena).Select(c => c.Cena));
            // The stored 15 % is the customer's discount, not the group's 10 %.
            Assert.Equal(15m, en.GetRabatoveSkupinyList(z.Zakaznik).Single(r => r.RabatovaSkupinaID == rabat).Rabat);
            Assert.Single(en.GetPovoleneBarvy(z.Zakaznik));
            Assert.Single(en.GetPovoleneBarvy(z2.Zakaznik));
            Assert.Single(en.GetPovoleneDorny(z2.Zakaznik));
            // The defaults keep the quantity 2 that Uloz passes.
            Assert.Equal(2, en.GetDefaultPoziceZakazek(z.Zakaznik).Mnozstvi);
            foreach (var c in new[] { z, z2 })   // each keeps the mandrel, assembly and handle chosen for it
            {
                var d = en.GetDefaultPoziceZakazek(c.Zakaznik);
                Assert.Equal(new[] { c.Dorn, c.HotovaSestava, c.Klika }, new[] { d.Dorn, d.HotovaSestava, d.KlikaID });
            }
            // GetVychoziHodnoty finds the row Uloz stored for this customer, assembly and assembly
            // type.
            Assert.Equal(z.HotovaSestava, en.GetVychoziHodnoty(z.Zakaznik, z.HotovaSestava, z.TypSestavy).HotovaSestava);
        }

        [Fact]
        public void A_customer_with_users_is_edited_keeping_an_operator_and_adding_a_user()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            // Three users with different rights are created and each linked to the customer, so
            // the loaded Zakaznik holds existing users.
            foreach (var (login, opravneni) in new[] { ("op" + z.S, UOpravneni.Technik), ("u1" + z.S, UOpravneni.Uzivatel1), ("u2" + z.S, UOpravneni.Uzivatel2) })
            {
                en.AddUzivatel("Jan", "Novák", login, "heslo", (int)opravneni);
                en.UpdateUzivatele2Zakaznici(en.GetUzivateleList().Single(u => u.PrihlasovaciJmeno == login).UzivatelID, new List<Guid> { z.Zakaznik });
            }
            // Users are loaded this time, so the save must update the three existing users and
            // insert the one marked New.
            var zak = new Zakaznik(en.GetZakaznik(z.Zakaznik), en.GetAdresy(z.Zakaznik), en.GetUzivateleList(z.Zakaznik), new List<RabatovaSkupinaZakaznik>());
            zak.Uzivatele.Single(u => u.PrihlasovaciJmeno == "u1" + z.S).Jmeno = "Petr";
            zak.Uzivatele.Add(new Uzivatel { UzivatelID = Guid.NewGuid(), Action = Zakaznik.ActionEnum.New, Jmeno = "Eva", Prijmeni = "Nová",
                PrihlasovaciJmeno = "u3" + z.S, Heslo = "heslo", Opravneni = (int)UOpravneni.Uzivatel1, Aktivni = true });
            en.AddRabatovaSkupina("R" + z.S, 10m);
            Uloz(en, z, zak, en.GetRabatoveSkupinyList().Single(r => r.Oznaceni == "R" + z.S).RabatovaSkupinaID);

            // Substring(0, 2) keeps the login prefix. Four users remain, including the renamed
            // Petr and the operator.
            Assert.Equal(new[] { "Eva Nová u3", "Jan Novák op", "Jan Novák u2", "Petr Novák u1" }, en.GetUzivateleList(z.Zakaznik).Select(u => u.Jmeno + " " + u.Prijmeni + " " + u.PrihlasovaciJmeno.Substring(0, 2)).OrderBy(u => u));
            Assert.True(en.ExistsAktivniJmenoHeslo("u3" + z.S, "heslo"));   // the new user can log in
            // u1 was only renamed, and its old password still logs in.
            Assert.True(en.ExistsAktivniJmenoHeslo("u1" + z.S, "heslo"));
        }

        // As the customer window saves: fresh lists each time.
        static void Uloz(SelbeVanine en, Zaklad z, Zakaznik zak, Guid rabat)
        {
            // Net prices of 99 and 33 for the two parts, keyed by part code, with new ids on every
            // call.
            var ceny = new List<NettoCeny> {
                new NettoCeny { NettoCenyID = Guid.NewGuid(), Zakaznik = z.Zakaznik, OznaceniDilu = "D1-" + z.S, Cena = 99m },
                new NettoCeny { NettoCenyID = Guid.NewGuid(), Zakaznik = z.Zakaznik, OznaceniDilu = "D2-" + z.S, Cena = 33m } };
            // One discount row at 15 % for the given group.
            var rabaty = new List<RabatovaSkupinaZakaznik> { new RabatovaSkupinaZakaznik { RabatovaSkupinaID = rabat, Zakaznik = z.Zakaznik, Rabat = 15m } };
            // The default position values point at the reference rows of z, with quantity 2.
            var vychozi = new DefaultPoziceZakazek2Zakaznici { Barva = z.Barva, Otvirani = z.Otvirani, Mnozstvi = 2, ProfilovySystem = z.ProfilovySystem,
                ObjednaciMisto = z.ObjednaciMisto, DodaciMisto = z.Adresa, Doprava = z.Doprava, VolitelnyText = z.Text, TypSestavy = z.TypSestavy,
                Dorn = z.Dorn, HotovaSestava = z.HotovaSestava, KlikaID = z.Klika };
            var hodnoty = new List<VychoziHodnoty> { new VychoziHodnoty { VychoziHodnotaID = Guid.NewGuid(), Zakaznik = z.Zakaznik, TypSestavy = z.TypSestavy, HotovaSestava = z.HotovaSestava } };
            // One profile system, one assembly, one colour and one mandrel are allowed, which the
            // single-count assertions expect.
            en.EditZakaznik(zak, ceny, new List<ProfiloveSystemy> { new ProfiloveSystemy { ProfilovySystemID = z.ProfilovySystem } },
                new List<HotovaSestava> { new HotovaSestava { HSestavaID = z.HotovaSestava } }, new List<Barvy> { new Barvy { BarvaID = z.Barva } },
                new List<Dorny> { new Dorny { DornID = z.Dorn } }, vychozi, rabaty, hodnoty);
        }
    }
}
