/*
 * Exercises the part catalogue, part sets and accessories through SelbeVanine against the test
 * database, each test building its rows on a fresh Zaklad and reading them back through the list
 * and lookup methods. The first test changes the thread culture to show that number strings parse
 * with either decimal separator, and then restores it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Parts and part sets (SelbeVanine.DilyAHodnotyVariant.cs, .NettoCenyAVazby.cs, .UpravaDiluZakazky.cs, SelbeVanine_SadyDilu.cs).
    [Collection("db")]
    public class DilyTests
    {
        [Fact]
        public void Parts_are_added_edited_imported_and_deleted()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var kultura = CultureInfo.CurrentCulture;
            // The previous culture is restored in the finally block, so a failing assert cannot
            // leave later tests in the db collection running under this culture.
            CultureInfo.CurrentCulture = new CultureInfo("cs-CZ");   // the part window's numbers are Czech
            try
            {
                en.AddRabatovaSkupina("R" + z.S, 5m);
                var rabat = en.GetRabatoveSkupinyList().Single(r => r.Oznaceni == "R" + z.S).RabatovaSkupinaID;
                en.AddDruh("Kování " + z.S);
                var druh = en.getDruhyList().Single(d => d.Nazev == "Kování " + z.S).DruhID;
                // Under cs-CZ both "12.5" and "0,3" are read as decimals, and the assert below
                // expects 12.5 and 0.3.
                en.AddDil("X1-" + z.S, "Pant", rabat, "12.5", druh, "2", "ks", "0,3", Zaklad.Kusy);
                // This part has no discount group or kind and an empty quantity, and its price
                // ".5" has no leading digit but is read as 0.5.
                en.AddDil("X2-" + z.S, "Klika", Guid.Empty, ".5", Guid.Empty, "", "ks", "1", Zaklad.Kusy);
                // Guid.Empty excludes no part, and the lower-case code still matches, so the check
                // ignores case.
                Assert.True(SelbeVanine.ExistsDilKlic("x1-" + z.S, Guid.Empty));   // the code is taken

                var x1 = en.GetDilyList().Single(d => d.Oznaceni == "X1-" + z.S);
                // Passing the part's own ID excludes it, so its own code is not reported as taken.
                Assert.False(SelbeVanine.ExistsDilKlic("X1-" + z.S, x1.DilID));
                Assert.Equal((12.5m, 0.3m, 2m), (x1.Cena, x1.Hmotnost, x1.Mnozstvi.Value));
                en.AddOblibenaPolozka(z.Zakaznik, x1.DilID);
                var hodnoty = en.GetDilyHodnotyList(z.Zakaznik).Where(d => d.Oznaceni.EndsWith(z.S)).ToList();
                // The values list comes sorted by code, so X1 is at index 2, after D1 and D2.
                Assert.Equal(new[] { "D1-" + z.S, "D2-" + z.S, "X1-" + z.S, "X2-" + z.S }, hodnoty.Select(d => d.Oznaceni));
                var h1 = hodnoty[2];
                // The joined values carry the discount group's code and its rate 5, the kind's
                // name, and the favourite flag set just above.
                Assert.Equal(("R" + z.S, 5m, "Kování " + z.S, true), (h1.RabatovaSkupinaOznaceni, h1.Rabat.Value, h1.DruhNazev, h1.Oblibeny));
                Assert.Equal(0.5m, hodnoty[3].Cena);

                CultureInfo.CurrentCulture = new CultureInfo("en-US");   // a decimal point reads "13,9" the same
                var metry = new Guid("c0000000-0000-0000-0000-000000000002");   // "m" in the schema
                en.EditDil(x1.DilID, "X1-" + z.S, "Pant 2", rabat, "13,9", druh, "2.5", "m", "0.4", metry);
                Assert.Equal((metry, 2.5m), (en.GetDil(x1.DilID).Jednotka, en.GetDil(x1.DilID).Mnozstvi));   // the unit picked and a quantity in metres are kept
                // The import matches parts by code, not by ID: X2 is updated in place and X3 is
                // added, which gives three X parts priced 13.9, 7 and 3.
                en.ImportDily(new List<Dily> {
                    new Dily { DilID = Guid.NewGuid(), Oznaceni = "X2-" + z.S, Nazev = "Klika nová", Cena = 7m, Hmotnost = 1m, Jednotka = Zaklad.Kusy },
                    new Dily { DilID = Guid.NewGuid(), Oznaceni = "X3-" + z.S, Nazev = "Rozeta", Cena = 3m, Hmotnost = 1m, Jednotka = Zaklad.Kusy } });
                var dily = en.GetDilyList().Where(d => d.Oznaceni.StartsWith("X")).Where(d => d.Oznaceni.EndsWith(z.S)).OrderBy(d => d.Oznaceni).ToList();
                Assert.Equal(new[] { 13.9m, 7m, 3m }, dily.Select(d => d.Cena));

                Assert.False(en.IsDilUsed(dily[2].DilID));
                // Linking X2 to a variant makes it count as used, while X3 stays unlinked and is
                // then deleted.
                en.AddDil2Varianta(dily[1].DilID, z.Varianta);
                Assert.True(en.IsDilUsed(dily[1].DilID));
                en.DeleteDil(dily[2].DilID);
                Assert.Null(en.GetDil(dily[2].DilID));
            }
            finally { CultureInfo.CurrentCulture = kultura; }
        }

        [Fact]
        public void Part_sets_are_filled_read_added_to_a_job_and_deleted()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var sada = en.AddSadyDilu("Sada " + z.S, z.Zakaznik);
            Assert.True(SelbeVanine.ExistsSadyDilu("sada " + z.S, Guid.Empty));   // the name is taken
            Assert.False(SelbeVanine.ExistsSadyDilu("Sada " + z.S, sada));
            en.AddDil2SadaDilu(sada, z.Dil2, 3);
            en.AddDil2SadaDilu(sada, z.Dil, 2);
            var obsah = en.GetDataSadyDiluList(sada);
            // D2 was added before D1, yet the contents come back ordered by part code, each with
            // its count.
            Assert.Equal(new[] { ("D1-" + z.S, 2), ("D2-" + z.S, 3) }, obsah.Select(d => (d.OznaceniDilu, d.Pocet)));
            Assert.All(obsah, d => Assert.Equal("Sada " + z.S, d.NazevSady));
            en.AddSadyDilu("Společná " + z.S, Guid.Empty);   // SadyDiluListWindow's ShowAll adds the shared sets
            // This list holds only the customer's own sets, while the all-list also holds the set
            // with no customer, so "Společná" appears only there.
            Assert.Equal(new[] { "Sada " + z.S }, en.GetSadyDiluList(z.Zakaznik).Select(s => s.Nazev));
            Assert.Equal(new[] { "Sada " + z.S, "Společná " + z.S }, en.GetSadyDiluAllList(z.Zakaznik).Where(s => s.Nazev.EndsWith(z.S)).Select(s => s.Nazev));

            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            var zakazka = en.GetZakazkyList(z.Zakaznik).Single().ZakazkaID;
            en.AddSadaDilu(zakazka, sada);
            // Adding the set to the job prices its contents: 2 × 150 for D1 plus 3 × 40 for D2
            // gives 420.
            Assert.Equal(2 * 150m + 3 * 40m, en.GetZakazka(zakazka).Cena);

            // obsah[0] is the D1 row, so one row, D2, is left.
            en.DeleteDataSadyDilu(obsah[0].Dil2SadaDiluID);
            Assert.Single(en.GetDataSadyDiluList(sada));
            en.DeleteSadaDilu(sada);
            Assert.DoesNotContain(en.GetSadyDiluList(z.Zakaznik), s => s.SadaDiluID == sada);
        }

        [Fact]
        public void Accessories_are_listed_with_their_part_and_variant_edited_and_deleted()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddDoplnek(z.Dil2, 2, z.Zakaznik, z.Varianta);
            en.AddDoplnek(z.Dil, 1, Guid.Empty, z.Varianta);
            var doplnky = en.GetVWDoplnkyList().Where(d => d.VariantaKlic == "V" + z.S).ToList();
            // Accessories are listed by part code, and each keeps the type number and customer it
            // was added with, Guid.Empty for D1.
            Assert.Equal(new[] { ("D1-" + z.S, 1, Guid.Empty), ("D2-" + z.S, 2, z.Zakaznik) }, doplnky.Select(d => (d.DilOznaceni, d.TypDoplnku, d.Zakaznik)));
            Assert.All(doplnky, d => Assert.Equal("Varianta " + z.S, d.VariantaNazev));
            en.EditDoplnek(doplnky[1].DoplnkyID, z.Dil2, 1, Guid.Empty, z.Varianta);   // DoplnkyEditWindow in edit mode
            en.DeleteDoplnek(doplnky[0].DoplnkyID);
            // Only the edited D2 row remains, now with type 1 and no customer.
            Assert.Equal((doplnky[1].DoplnkyID, 1, Guid.Empty), en.GetVWDoplnkyList().Where(d => d.VariantaKlic == "V" + z.S).Select(d => (d.DoplnkyID, d.TypDoplnku, d.Zakaznik)).Single());
        }
    }
}
