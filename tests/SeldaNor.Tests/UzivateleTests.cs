/*
 * Drives the user store of SelbeVanine against the shared database. The first test logs in with
 * the shipped administrator and reads its rights. The second takes one user through creation,
 * edit, deactivation, customer assignment and deletion. It deletes both users it adds, so the
 * last-administrator check at its end comes back true once Eva is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Login and users (SelbeVanine.Uzivatele.cs), as LoginWindow and the users window call them.
    [Collection("db")]
    public class UzivateleTests
    {
        [Fact]
        public void Login_with_the_shipped_administrator_and_rights()
        {
            var en = new SelbeVanine();
            Assert.True(en.ExistsAktivniJmenoHeslo("admin", "admin"));
            // The password compare is case-sensitive, so Admin does not match admin.
            Assert.False(en.ExistsAktivniJmenoHeslo("admin", "Admin"));
            Assert.Null(en.GetUzivatel("admin", "spatne"));

            var admin = en.GetUzivatel("admin", "admin");
            Assert.Equal((int)UOpravneni.Administrator, admin.Opravneni);
            // The fetched user comes back with an empty Heslo, so the stored password is not
            // handed to the caller.
            Assert.Equal(string.Empty, admin.Heslo);
            Assert.Equal(UOpravneni.Administrator, en.GetUzivatelOpravneni(admin.UzivatelID));
            Assert.Contains(en.GetUzivateleOpravneniList(), o => o.ID == (int)UOpravneni.Administrator);
            // Passing true leaves the Administrator level out of the rights list.
            Assert.DoesNotContain(en.GetUzivateleOpravneniList(true), o => o.ID == (int)UOpravneni.Administrator);
        }

        [Fact]
        public void Users_are_added_edited_assigned_to_customers_and_deleted()
        {
            var en = new SelbeVanine();
            // Eight hex characters of a fresh Guid, for example u3f9a0c1b, keep the login from
            // clashing with earlier runs on the same database.
            string login = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.False(SelbeVanine.ExistsUzivatel(login));
            en.AddUzivatel("Jan", "Novák", login, "heslo1", (int)UOpravneni.Uzivatel1);
            en.AddUzivatel("Eva", "Nová", login + "b", "heslo2", (int)UOpravneni.Administrator);
            Assert.True(SelbeVanine.ExistsUzivatel(login.ToUpper()));   // the name is taken, in any case

            var jan = en.GetUzivateleList().Single(u => u.PrihlasovaciJmeno == login);
            Assert.True(en.ExistsAktivniJmenoHeslo(login, "heslo1"));
            en.EditUzivatel(jan.UzivatelID, "Jan", "Novák", login, "heslo3", (int)UOpravneni.Uzivatel2, false);
            // The last argument of EditUzivatel makes the user inactive. The active-login check
            // then fails, while ExistsJmenoHeslo, which does not look at activity, still passes.
            Assert.False(en.ExistsAktivniJmenoHeslo(login, "heslo3"));   // inactive
            Assert.True(en.ExistsJmenoHeslo(login, "heslo3"));

            en.AddZakaznik("Zákazník U1 " + login, 1);
            en.AddZakaznik("Zákazník U2 " + login, 2);
            var zak = en.GetZakazniciList().Where(z => z.Nazev.EndsWith(login)).Select(z => z.ZakaznikID).ToList();
            Assert.False(en.IsUserAssigned(jan.UzivatelID));
            en.UpdateUzivatele2Zakaznici(jan.UzivatelID, zak);
            Assert.True(en.IsUserAssigned(jan.UzivatelID));
            Assert.Equal(2, en.GetZakazniciList(jan.UzivatelID).Count);
            Assert.Contains(en.GetUzivateleList(zak[0]), u => u.UzivatelID == jan.UzivatelID);
            Assert.False(en.IsPosledniAdmin());   // Eva is a second administrator

            en.DeleteUzivatele(jan.UzivatelID);
            en.DeleteUzivatele(en.GetUzivateleList().Single(u => u.PrihlasovaciJmeno == login + "b").UzivatelID);
            Assert.False(SelbeVanine.ExistsUzivatel(login));
            Assert.True(en.IsPosledniAdmin());
        }
    }
}
