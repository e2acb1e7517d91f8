/*
 * Checks through SelbeVanine how an assembly's groups are listed per wing, with a customer's group
 * taking the place of the general one at the same wing order, and how an edit stores an assembly's
 * fields. Each test starts from a new Zaklad and appends its z.S to every key and name, so the
 * Single lookups see only that test's rows in the shared database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Assemblies and their groups per wing, a customer's group taking the place of the general
    // one (SelbeVanine.SestavyATypySestav.cs, .VlastnostiACiselniky.cs, .SeznamySkupin.cs, .Skupiny.cs).
    [Collection("db")]
    public class SestavyTests
    {
        [Fact]
        public void An_assemblys_groups_per_wing_give_the_customers_group_first()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var vzor = en.GetSestavy(z.Sestava);
            // Adds a two-wing assembly with the fold and model of the Zaklad assembly; Guid.Empty
            // as the last argument leaves it without a customer.
            en.AddSestavy("S2" + z.S, "Dvoukřídlé " + z.S, 2, vzor.Zalamovani, z.TypSestavy, "", "", vzor.Model, Guid.Empty);
            Assert.True(SelbeVanine.ExistsSestavaKlic("s2" + z.S, Guid.Empty));   // the key is taken
            var sestava = en.GetSestavaList().Single(s => s.Oznaceni == "S2" + z.S).SestavaID;
            en.AddTypOtvirky("O" + z.S, null);
            var otvirka = en.GetTypyOtvirkyList().Single(t => t.Kod == "O" + z.S).TypOtvirkyID;
            foreach (var klic in new[] { "G1", "G2", "GZ" })
                en.AddSkupiny(klic + z.S, "Skupina " + klic, otvirka, false, 0, new Guid("35b8e1bb-93e2-4c58-9206-34bb2748fa35"), "");
            var g = new[] { "G1", "G2", "GZ" }.Select(k => en.GetSkupiny(k + z.S)).ToList();
            // Attaches all three groups to the assembly; the calls below then give each one a wing
            // order and, for GZ, a customer.
            en.EditSestavaSkupiny(sestava, g.Select(s => new Skupina { SkupinaID = s.SkupinaID }).ToList());
            en.EditSkupina2Sestava(sestava, g[0].SkupinaID, Guid.Empty, 1);
            en.EditSkupina2Sestava(sestava, g[1].SkupinaID, Guid.Empty, 2);
            // GZ shares wing 2 with G2 but belongs to z.Zakaznik, so it is what that customer gets
            // for wing 2.
            en.EditSkupina2Sestava(sestava, g[2].SkupinaID, z.Zakaznik, 2);

            Assert.Equal(new[] { "G1", "G2", "GZ" }.Select(k => k + z.S), en.GetSkupinyList(sestava).Select(s => s.Klic));
            // With no customer only general groups count: G1 for wing 1 and G2 for wing 2; with
            // z.Zakaznik, GZ replaces G2.
            Assert.Equal(new[] { "G1", "G2" }.Select(k => k + z.S), en.GetSkupinyListByPoradiKridla(sestava, Guid.Empty).Select(s => s.Klic));
            Assert.Equal(new[] { "G1", "GZ" }.Select(k => k + z.S), en.GetSkupinyListByPoradiKridla(sestava, z.Zakaznik).Select(s => s.Klic));
            Assert.Equal(new[] { "G1", "GZ" }.Select(k => k + z.S), en.GetSkupinyListWithOrder(sestava, z.Zakaznik).Select(s => s.Klic));
            Assert.Equal("Obdélník", en.GetSkupinyList(sestava)[0].Tvar);
        }

        // SestavyEditWindow in edit mode
        [Fact]
        public void An_assembly_is_edited_with_its_message()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var s = en.GetSestavy(z.Sestava);
            Assert.True(SelbeVanine.ExistsSestavaNazev("sestava " + z.S, Guid.Empty));   // the name is taken
            // Passing the assembly's own ID leaves it out of the check, so its own name does not
            // count as taken.
            Assert.False(SelbeVanine.ExistsSestavaNazev("Sestava " + z.S, z.Sestava));   // but not by another
            en.EditSestavy(z.Sestava, s.Klic, "Sestava 2 " + z.S, 2, s.Zalamovani, s.TypSestavy, "Pozor " + z.S, "Komentář", s.Model, z.Zakaznik);
            s = en.GetSestavy(z.Sestava);
            Assert.Equal(("Sestava 2 " + z.S, 2, "Pozor " + z.S, "Komentář", z.Zakaznik), (s.Nazev, s.PocetKridel, s.Hlaseni, s.Komentar, s.Zakaznik));
        }
    }
}
