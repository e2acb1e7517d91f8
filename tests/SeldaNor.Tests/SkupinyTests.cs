/*
 * Exercises groups through SelbeVanine: a group is copied with its subgroup links, property
 * values, handle variants and closures, the copy is deleted, and a group, its closures and its
 * handle variants are edited. Every test takes a new Zaklad and appends z.S to keys and names, so
 * the Single and EndsWith lookups see only that test's rows in the shared database. NovaSkupina is
 * the setup shared by the three smaller tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Groups with subgroups, their property values, variants, handle variants and closures:
    // copied and deleted whole (SelbeVanine.KopirovaniSkupiny.cs, .SeznamySkupin.cs, .UpravaSkupin.cs, .NettoCenyAVazby.cs, .KlikySkupin.cs, _Zavery.cs).
    [Collection("db")]
    public class SkupinyTests
    {
        static readonly Guid Obdelnik = new Guid("35b8e1bb-93e2-4c58-9206-34bb2748fa35");   // a shape the schema ships

        [Fact]
        public void A_group_is_copied_with_its_content_and_deleted()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddTypOtvirky("O" + z.S, null);
            var otvirka = en.GetTypyOtvirkyList().Single(t => t.Kod == "O" + z.S).TypOtvirkyID;
            // The true and 1 are the handle flag and handle placement that EditSkupiny later reads
            // back as Klika and UmisteniKliky.
            en.AddSkupiny("G" + z.S, "Skupina " + z.S, otvirka, true, 1, Obdelnik, "");
            Assert.True(SelbeVanine.ExistsSkupinaKlic("g" + z.S));   // the key is taken
            var g = en.GetSkupiny("G" + z.S).SkupinaID;
            en.AddPodskupina("Spodní " + z.S, "P1" + z.S);
            en.AddPodskupina("Horní " + z.S, "P2" + z.S);
            // Attached in key order, P1 before P2, and the assertion below expects that same order
            // back.
            foreach (var p in en.GetPodskupinyList().Where(p => p.Nazev.EndsWith(z.S)).OrderBy(p => p.Klic))
                en.AddPodskupina2Skupina(p.PodskupinaID, g);
            var ps = en.GetPodskupinyList(g);
            Assert.Equal(new[] { "P1" + z.S, "P2" + z.S }, ps.Select(p => p.Klic));
            en.AddVlastnost("Výška " + z.S, 2);
            var vl = en.GetVlastnostiList().Single(v => v.Nazev == "Výška " + z.S).VlastnostID;
            // The property goes on both subgroups, but only the first gets a value (600), so the
            // copy can show that a property without a value is left out.
            ps.ForEach(p => en.AddVlastnost2Podskupina(vl, p.PodskupinySkupinID));
            en.UpdateHodnotyPropPodskupinSkupin(new List<HodnotaPodskupinySkupin> { new HodnotaPodskupinySkupin(ps[0].PodskupinySkupinID, ps[0].PodskupinySkupinID, vl, "600") });
            // The variant is set on the first subgroup and the closure on the second: part z.Dil
            // with quantity 2 and no customer.
            en.AddVarianta2Podskupina(z.Varianta, ps[0].PodskupinySkupinID, true, Guid.Empty);
            en.AddVariantyKliky2Skupiny(z.Klika, g, true, Guid.Empty);
            en.AddZavery(g, z.Dil, ps[1].PodskupinySkupinID, 2, z.Varianta, Guid.Empty);
            Assert.Equal("600", en.GetHodnotyPodskupiny(g, ps[0].Podskupina).Single().Hodnota);

            // Kopirovat_Prepsat is used for structure, handles and closures alike, so all three
            // kinds are carried over to the copy.
            var ks = new KopirovatSkupinu { OriginalID = g, TargetKey = "K" + z.S, TargetName = "Kopie " + z.S, TargetPoznamka = "",
                KopieStruktury = ZpusobKopirovani.Kopirovat_Prepsat, KopieKlik = ZpusobKopirovani.Kopirovat_Prepsat, KopieZaveru = ZpusobKopirovani.Kopirovat_Prepsat };
            en.CopySkupina(ks);
            var k = en.GetSkupiny("K" + z.S);
            // CopySkupina fills ks.TargetID with the new group's ID, and the copy keeps the
            // source's opening type and shape.
            Assert.Equal((ks.TargetID, otvirka, (Guid?)Obdelnik), (k.SkupinaID, k.TypOtvirky.Value, k.Tvar));
            var kps = en.GetPodskupinyList(k.SkupinaID);
            // The copy links the same subgroups as the source, in the same order, rather than new
            // ones.
            Assert.Equal(ps.Select(p => p.Podskupina), kps.Select(p => p.Podskupina));
            Assert.Equal("600", en.GetPropDataPodskupinySkupiny(kps[0].PodskupinySkupinID).Single().Hodnota);
            Assert.Empty(en.GetPropDataPodskupinySkupiny(kps[1].PodskupinySkupinID));   // a property without a value is not copied
            Assert.Single(en.GetVariantyKliky2Skupiny(k.SkupinaID));
            Assert.Equal(2m, en.GetZaverList(k.SkupinaID).Single().Mnozstvi);

            // Deleting the copy also removes its subgroup links and closures, while the source
            // group stays whole.
            en.DeleteSkupina(k.SkupinaID);
            Assert.Null(en.GetSkupiny("K" + z.S));
            Assert.Empty(en.GetPodskupinyList(k.SkupinaID));
            Assert.Empty(en.GetZaverList(k.SkupinaID));
            Assert.Equal(2, en.GetPodskupinyList(g).Count);   // the source keeps its own
            Assert.Single(en.GetZaverList(g));
        }

        /// <summary>
        /// Creates an opening type and a group keyed from z.S, so it can run only once per Zaklad.
        /// </summary>
        static Guid NovaSkupina(SelbeVanine en, Zaklad z)
        {
            en.AddTypOtvirky("O" + z.S, null);
            en.AddSkupiny("G" + z.S, "Skupina " + z.S, en.GetTypyOtvirkyList().Single(t => t.Kod == "O" + z.S).TypOtvirkyID, true, 1, Obdelnik, "");
            return en.GetSkupiny("G" + z.S).SkupinaID;
        }

        // SkupinyEditWindow in edit mode
        [Fact]
        public void A_group_is_edited_with_its_message_and_note()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var g = NovaSkupina(en, z);
            Assert.True(SelbeVanine.ExistsSkupinaNazev("skupina " + z.S));   // the name is taken
            var s = en.GetSkupiny(g);
            // Changes the name, the handle flag (to false), the placement (to 2), the message and
            // the note, and keeps key, opening type and shape.
            en.EditSkupiny(g, s.Klic, "Skupina 2 " + z.S, s.TypOtvirky.Value, false, 2, s.Tvar.Value, Guid.Empty, "Pozor " + z.S, "Poznámka");
            s = en.GetSkupiny(g);
            Assert.Equal(("Skupina 2 " + z.S, false, 2, "Pozor " + z.S, "Poznámka"), (s.Nazev, s.Klika, s.UmisteniKliky, s.Hlaseni, s.Poznamka));
        }

        // ZaveryWindow with ZaveryEditWindow and its subgroup picker (first row "[-]": no subgroup)
        [Fact]
        public void A_groups_closures_are_added_edited_and_deleted_one_or_all()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var g = NovaSkupina(en, z);
            en.AddPodskupina("Spodní " + z.S, "P" + z.S);
            en.AddPodskupina2Skupina(en.GetPodskupinyList().Single(p => p.Klic == "P" + z.S).PodskupinaID, g);
            var ps = en.GetPodskupinyList(g).Single().PodskupinySkupinID;
            en.AddZavery(g, z.Dil, ps, 2, z.Varianta, Guid.Empty);
            // Guid.Empty means no subgroup, which the list shows as "[-]"; this closure belongs to
            // z.Zakaznik.
            en.AddZavery(g, z.Dil2, Guid.Empty, 1, z.Varianta, z.Zakaznik);
            // Sorting by part label puts D1 before D2, so zavery[1] is the customer's closure
            // edited below.
            var zavery = en.GetZaverList(g).OrderBy(x => x.DilOznaceni).ToList();
            Assert.Equal(new[] { ("D1-" + z.S, "P" + z.S, 2m, Guid.Empty), ("D2-" + z.S, "[-]", 1m, z.Zakaznik) },
                zavery.Select(x => (x.DilOznaceni, x.PodskupinaKlic, x.Mnozstvi, x.Zakaznik)));

            // Moves that closure to the subgroup, sets quantity 3 and makes it general.
            en.EditZavery(zavery[1].ZaveryID, g, z.Dil2, ps, 3, z.Varianta, Guid.Empty);
            var upraveny = en.GetZaverList(g).Single(x => x.ZaveryID == zavery[1].ZaveryID);
            Assert.Equal(("P" + z.S, 3m, Guid.Empty), (upraveny.PodskupinaKlic, upraveny.Mnozstvi, upraveny.Zakaznik));
            en.DeleteZaver(zavery[0].ZaveryID);
            Assert.Equal(zavery[1].ZaveryID, en.GetZaverList(g).Single().ZaveryID);
            en.AddZavery(g, z.Dil, ps, 1, z.Varianta, Guid.Empty);
            // Removes all the group's closures at once, including the one just added.
            en.DeleteZaverySkupiny(g);
            Assert.Empty(en.GetZaverList(g));
        }

        // KlikySkupinyWindow with KlikySkupinyEditWindow
        [Fact]
        public void A_groups_handles_keep_one_general_default()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var g = NovaSkupina(en, z);
            en.AddVarianta("Klika " + z.S, "K" + z.S, "");
            en.AddVarianta2Kliky(en.GetVariantyList().Single(v => v.Klic == "K" + z.S).VariantaID);
            var k = en.GetVariantyKlikyList().Single(x => x.Klic == "K" + z.S).VariantaKlikyID;
            // Passed as not default, yet stored as the default, because no general one exists yet.
            en.AddVariantyKliky2Skupiny(z.Klika, g, false, Guid.Empty);   // the first general one becomes the default
            en.AddVariantyKliky2Skupiny(k, g, false, z.Zakaznik);
            // With Guid.Empty as the ID to skip, the row just added is found as a duplicate.
            Assert.True(SelbeVanine.ExistsVariantyKliky2Skupiny(k, g, false, z.Zakaznik, Guid.Empty));
            var kliky = en.GetVariantyKliky2Skupiny(g);
            Assert.Equal(new[] { ("K" + z.S, false, z.Zakaznik), ("V" + z.S, true, Guid.Empty) }, kliky.Select(x => (x.VariantaKlikyKlic, x.Default, x.ZakaznikID)));
            Guid zakaznicka = kliky[0].VariantaKliky2SkupinyID, obecna = kliky[1].VariantaKliky2SkupinyID;
            Assert.False(SelbeVanine.ExistsVariantyKliky2Skupiny(k, g, false, z.Zakaznik, zakaznicka));   // not its own duplicate
            Assert.False(en.IsVariantyKlikyDefault(obecna));   // the only general one may go

            // Now z.Zakaznik is dropped and the row becomes the general default, which clears the
            // flag on the older general row (checked below).
            en.EditVariantyKliky2Skupiny(zakaznicka, k, true, Guid.Empty);   // made the general default
            var v = en.GetVariantaKliky2Skupiny(zakaznicka);
            Assert.Equal((k, true, Guid.Empty), (v.VariantaKliky, v.Vychozi, v.Zakaznik));
            Assert.False(en.GetVariantaKliky2Skupiny(obecna).Vychozi);
            // Now two general rows exist and this one is the default, so the check returns true,
            // where the single general default above gave false.
            Assert.True(en.IsVariantyKlikyDefault(zakaznicka));   // a default among two general ones is refused
            en.DeleteVariantyKliky2Skupiny(obecna);
            Assert.Equal(zakaznicka, en.GetVariantyKliky2Skupiny(g).Single().VariantaKliky2SkupinyID);
        }
    }
}
