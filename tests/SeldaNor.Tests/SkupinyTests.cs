using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Groups with subgroups, their property values, variants, handle variants and closures:
    // copied and deleted whole (SelbeVanine.2.cs, .2.2.cs, .7.cs, .9.cs, .29.cs, _Zavery.cs).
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
            en.AddSkupiny("G" + z.S, "Skupina " + z.S, otvirka, true, 1, Obdelnik, "");
            Assert.True(SelbeVanine.ExistsSkupinaKlic("g" + z.S));   // the key is taken
            var g = en.GetSkupiny("G" + z.S).SkupinaID;
            en.AddPodskupina("Spodní " + z.S, "P1" + z.S);
            en.AddPodskupina("Horní " + z.S, "P2" + z.S);
            foreach (var p in en.GetPodskupinyList().Where(p => p.Nazev.EndsWith(z.S)).OrderBy(p => p.Klic))
                en.AddPodskupina2Skupina(p.PodskupinaID, g);
            var ps = en.GetPodskupinyList(g);
            Assert.Equal(new[] { "P1" + z.S, "P2" + z.S }, ps.Select(p => p.Klic));
            en.AddVlastnost("Výška " + z.S, 2);
            var vl = en.GetVlastnostiList().Single(v => v.Nazev == "Výška " + z.S).VlastnostID;
            ps.ForEach(p => en.AddVlastnost2Podskupina(vl, p.PodskupinySkupinID));
            en.UpdateHodnotyPropPodskupinSkupin(new List<HodnotaPodskupinySkupin> { new HodnotaPodskupinySkupin(ps[0].PodskupinySkupinID, ps[0].PodskupinySkupinID, vl, "600") });
            en.AddVarianta2Podskupina(z.Varianta, ps[0].PodskupinySkupinID, true, Guid.Empty);
            en.AddVariantyKliky2Skupiny(z.Klika, g, true, Guid.Empty);
            en.AddZavery(g, z.Dil, ps[1].PodskupinySkupinID, 2, z.Varianta, Guid.Empty);
            Assert.Equal("600", en.GetHodnotyPodskupiny(g, ps[0].Podskupina).Single().Hodnota);

            var ks = new KopirovatSkupinu { OriginalID = g, TargetKey = "K" + z.S, TargetName = "Kopie " + z.S, TargetPoznamka = "",
                KopieStruktury = ZpusobKopirovani.Kopirovat_Prepsat, KopieKlik = ZpusobKopirovani.Kopirovat_Prepsat, KopieZaveru = ZpusobKopirovani.Kopirovat_Prepsat };
            en.CopySkupina(ks);
            var k = en.GetSkupiny("K" + z.S);
            Assert.Equal((ks.TargetID, otvirka, (Guid?)Obdelnik), (k.SkupinaID, k.TypOtvirky.Value, k.Tvar));
            var kps = en.GetPodskupinyList(k.SkupinaID);
            Assert.Equal(ps.Select(p => p.Podskupina), kps.Select(p => p.Podskupina));
            Assert.Equal("600", en.GetPropDataPodskupinySkupiny(kps[0].PodskupinySkupinID).Single().Hodnota);
            Assert.Empty(en.GetPropDataPodskupinySkupiny(kps[1].PodskupinySkupinID));   // a property without a value is not copied
            Assert.Single(en.GetVariantyKliky2Skupiny(k.SkupinaID));
            Assert.Equal(2m, en.GetZaverList(k.SkupinaID).Single().Mnozstvi);

            en.DeleteSkupina(k.SkupinaID);
            Assert.Null(en.GetSkupiny("K" + z.S));
            Assert.Empty(en.GetPodskupinyList(k.SkupinaID));
            Assert.Empty(en.GetZaverList(k.SkupinaID));
            Assert.Equal(2, en.GetPodskupinyList(g).Count);   // the source keeps its own
            Assert.Single(en.GetZaverList(g));
        }
    }
}
