/*
 * Tests SelbeVanine's discount groups and net prices against the shared test database. It imports
 * them from in-memory lists and from spreadsheets, imports again over existing rows, and checks
 * the price a customer gets for a part. Each test makes its own Zaklad and puts its S suffix into
 * names, so its assertions can pick out its own rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Net prices and discount groups: the list imports, the spreadsheet imports of the customer
    // window (Data/*.xlsx) and the price a customer gets (SelbeVanine.NettoCenyAVazby.cs, .RabatoveSkupiny.cs, SelbeVanineMain.cs).
    [Collection("db")]
    public class CenyTests
    {
        [Fact]
        public void Discount_groups_and_net_prices_are_imported_from_lists_and_priced()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            // R1 exists before the imports, so a later import that carries R1's ID is matched to
            // this row.
            en.AddRabatovaSkupina("R1" + z.S, 5m);
            Guid Id(string oznaceni) => en.GetRabatoveSkupinyList().Single(r => r.Oznaceni == oznaceni + z.S).RabatovaSkupinaID;
            RabatoveSkupiny Rs(string oznaceni, decimal rabat, Guid? id = null) => new RabatoveSkupiny { RabatovaSkupinaID = id ?? Guid.NewGuid(), Oznaceni = oznaceni + z.S, Rabat = rabat };

            // Without a customer the import sets the groups' own rates, R1 becomes 7 and R2 is
            // added at 3.
            en.ImportRabatoveSkupiny(new List<RabatoveSkupiny> { Rs("R1", 7m), Rs("R2", 3m) });
            Assert.Equal(new[] { 7m, 3m }, en.GetRabatoveSkupinyList().Where(r => r.Oznaceni.EndsWith(z.S)).Select(r => r.Rabat));

            // With a customer, R1 comes with its existing ID and R3 is new. The 4 given for R3
            // becomes that customer's rate, not the group's own rate.
            en.ImportRabatoveSkupiny(new List<RabatoveSkupiny> { Rs("R1", 10m, Id("R1")), Rs("R3", 4m) }, z.Zakaznik);
            Assert.Equal(0m, en.GetRabatoveSkupinyList().Single(r => r.Oznaceni == "R3" + z.S).Rabat);   // a new group's own rate stays 0
            // A second import for the same customer moves R1 to 15 and adds R4. R3 is absent from
            // this list but keeps its 4, so the customer's list ends up with three groups.
            en.ImportRabatoveSkupiny(new List<RabatoveSkupiny> { Rs("R1", 15m, Id("R1")), Rs("R4", 6m) }, z.Zakaznik);
            Assert.Equal(new[] { ("R1" + z.S, 15m), ("R3" + z.S, 4m), ("R4" + z.S, 6m) }, en.GetRabatoveSkupinyList(z.Zakaznik).Select(r => (r.Oznaceni, r.Rabat)));

            // Putting the first part into R1 makes its price depend on R1's rates.
            using (var e = new SeldaNorEntities()) { e.Dily.Find(z.Dil).RabatovaSkupina = Id("R1"); e.SaveChanges(); }
            // The first code ends in a space, and the second names a code the shown test gives to
            // no part; both rows are stored, as the count of 2 shows.
            en.ImportNettoCeny(new List<NettoCeny> {
                new NettoCeny { NettoCenyID = Guid.NewGuid(), Zakaznik = z.Zakaznik, OznaceniDilu = "D2-" + z.S + " ", Cena = 33m },
                new NettoCeny { NettoCenyID = Guid.NewGuid(), Zakaznik = z.Zakaznik, OznaceniDilu = "X-" + z.S, Cena = 9m } });
            Assert.Equal(2, en.GetNettoCenyList(z.Zakaznik).Count);
            // Dil2 gets the 33 row even though its stored code has a trailing space. Dil has no
            // net price, so its price comes from 150: 150 × 1.15 = 172.5 for this customer and 150
            // × 1.07 = 160.5 for another.
            Assert.Equal(33m, en.GetNettoCena(z.Dil2, z.Zakaznik));     // the net price
            Assert.Equal(172.5m, en.GetNettoCena(z.Dil, z.Zakaznik));   // 150 with the customer's 15 % on R1
            Assert.Equal(160.5m, en.GetNettoCena(z.Dil, new Zaklad().Zakaznik));   // another customer: the group's own 7 %
        }

        [Fact]
        public void Net_prices_and_discount_groups_are_imported_from_spreadsheets()
        {
            var z = new Zaklad();
            var z2 = new Zaklad();
            var en = new SelbeVanine();
            string Soubor(string jmeno) => Path.Combine(AppContext.BaseDirectory, "Data", jmeno);

            en.ImportNettoCeny(Soubor("NettoCeny.xlsx"), z.Zakaznik);   // its row without a part code is left out
            // Sorted by code before comparing; the part names are read from the sheet too.
            Assert.Equal(new[] { ("XLS-1", 120.5m, "Profil"), ("XLS-2", 80m, "Těsnění") },
                en.GetNettoCenyList(z.Zakaznik).OrderBy(c => c.OznaceniDilu).Select(c => (c.OznaceniDilu, c.Cena, c.Nazev)));

            en.ImportRabatoveSkupiny(Soubor("RabatoveSkupiny.xlsx"), z.Zakaznik);
            en.ImportRabatoveSkupiny(Soubor("RabatoveSkupiny.xlsx"), z2.Zakaznik);   // the groups exist by now
            // For the second customer the sheet's rates apply, including the negative −5. Both
            // customers list the same group IDs, and only one XLS-A row exists in the whole
            // database, so the second import reused the groups instead of adding new ones.
            Assert.Equal(new[] { ("XLS-A", 12m), ("XLS-B", -5m) }, en.GetRabatoveSkupinyList(z2.Zakaznik).Select(r => (r.Oznaceni, r.Rabat)));
            Assert.Equal(en.GetRabatoveSkupinyList(z.Zakaznik).Select(r => r.RabatovaSkupinaID), en.GetRabatoveSkupinyList(z2.Zakaznik).Select(r => r.RabatovaSkupinaID));
            Assert.Single(en.GetRabatoveSkupinyList(), r => r.Oznaceni == "XLS-A");
        }

        [Fact]
        public void A_sheet_of_many_discount_groups_is_imported_and_imported_again()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            string soubor = Path.Combine(Path.GetTempPath(), "Rabaty" + z.S + ".xlsx");
            void Zapis(int rabat)   // the sheet of RabatoveSkupiny.xlsx with 20 groups
            {
                // Copies the test sheet to a temp file and swaps its first worksheet for a header
                // row plus 20 rows, M10 to M29, each with a rate of its number plus rabat. The
                // cells are inline strings, so the copied shared-string table is never read for
                // them.
                File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "RabatoveSkupiny.xlsx"), soubor, true);
                using (var zip = ZipFile.Open(soubor, ZipArchiveMode.Update))
                {
                    zip.GetEntry("xl/worksheets/sheet1.xml").Delete();
                    using (var w = new StreamWriter(zip.CreateEntry("xl/worksheets/sheet1.xml").Open()))
                        w.Write("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData><row><c t=\"inlineStr\"><is><t>Označení</t></is></c></row>"
                            + string.Concat(Enumerable.Range(10, 20).Select(i => $"<row><c t=\"inlineStr\"><is><t>M{i}-{z.S}</t></is></c><c><v>{i + rabat}</v></c></row>")) + "</sheetData></worksheet>");
                }
            }

            Zapis(0);
            en.ImportRabatoveSkupiny(soubor, z.Zakaznik);   // new groups
            Zapis(1);
            en.ImportRabatoveSkupiny(soubor, z.Zakaznik);   // the same groups at new rates
            File.Delete(soubor);
            // After Zapis(1) the rates are 11 to 30. The customer's list must hold exactly these
            // 20, so the second import updated every group and added none.
            Assert.Equal(Enumerable.Range(11, 20).Select(i => (decimal)i), en.GetRabatoveSkupinyList(z.Zakaznik).Select(r => r.Rabat));
        }
    }
}
