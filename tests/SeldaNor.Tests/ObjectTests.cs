/*
 * Tests the SelbeVanine calls behind the object tabs against the shared database of collection
 * "db". Each test builds a short chain of records: groups made by the Skupina helper, assemblies,
 * subgroups, variants, parts, handles or safety values. It then checks the list reads and the
 * Is*Used checks as links are added, edited and removed. Several steps check that deleting a
 * parent removes its link rows, by seeing a formerly used child become unused. Records are told
 * apart by IDs read back from the lists by key or name.
 */
using System;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // The object tabs (ObjectTabWindow: assemblies, groups, subgroups, variants, parts) and the
    // safety values and handles lists, as their windows call the data layer.
    [Collection("db")]
    public class ObjectTests
    {
        /// <summary>
        /// Every group the Skupina helper makes points its shape at this row.
        /// </summary>
        static readonly Guid Obdelnik = new Guid("35b8e1bb-93e2-4c58-9206-34bb2748fa35");   // a shape the schema ships

        /// <summary>
        /// Creates a group keyed klic + z.S and returns its ID read back by that key; the opening
        /// type it needs is created on the first call of a test and reused after that.
        /// </summary>
        static Guid Skupina(SelbeVanine en, Zaklad z, string klic)
        {
            // The second call within one test finds the type already there and skips the add;
            // adding it again would make the Single lookup below throw on two matching rows.
            if (!en.GetTypyOtvirkyList().Any(t => t.Kod == "O" + z.S))
                en.AddTypOtvirky("O" + z.S, null);
            en.AddSkupiny(klic + z.S, "Skupina " + klic + z.S, en.GetTypyOtvirkyList().Single(t => t.Kod == "O" + z.S).TypOtvirkyID, true, 1, Obdelnik, "");
            return en.GetSkupiny(klic + z.S).SkupinaID;
        }

        [Fact]
        public void An_assembly_is_made_of_groups_on_its_wings()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            // Two groups, so that the wing order below has something to order.
            Guid a = Skupina(en, z, "A"), b = Skupina(en, z, "B");
            var sestava = en.GetSestavaList().Single(s => s.SestavaID == z.Sestava);
            // The assembly list returns display strings: the wing count comes back as text "1" and
            // the customer column as text.
            Assert.Equal(("S" + z.S, "1", "Okno " + z.S, "Obecná položka"), (sestava.Oznaceni, sestava.PocetKridel, sestava.TypSestavy, sestava.Zakaznik));

            en.AddSkupina2Sestava(a, z.Sestava);
            en.AddSkupina2Sestava(b, z.Sestava);
            // Once linked, a group drops out of the not-assigned list for that assembly.
            Assert.DoesNotContain(en.GetSkupinyNotAssignedList(z.Sestava), s => s.SkupinaID == a);
            // Moves a to wing order 2 and passes back the customer as it was read, so only the
            // order changes.
            en.EditSkupina2Sestava(z.Sestava, a, en.GetSkupiny2Sestavy(z.Sestava, a).Zakaznik, 2);
            var skupiny = en.GetSkupinyListWithOrder(z.Sestava);
            // The list is sorted by wing order: b stays at 1 and a now sits at 2.
            Assert.Equal(new[] { (b, 1), (a, 2) }, skupiny.Select(s => (s.SkupinaID, s.PoradiKridla)));
            // A group linked to any assembly counts as used.
            Assert.True(en.IsSkupinaUsed(a));

            en.DeleteSkupinaSestavy(z.Sestava, a);
            Assert.False(en.IsSkupinaUsed(a));
            Assert.Equal(b, en.GetSkupinyListWithOrder(z.Sestava).Single().SkupinaID);
            Assert.True(en.IsSestavaUsed(z.Sestava));   // a finished assembly is made from it

            var s0 = en.GetSestavy(z.Sestava);
            // A second assembly with 2 wings copies the alternation, type and model of the fixture
            // assembly and belongs to z.Zakaznik.
            en.AddSestavy("N" + z.S, "Nová " + z.S, 2, s0.Zalamovani, s0.TypSestavy, "", "", s0.Model, z.Zakaznik);
            var nova = en.GetSestavaList().Single(s => s.Oznaceni == "N" + z.S);
            // For an assembly with a customer, the list shows the customer's name with a bracketed
            // suffix instead of the general text seen above.
            Assert.Equal("Zákazník " + z.S + " [1]", nova.Zakaznik);
            en.AddSkupina2Sestava(a, nova.SestavaID);
            // A linked group alone does not make an assembly used; no finished assembly is made
            // from this one.
            Assert.False(en.IsSestavaUsed(nova.SestavaID));
            en.DeleteSestava(nova.SestavaID);   // its group links go with it
            Assert.DoesNotContain(en.GetSestavaList(), s => s.SestavaID == nova.SestavaID);
            // a becomes unused again, which shows that its link row was deleted with the assembly.
            Assert.False(en.IsSkupinaUsed(a));
        }

        [Fact]
        public void A_groups_subgroup_carries_variants_until_it_is_removed()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var g = Skupina(en, z, "G");
            // Arguments are name first, then key; the lookup below goes by key.
            en.AddPodskupina("Spodní " + z.S, "P" + z.S);
            var p = en.GetPodskupinyList().Single(x => x.Klic == "P" + z.S).PodskupinaID;
            // A subgroup counts as used once it is linked to a group, as the next two checks show.
            Assert.False(en.IsPodskupinaUsed(p));
            en.AddPodskupina2Skupina(p, g);
            Assert.True(en.IsPodskupinaUsed(p));
            // ps is the ID of the group–subgroup link row, not of the subgroup; variants attach to
            // this link.
            var ps = en.GetPodskupinyList(g).Single().PodskupinySkupinID;

            Assert.Contains(en.GetVariantyNotAssignedList(ps), v => v.VariantaID == z.Varianta);
            // With Guid.Empty as the customer argument, the link lists with "Obecná položka" in
            // its customer column, as checked below.
            en.AddVarianta2Podskupina(z.Varianta, ps, true, Guid.Empty);
            Assert.DoesNotContain(en.GetVariantyNotAssignedList(ps), v => v.VariantaID == z.Varianta);
            var vr = en.GetVariantyRefList(ps).Single();
            Assert.Equal(("V" + z.S, true, "Obecná položka"), (vr.Klic, vr.Aktivni, vr.Zakaznik));
            Assert.True(en.IsVariantaUsed(z.Varianta));
            // The reverse lookup walks from the variant through the link to both keys.
            Assert.Equal(("G" + z.S, "P" + z.S), en.GetSkupinyVarianty(z.Varianta).Select(s => (s.SkupinaKlic, s.PodskupinaKlic)).Single());

            // Deactivates the link and gives it a customer, so the reload shows false and that
            // customer's name.
            en.EditVarianta2Podskupina(vr.VariantaPodskupinySkupinyID, false, z.Zakaznik);
            vr = en.GetVariantyRefList(ps).Single();
            Assert.Equal((false, "Zákazník " + z.S), (vr.Aktivni, vr.Zakaznik));
            en.DeleteVariantaPodskupinySkupin(vr.VariantaPodskupinySkupinyID);
            Assert.False(en.IsVariantaUsed(z.Varianta));

            // Links the variant again so that the subgroup-link delete below has a variant to take
            // with it.
            en.AddVarianta2Podskupina(z.Varianta, ps, true, Guid.Empty);
            en.DeletePodskupinaSkupiny(g, ps);   // its variants go with it
            Assert.Empty(en.GetPodskupinyList(g));
            Assert.False(en.IsVariantaUsed(z.Varianta));
            Assert.False(en.IsPodskupinaUsed(p));
            en.EditPodskupina(p, "Horní " + z.S, "P" + z.S);
            // With Guid.Empty any row counts; passing p leaves p itself out, so its own key is not
            // reported as taken.
            Assert.True(SelbeVanine.ExistsPodskupinaKlic("P" + z.S, Guid.Empty));
            Assert.False(SelbeVanine.ExistsPodskupinaKlic("P" + z.S, p));
            en.DeletePodskupina(p);
            Assert.DoesNotContain(en.GetPodskupinyList(), x => x.PodskupinaID == p);
        }

        [Fact]
        public void A_variants_parts_are_listed_and_removed()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddVlastnost("Šířka " + z.S, 2);
            // The variant gets a property before its parts are linked.
            en.AddVlastnost2Varianta(en.GetVlastnostiList().Single(v => v.Nazev == "Šířka " + z.S).VlastnostID, z.Varianta);
            en.AddDil2Varianta(z.Dil, z.Varianta);
            en.AddDil2Varianta(z.Dil2, z.Varianta);

            // the tab joins the links (quantity) with the parts (code, name)
            var vazby = en.GetDilyList(z.Varianta);
            // GetDilyList is overloaded: given a variant it returns the link rows (Dil, Mnozstvi,
            // Dily2VariantyID), and given a list of part IDs it returns the parts.
            var dily = en.GetDilyList(en.GetDilyIDList(z.Varianta));
            // AddDil2Varianta takes no quantity and each link comes back with 1.
            Assert.Equal(new[] { ("D1-" + z.S, 1m), ("D2-" + z.S, 1m) }, vazby.Join(dily, v => v.Dil, d => d.DilID, (v, d) => (d.Oznaceni, v.Mnozstvi)));

            en.DeleteDilVarianty(vazby[0].Dily2VariantyID);   // with the link's property slot
            Assert.Equal(z.Dil2, en.GetDilyList(z.Varianta).Single().Dil);
            // After one of the two part links is deleted, exactly one value row remains for the
            // variant.
            Assert.Single(en.GetHodnotyVarianty(z.Varianta));
            // With its only link gone, z.Dil counts as unused.
            Assert.False(en.IsDilUsed(z.Dil));

            Assert.False(en.IsVariantaInDoplnekUsed(z.Varianta));
            // An add-on that names the variant is enough to mark it as used in add-ons.
            en.AddDoplnek(z.Dil, 1, Guid.Empty, z.Varianta);
            Assert.True(en.IsVariantaInDoplnekUsed(z.Varianta));   // the tab refuses to delete it
        }

        [Fact]
        public void A_groups_dimension_limits_are_padded_to_eight_and_saved()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var g = Skupina(en, z, "L");
            // Even a group with no saved limits comes back with eight rows, Rozmer 0 through 7 in
            // order.
            var limity = en.GetLimitRozmery(g);
            Assert.Equal(Enumerable.Range(0, 8), limity.Select(l => (int)l.Rozmer));
            limity[0].MinHodnota = 300m;
            limity[0].MaxHodnota = 2500m;
            // The same list is saved, edited and saved again, so the second save sends row 0
            // unchanged together with row 1's new maximum.
            en.EditSkupinaTvaryLimitRozmery(g, limity);
            limity[1].MaxHodnota = 900m;
            en.EditSkupinaTvaryLimitRozmery(g, limity);   // a second save replaces the first

            limity = en.GetLimitRozmery(g);
            Assert.Equal(8, limity.Count);
            // Row 0 keeps 300 and 2500, row 1 has only its maximum 900 with a null minimum, and
            // row 7 was never set, so it stays null.
            Assert.Equal((300m, 2500m), (limity[0].MinHodnota.Value, limity[0].MaxHodnota.Value));
            Assert.Equal((null, 900m), (limity[1].MinHodnota, limity[1].MaxHodnota));
            Assert.Null(limity[7].MaxHodnota);
        }

        [Fact]
        public void Handles_are_variants_that_groups_use()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var g = Skupina(en, z, "K");
            // Arguments are name first, then key, as the lookup by Klic shows.
            en.AddVarianta("Klika " + z.S, "K" + z.S, "");
            var k = en.GetVariantyList().Single(v => v.Klic == "K" + z.S).VariantaID;
            // A new variant is offered as a handle until AddVarianta2Kliky registers it.
            Assert.Contains(en.GetVarianty2KlikyNotAssignedList(), v => v.VariantaID == k);
            en.AddVarianta2Kliky(k);
            Assert.DoesNotContain(en.GetVarianty2KlikyNotAssignedList(), v => v.VariantaID == k);
            var klika = en.GetVariantyKlikyList().Single(x => x.VariantaID == k);
            // KlicNazev is built as "[key] name".
            Assert.Equal("[K" + z.S + "] Klika " + z.S, klika.KlicNazev);

            // The group link takes the VariantaKlikyID of the handle row, not the variant's ID;
            // while the link exists, the variant counts as a used handle.
            en.AddVariantyKliky2Skupiny(klika.VariantaKlikyID, g, true, Guid.Empty);
            Assert.True(en.IsVarianta2KlikaUsed(k));
            // z.Varianta was never registered as a handle here.
            Assert.False(en.IsVarianta2KlikaUsed(z.Varianta));
            en.DeleteVariantyKliky2Skupiny(en.GetVariantyKliky2Skupiny(g).Single().VariantaKliky2SkupinyID);
            Assert.False(en.IsVarianta2KlikaUsed(k));
            // With its group link gone, the handle registration is removed.
            en.DeleteVarianta2Kliky(k);
            Assert.DoesNotContain(en.GetVariantyKlikyList(), x => x.VariantaID == k);
        }

        [Fact]
        public void Safety_values_refuse_a_value_that_exists_but_their_own()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddBezpecnost("RC2 " + z.S);
            en.AddBezpecnost("RC3 " + z.S);
            var rc2 = en.GetBezpecnostiList().Single(b => b.Hodnota == "RC2 " + z.S).BezpecnostID;
            // The lookup ignores case: "rc3…" matches "RC3…" even when rc2 is excluded.
            Assert.True(SelbeVanine.ExistsBezpecnostHodnota("rc3 " + z.S, rc2));
            // Passing rc2 leaves its own row out, so its own value in lower case is not reported.
            Assert.False(SelbeVanine.ExistsBezpecnostHodnota("rc2 " + z.S, rc2));   // its own value
            Assert.True(SelbeVanine.ExistsBezpecnostHodnota("rc2 " + z.S, Guid.Empty));
            // After the rename, rc2 is unused and is deleted, so among this test's rows only RC3
            // is left.
            en.EditBezpecnosti(rc2, "RC4 " + z.S);
            Assert.False(en.IsBezpecnostUsed(rc2));
            en.DeleteBezpecnost(rc2);
            Assert.Equal(new[] { "RC3 " + z.S }, en.GetBezpecnostiList().Where(b => b.Hodnota.EndsWith(z.S)).Select(b => b.Hodnota));
        }
    }
}
