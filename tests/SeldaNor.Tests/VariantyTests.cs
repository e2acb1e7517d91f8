/*
 * Builds a variant from Zaklad's two parts plus two new properties, fills per-part values,
 * variant-level values and a quantity, then copies it twice and deletes one copy. Each copy must
 * carry the same parts, quantities and values, held in rows of its own. A copy from an unknown
 * variant must throw and leave nothing behind. The source variant is checked last to keep its four
 * value slots after the delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Variants with their parts, part data and properties; copy in one transaction, and delete
    // (SelbeVanine.cs, .DilyAHodnotyVariant.cs, .SestavyATypySestav.cs, .NettoCenyAVazby.cs).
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
            // Two parts times two properties gives four slots, one per pair.
            Assert.Equal(4, data.Count);   // one slot per part and property
            var d1 = data.First(d => d.Dil == z.Dil).Dily2VariantyID;
            en.UpdateHodnotyVariant(new List<HodnotaVariant> { new HodnotaVariant(d1, z.Varianta, z.Dil, vl[0], "800"), new HodnotaVariant(d1, z.Varianta, z.Dil, vl[1], "True") });
            Assert.Equal(new[] { "800", "True" }, en.GetHodnotyVarianty(z.Varianta).Where(d => d.Dily2VariantyID == d1).OrderBy(d => vl.IndexOf(d.Vlastnost)).Select(d => d.Hodnota));
            // Variant-level values pass Guid.Empty for the row and part ids and are read back
            // through GetPropDataVarianty, not GetHodnotyVarianty.
            en.UpdateHodnotyPropVariant(new List<HodnotaVariant> { new HodnotaVariant(Guid.Empty, z.Varianta, Guid.Empty, vl[0], "1200") });
            Assert.Equal("1200", en.GetPropDataVarianty(z.Varianta).Single(p => p.Vlastnost == vl[0]).Hodnota);
            // Only the first part's quantity changes, to 2.5; the second keeps 1, and each copy
            // must repeat both.
            en.UpdateDilyVariantMnozstvi(new List<GuidDecimal> { new GuidDecimal(d1, 2.5m) });

            Assert.True(SelbeVanine.ExistsVariantaKlic("v" + z.S, Guid.Empty));   // the key is taken
            en.CopyVarianta("Kopie " + z.S, "K" + z.S, "", z.Varianta);
            en.CopyVarianta("Kopie 2 " + z.S, "K2" + z.S, "", z.Varianta);   // a second copy takes new keys too
            // Copying from a random Guid must throw. The "Nic" name also ends in S, so the count
            // of exactly two copies below shows no partial copy stays behind.
            Assert.ThrowsAny<Exception>(() => en.CopyVarianta("Nic " + z.S, "N" + z.S, "", Guid.NewGuid()));   // no such variant: nothing is kept
            // Ordering by key length puts K before K2, since both end in the same S.
            var kopie = en.GetVariantyList().Where(v => v.Nazev.EndsWith(z.S)).Where(v => v.VariantaID != z.Varianta).OrderBy(v => v.Klic.Length).ToList();
            Assert.Equal(new[] { "K" + z.S, "K2" + z.S }, kopie.Select(k => k.Klic));
            // Ids of the source's value rows, with Guid.Empty ones left out, so the check below
            // compares only real rows.
            var zdroj = en.GetHodnotyVarianty(z.Varianta).Select(d => d.HodnotaVlastnosti).Concat(en.GetPropDataVarianty(z.Varianta).Select(p => p.HodnotaVlastnosti)).Where(g => g != Guid.Empty).ToList();
            foreach (var k in kopie)
            {
                Assert.Equal(new[] { (z.Dil, 2.5m), (z.Dil2, 1m) }.OrderBy(d => d.Item1), en.GetDilyList(k.VariantaID).Select(d => (d.Dil, d.Mnozstvi)).OrderBy(d => d.Item1));
                var data2 = en.GetHodnotyVarianty(k.VariantaID);
                Assert.Equal(4, data2.Count);
                Assert.Equal(new[] { "800", "True" }, data2.Where(d => d.Dil == z.Dil).OrderBy(d => vl.IndexOf(d.Vlastnost)).Select(d => d.Hodnota));
                var prop = en.GetPropDataVarianty(k.VariantaID);
                Assert.Equal(vl.OrderBy(g => g), prop.Select(p => p.Vlastnost).OrderBy(g => g));
                Assert.Equal("1200", prop.Single(p => p.Vlastnost == vl[0]).Hodnota);
                // the copy's values are its own rows, not the source's
                Assert.DoesNotContain(data2.Select(d => d.HodnotaVlastnosti).Concat(prop.Select(p => p.HodnotaVlastnosti)), g => zdroj.Contains(g));
            }

            // A copy nothing refers to is not in use and may be deleted; its values go with it.
            Assert.False(en.IsVariantaUsed(kopie[0].VariantaID));
            en.DeleteVarianta(kopie[0].VariantaID);
            Assert.DoesNotContain(en.GetVariantyList(), v => v.VariantaID == kopie[0].VariantaID);
            Assert.Empty(en.GetHodnotyVarianty(kopie[0].VariantaID));
            Assert.Equal(4, en.GetHodnotyVarianty(z.Varianta).Count);   // the source keeps its own
        }
    }
}
