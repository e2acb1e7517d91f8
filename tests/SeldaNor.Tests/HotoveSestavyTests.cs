/*
 * Tests the finished-assembly calls of SelbeVanine against the shared database of collection "db".
 * The first test gives two finished assemblies general property values and, for one, a
 * customer-specific value. It then places that assembly in a job position and checks that the
 * position read prefers the customer's value. It also checks that an assembly counts as used only
 * while a position refers to it. The second test saves an assembly-by-material tick table twice
 * and checks the stored rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Finished assemblies: their property values with customer values over the general ones, and
    // their materials (SelbeVanine.HotoveSestavy.cs, .ZakazkyAHodnotyHotovychSestav.cs, .DataPropHotoveSestavyPozice.cs, _HotovaSestava_Delete.cs,
    // _PropHotovychSestav_Queries.cs).
    [Collection("db")]
    public class HotoveSestavyTests
    {
        [Fact]
        public void Assembly_values_give_the_customers_value_over_the_general_one()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddHotovaSestava("H2" + z.S, "Hotová 2 " + z.S, z.Sestava);
            // The new assembly's ID is read back from the full list by its code.
            var h2 = en.GetHotoveSestavyList().Single(h => h.HOznaceni == "H2" + z.S).HSestavaID;
            en.AddVlastnost("A výška " + z.S, 2);
            en.AddVlastnost("B šířka " + z.S, 2);
            // Ordinal order puts "A výška…" before "B šířka…", so vl[0] is the height and vl[1]
            // the width; every index below relies on this.
            var vl = en.GetVlastnostiList().Where(v => v.Nazev.EndsWith(z.S)).OrderBy(v => v.Nazev, StringComparer.Ordinal).Select(v => v.VlastnostID).ToList();
            // z.HotovaSestava gets a general height of 1500, a general width of 900 and a width of
            // 1000 for z.Zakaznik only; h2 gets a general width of 700.
            Assert.True(en.UpdateHodnotyHotovychSestav(new List<HodnotaHotovychSestav> {
                new HodnotaHotovychSestav(Guid.NewGuid(), z.HotovaSestava, vl[0], "1500"),
                new HodnotaHotovychSestav(Guid.NewGuid(), z.HotovaSestava, vl[1], "900"),
                new HodnotaHotovychSestav(Guid.NewGuid(), z.HotovaSestava, vl[1], "1000", z.Zakaznik),
                new HodnotaHotovychSestav(Guid.NewGuid(), h2, vl[1], "700") }));
            // The single-value add gives h2 a general height too, so h2 ends with two general
            // values.
            Assert.True(en.AddHodnotaHotovychSestav(new HodnotaHotovychSestav(Guid.NewGuid(), h2, vl[0], "1400")));

            // The job is needed so that a position can refer to z.HotovaSestava, which also makes
            // that assembly count as used further down.
            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            var zakazka = en.GetZakazkyList(z.Zakaznik).Single().ZakazkaID;
            // HotSestava and Otvirani carry only their IDs; the empty handle and pin lists add no
            // per-wing rows.
            var pozice = en.AddPoziceZakazky(zakazka, new PoziceZakazkyStore { Oznaceni = "P1", HotSestava = new HotovaSestava { HSestavaID = z.HotovaSestava },
                Otvirani = new Otvirani { OtviraniID = z.Otvirani }, Mnozstvi = 1, Dorn = z.Dorn, Barva = z.Barva, TypSestavy = z.TypSestavy }, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            // Height has only the general 1500, and width has 900 in general but 1000 for this
            // customer, so the customer's 1000 wins: (A, 1500), (B, 1000).
            var hodnoty = en.GetDataPropHotoveSestavyEx(pozice, z.Zakaznik).OrderBy(h => h.VlastnostName, StringComparer.Ordinal).ToList();
            Assert.Equal(new[] { ("A výška " + z.S, "1500"), ("B šířka " + z.S, "1000") }, hodnoty.Select(h => (h.VlastnostName, h.Hodnota)));
            // The basic read takes no customer, so it returns the general 1500 and 900 and not the
            // customer's 1000.
            Assert.Equal(new[] { "1500", "900" }, en.GetBasicDataPropHotoveSestavy(z.HotovaSestava).OrderBy(h => h.Nazev, StringComparer.Ordinal).Select(h => h.Hodnota));
            // h2 has its general 1400 and 700 and no customer values, so asking for the customer
            // still yields two.
            Assert.Equal(2, en.GetDataPropHotoveSestavy(h2, z.Zakaznik).Count);

            Assert.True(en.IsHotovaSkupinaUsed(z.HotovaSestava));
            Assert.Equal("Z-" + z.S, en.GetHotovaSestavaZakazkyList(z.HotovaSestava).Single().Oznaceni);   // named when HotoveSestavyWindow refuses the delete
            Assert.False(en.IsHotovaSkupinaUsed(h2));
            // h2 has no position, so it can be deleted, and its property values go with it.
            en.DeleteHotovaSestava(h2);
            Assert.DoesNotContain(en.GetHotoveSestavyList(), h => h.HSestavaID == h2);
            Assert.Empty(en.GetDataPropHotoveSestavy(h2));
        }

        [Fact]
        public void Assembly_materials_are_replaced_from_the_table()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddMaterial("PVC " + z.S);
            en.AddMaterial("Dřevo " + z.S);
            // Keeps just the two new materials in the list's order, which is also the order of the
            // table's check columns.
            var materialy = en.getMaterialyList().Where(m => m.Material == "PVC " + z.S || m.Material == "Dřevo " + z.S).ToList();
            en.AddHotovaSestava("H2" + z.S, "Hotová 2 " + z.S, z.Sestava);
            var h2 = en.GetHotoveSestavyList().Single(h => h.HOznaceni == "H2" + z.S).HSestavaID;
            // Row values fill columns by position, so pvc lands in the column of materialy[0].
            // After the save with true, both cells of z.HotovaSestava are ticked whichever
            // material comes first.
            DataTable Tabulka(bool pvc)
            {
                var t = new DataTable();
                t.Columns.Add("HSID", typeof(Guid));
                materialy.ForEach(m => t.Columns.Add(m.Material, typeof(bool)));
                t.Rows.Add(z.HotovaSestava, pvc, true);
                t.Rows.Add(h2, false, false);
                return t;
            }
            en.SaveHotoveSestavy2Materialy(Tabulka(false), materialy);
            en.SaveHotoveSestavy2Materialy(Tabulka(true), materialy);   // the second save replaces the first

            var ulozene = en.GetHotoveSestavyMaterialyList().Where(m => materialy.Any(x => x.MaterialID == m.Material)).ToList();
            // Two assemblies times two materials: unticked cells are stored as well, with
            // AssignValue false, and the second save leaves no rows from the first.
            Assert.Equal(4, ulozene.Count);
            Assert.All(ulozene.Where(m => m.HotovaSestava == z.HotovaSestava), m => Assert.True(m.AssignValue));
            Assert.All(ulozene.Where(m => m.HotovaSestava == h2), m => Assert.False(m.AssignValue));

            en.DeleteHotovaSestava(h2);   // its ticks go with it
            Assert.DoesNotContain(en.GetHotoveSestavyMaterialyList(), m => m.HotovaSestava == h2);
        }
    }
}
