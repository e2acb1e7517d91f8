using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Variants with their parts, part data and properties; copy in one transaction, and delete
    // (SelbeVanine.cs, .3.cs, .8.cs, .9.cs).
    [Collection("db")]
    public class VariantyTests
    {
        [Fact]
        public void A_variant_with_parts_and_values_is_copied_whole_and_deleted()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddVlastnost("Šířka " + z.S, 2);
            en.AddVlastnost("Barevné " + z.S, 1);
            var vl = en.GetVlastnostiList().Where(v => v.Nazev.EndsWith(z.S)).Select(v => v.VlastnostID).ToList();
            vl.ForEach(v => en.AddVlastnost2Varianta(v, z.Varianta));
            en.AddDil2Varianta(z.Dil, z.Varianta);
            en.AddDil2Varianta(z.Dil2, z.Varianta);

            var data = en.GetHodnotyVarianty(z.Varianta);
            Assert.Equal(4, data.Count);   // one slot per part and property
            var d1 = data.First(d => d.Dil == z.Dil).Dily2VariantyID;
            en.UpdateHodnotyVariant(new List<HodnotaVariant> { new HodnotaVariant(d1, z.Varianta, z.Dil, vl[0], "800"), new HodnotaVariant(d1, z.Varianta, z.Dil, vl[1], "True") });
            Assert.Equal(new[] { "800", "True" }, en.GetHodnotyVarianty(z.Varianta).Where(d => d.Dily2VariantyID == d1).OrderBy(d => vl.IndexOf(d.Vlastnost)).Select(d => d.Hodnota));
            en.UpdateHodnotyPropVariant(new List<HodnotaVariant> { new HodnotaVariant(Guid.Empty, z.Varianta, Guid.Empty, vl[0], "1200") });
            Assert.Equal("1200", en.GetPropDataVarianty(z.Varianta).Single(p => p.Vlastnost == vl[0]).Hodnota);

            Assert.True(SelbeVanine.ExistsVariantaKlic("v" + z.S, Guid.Empty));   // the key is taken
            en.CopyVarianta("Kopie " + z.S, "K" + z.S, "", z.Varianta);
            en.CopyVarianta("Nic " + z.S, "N" + z.S, "", Guid.NewGuid());   // no such variant: nothing is kept
            var kopie = en.GetVariantyList().Where(v => v.Nazev.EndsWith(z.S)).Where(v => v.VariantaID != z.Varianta).Single();
            Assert.Equal("K" + z.S, kopie.Klic);
            Assert.Equal(new[] { z.Dil, z.Dil2 }.OrderBy(g => g), en.GetDilyIDList(kopie.VariantaID).OrderBy(g => g));
            Assert.Equal(4, en.GetHodnotyVarianty(kopie.VariantaID).Count);
            Assert.Equal(vl.OrderBy(g => g), en.GetPropDataVarianty(kopie.VariantaID).Select(p => p.Vlastnost).OrderBy(g => g));

            Assert.False(en.IsVariantaUsed(kopie.VariantaID));
            en.DeleteVarianta(kopie.VariantaID);
            Assert.DoesNotContain(en.GetVariantyList(), v => v.VariantaID == kopie.VariantaID);
            Assert.Empty(en.GetHodnotyVarianty(kopie.VariantaID));
            Assert.Equal(4, en.GetHodnotyVarianty(z.Varianta).Count);   // the source keeps its own
        }
    }
}
