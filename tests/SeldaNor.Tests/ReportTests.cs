/*
 * Renders each PDF report into a temporary folder and reads its text back with PdfPig to look for
 * expected strings. Both the PDF text and the expected strings have all whitespace removed, so
 * line breaks and spacing in the layout do not affect a match. The position reports are fed with
 * ED* objects that Pozice<T> builds in memory, using two sashes with fixed sizes and parts. The
 * order sheet and the properties overview are given records made through SelbeVanine or the
 * context, tagged with a random six-character suffix. The variant reports run on entity objects
 * built in the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MelraTo;
using SeldaNor.ExportEng;
using SelbeVan;
using SelbeVan.ReportModel;
using UglyToad.PdfPig;
using Xunit;

namespace SeldaNor.Tests
{
    // PDF reports (SeldaNorExportEng). The reports of a position (production sheet, price list, position list)
    // get their sashes from ExportEngine.GetRozmeryData, whose shapes are WPF types: here they run
    // on ED* data built in the test; the order sheet and the properties overview go through the
    // engine on data made through SelbeVanine.
    [Collection("db")]
    public class ReportTests
    {
        /// <summary>
        /// All reports go into one folder under the temp path; fixed file names mean a rerun
        /// overwrites the earlier output.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "SeldaNorReports");

        public ReportTests()
        {
            // Directory.CreateDirectory does nothing when the folder already exists, so each test
            // instance can call it.
            Directory.CreateDirectory(Dir);
        }

        /// <summary>Text všech stránek PDF bez mezer.</summary>
        static string PdfText(string path)
        {
            // If the report wrote no file there, the test fails with the path as its message.
            Assert.True(File.Exists(path), path);
            using (var pdf = PdfDocument.Open(path))
                return Regex.Replace(string.Concat(pdf.GetPages().Select(p => p.Text)), @"\s", "");
        }

        static void AssertTexts(string path, params string[] texts)
        {
            string text = PdfText(path);
            foreach (var t in texts)
                Assert.Contains(Regex.Replace(t, @"\s", ""), text);
        }

        /// <summary>
        /// A sash with rows for width, height and perimeter 2 × (width + height); for 800 × 1200
        /// that gives 4000, which the production sheet test checks is not printed.
        /// </summary>
        static KridloEditData Kridlo(Guid skupina, string nazev, double sirka, double vyska)
        {
            var k = new KridloEditData { Skupina = skupina, SkupinaNazev = nazev };
            k.Rozmery.Add(new KERozmer("Šířka") { Hodnota = sirka });
            k.Rozmery.Add(new KERozmer("Výška") { Hodnota = vyska });
            k.Rozmery.Add(new KERozmer("Obvod", false, true) { Hodnota = 2 * (sirka + vyska) });
            return k;
        }

        static DilyPoziceExportInfo Dil(string oznaceni, string nazev, short kridlo, decimal mnozstvi, decimal cena)
        {
            // MnozstviVL is set equal to Mnozstvi and the unit is always "ks".
            return new DilyPoziceExportInfo { Oznaceni = oznaceni, Nazev = nazev, Kridlo = kridlo, Mnozstvi = mnozstvi, MnozstviVL = mnozstvi, Cena = cena, MernaJednotka = "ks" };
        }

        /// <summary>
        /// Random IDs are enough here: they only have to match between the sashes and the EDSkupiny
        /// rows of the position list test.
        /// </summary>
        static readonly Guid SkupinaA = Guid.NewGuid(), SkupinaB = Guid.NewGuid();

        /// <summary>Pozice o dvou křídlech, jak ji plní ExportEngine.</summary>
        static T Pozice<T>() where T : EDPozice, new()
        {
            // Three sets with opening L and alternation "střídavé"; the production sheet prints
            // sash 2 with opening P.
            var p = new T { Zakazka = "Z-100", CisloPozice = "1", OznaceniPozice = "Okno kuchyň", Mnozstvi = "3", Sestava = "HS1 / Dvoukřídlé", Otvirka = "L", Krytka = "Ano", Zalamovani = "střídavé", PoznamkaZakazky = "", PoznamkaPozice = "" };
            p.Kridla.Add(Kridlo(SkupinaA, "Skupina A", 800, 1200));
            p.Kridla.Add(Kridlo(SkupinaB, "Skupina B", 600, 1200));
            // Sash 0 holds two D1 lines of 2 and 3 pieces at 10 each, and sash 1 holds one D2 at
            // 150.
            p.Dily.AddRange(new[] { Dil("D1", "Pant", 0, 2, 10), Dil("D1", "Pant", 0, 3, 10), Dil("D2", "Klika", 1, 1, 150) });
            return p;
        }

        static void Otvirani(string hodnota)
        {
            // Adds an opening row with this value only when none exists, so tests sharing the
            // database do not add it twice.
            var en = new SelbeVanine();
            if (!en.GetOtviraniList().Any(o => o.Hodnota == hodnota))
                en.AddOtvirani(hodnota);
        }

        [Fact]
        public void Vyrobni_list_has_a_page_per_sash_with_its_parts_summed()
        {
            Otvirani("L");
            var report = new ExportReport { ExportPath = Dir };
            report.CreateDocument(new DocInfo { Title = "Výrobní list" });
            report.Export(Pozice<EDPozice>());
            // GeneratePDF returns the full path of the file written under ExportPath.
            string path = report.GeneratePDF("vyrobni.pdf");

            // One page per sash, and Pozice has two sashes.
            using (var pdf = PdfDocument.Open(path))
                Assert.Equal(2, pdf.NumberOfPages);
            // Křídlo 1: D1 2 + 3 ks v jednom řádku; křídlo 2 otvírá střídavě na druhou stranu.
            AssertTexts(path, "Kování křídel - Výrobní list", "Z-100", "Okno kuchyň", "Skupina A", "Šířka: 800 [mm]", "Otvírka: L", "Krytka: Ano",
                "5 [ks]", "Počet položek: 1", "Počet dílů: 5", "Skupina B", "Otvírka: P", "Klika");
            // The perimeter row of each sash is left out of the sheet.
            Assert.DoesNotContain("Obvod", PdfText(path));
        }

        [Fact]
        public void Cenovy_list_prices_the_sashes_and_all_sets()
        {
            Otvirani("L");
            var report = new ExportCenovyListReport { ExportPath = Dir };
            report.CreateDocument(new DocInfo { Title = "Cenový list" });
            // The second argument is the job-level amount that appears in the job total.
            report.Export(Pozice<EDCeny>(), 1000);
            string path = report.GeneratePDF("cenovy.pdf");

            // Sada: 2×10 + 3×10 + 1×150 = 200, tři sady 600, zakázka 1000 + 600.
            Assert.Equal(600, report.TotalPozSum);
            // Expected money strings use the cs-CZ culture, so the test does not depend on the
            // machine's culture.
            var cs = System.Globalization.CultureInfo.CreateSpecificCulture("cs-CZ");
            // "20.00" is the D1 line of 2 pieces at 10, and "150.00" is the D2 line.
            AssertTexts(path, "Kování křídel - Cenový list", "Cena", "20.00", "150.00", "Cena jedné sestavy:" + 200d.ToString("C", cs),
                "Cena všech sestav:" + 600d.ToString("C", cs), "Cena za zakázku:" + 1600d.ToString("C", cs));
        }

        [Fact]
        public void Seznam_pozic_lists_positions_with_their_groups()
        {
            var pozice = Pozice<EDPoziceEx>();
            // Printed with two decimals through F2 in the current culture, as the expected string
            // is built.
            pozice.Cena = 1234.5;
            // SkupinaID ties each group row to the sash with the same ID.
            pozice.Skupiny.Add(new EDSkupiny { SkupinaID = SkupinaA, Klic = "S1", Nazev = "Skupina A", Otvirka = "L", Krytka = "Ano" });
            pozice.Skupiny.Add(new EDSkupiny { SkupinaID = SkupinaB, Klic = "S2", Nazev = "Skupina B", Otvirka = "P", Krytka = "Ano" });
            var data = new EDSeznamPozic { CisloZakazky = "Z-100", ProfilovySystem = "Profil 70", Zakaznik = "Stavby s.r.o." };
            data.Pozice.Add(pozice);

            var report = new ExportSeznamPozicReport { ExportPath = Dir };
            report.CreateDocument(new DocInfo { Title = "Seznam pozic" });
            report.Export(data);
            // Groups are printed as "Klic / Nazev".
            AssertTexts(report.GeneratePDF("seznam.pdf"), "Kování křídel - Seznam pozic a křídel", "Profil 70", "Stavby s.r.o.", "Okno kuchyň",
                "Cena pozice:" + 1234.5.ToString("F2"), "S1 / Skupina A", "S2 / Skupina B", "Šířka", "800", "Otvírka: P");
        }

        [Fact]
        public void Sumarizacni_list_sums_the_parts_of_all_positions()
        {
            var data = new EDSumar { Zakazka = "Z-100" };
            // All parts carry Kridlo -1 and D1 appears twice, at 2 and 3 pieces.
            data.Dily.AddRange(new[] { Dil("D1", "Pant", -1, 2, 10), Dil("D2", "Klika", -1, 1, 150), Dil("D1", "Pant", -1, 3, 10) });
            var report = new ExportSumarReport { ExportPath = Dir };
            report.CreateDocument(new DocInfo { Title = "Sumář" });
            report.Export(data);
            string text = PdfText(report.GeneratePDF("sumar.pdf"));
            Assert.Contains("Kováníkřídel-Sumarizačnílist", text);
            // The two D1 lines merge into 5 pieces and D2 stays at 1, so no line shows 2 pieces.
            Assert.Contains("5[ks]D1Pant", text);
            Assert.Contains("1[ks]D2Klika", text);
            Assert.DoesNotContain("2[ks]", text);
        }

        [Fact]
        public void Varianty_dilu_and_skupiny_varianty()
        {
            var spec = new ExportEngineSpec { ExportDir = Dir, UserName = "Tester" };
            var dil = new Dily { Oznaceni = "D7", Nazev = "Závěs" };
            // Returns the path of the written PDF.
            string dilPath = spec.VariantyDilu2PDF(dil, new List<Varianty> { new Varianty { Klic = "V1", Nazev = "Bílá" }, new Varianty { Klic = "V2", Nazev = "Hnědá" } });
            // The part report does not take ExportDir: it goes to the working directory.
            AssertTexts(dilPath, "Varianty obsahující díl D7 - Závěs", "V1", "Bílá", "V2", "Hnědá", "Počet položek: 2");

            var skupiny = new List<PodskupinaSkupiny> { new PodskupinaSkupiny { SkupinaKlic = "S1", SkupinaNazev = "Okno", PodskupinaKlic = "P1", PodskupinaNazev = "Panty" } };
            // As VariantScupinyListWindow prints it: Word gives the PDF in ExportDir.
            string klic = "V" + Guid.NewGuid().ToString("N").Substring(0, 6);
            spec.PrintSkupinyVariant(new Varianty { Klic = klic, Nazev = "Bílá" }, skupiny, FormatExportSestavy.Word);
            AssertTexts(Path.Combine(Dir, "SkupinyVarianty" + klic + ".pdf"), "Skupiny obsahující Variantu " + klic + " - Bílá", "S1", "Okno", "Počet položek: 1");
        }

        [Fact]
        public void Objednavkovy_list_is_printed_and_exported_from_the_order()
        {
            var en = new SelbeVanine();
            // The tag makes names unique per run, so lookups by name find exactly one row even in
            // a reused database.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var zak = new Zakaznik { Nazev = "Stavby " + tag, CisloOdberatele = 42, ICO = "12345678", DIC = "CZ12345678" };
            zak.Adresy.Add(new Adresa { TypAdresy = 0, Ulice = "Dlouhá 1", Mesto = "Brno", PSC = "60200", Zeme = Zaklad.Cesko });
            en.AddZakaznik(zak, new List<ProfiloveSystemy>(), new List<HotovaSestava>(), new List<Barvy>(), new List<Dorny>());
            Guid zakaznikID = en.GetZakazniciList().Single(z => z.Nazev == zak.Nazev).ZakaznikID;
            en.AddObjednaciMisto("Sklad " + tag, "87654321", "CZ87654321", "Krátká 2", "Praha", "11000");
            en.AddDoprava("Kurýr " + tag);
            en.AddDruh("Panty " + tag);
            Guid druh = en.getDruhyList().Single(d => d.Nazev == "Panty " + tag).DruhID;
            en.AddDil("P-" + tag, "Pant rámový", Guid.Empty, "10", druh, "1", "ks", "0,5", Zaklad.Kusy);
            Dily dil = en.GetDilyList().Single(d => d.Oznaceni == "P-" + tag);
            // Looks up the user by name and password; the order records this user.
            Guid admin = en.GetUzivatel("admin", "admin").UzivatelID;
            Guid mistoID = en.GetObjednaciMistaList().Single(m => m.Nazev == "Sklad " + tag).ObjednaciMistoID;
            Guid dopravaID = en.GetDopravyList().Single(d => d.Nazev == "Kurýr " + tag).DopravaID;
            Guid adresa = en.GetAdresy(zakaznikID).Single().AdresaID;
            // AddText returns the new text's ID, which the order refers to.
            Guid text = en.AddText("T", "Text", zakaznikID);
            Guid obj = en.AddObjednavka(zakaznikID, "OBJ-" + tag, 1, DateTime.Now, DateTime.Today.AddDays(14), mistoID, adresa, dopravaID, admin, text, "Volat předem");
            // The edit gives the order one part line of 4 pieces at 10, and no jobs or part sets.
            en.EditObjednavka(obj, zakaznikID, "OBJ-" + tag, DateTime.Today.AddDays(14), mistoID, adresa, dopravaID, admin, text, "Volat předem",
                new List<DilyCeny> { new DilyCeny(dil) { Mnozstvi = 4, Cena = 10 } }, new List<Zakazky>(), new List<SadyDilu2Objednavky>());

            // The engine's UserName is among the texts expected on the sheet.
            var engine = new ExportEngine { ExportDir = Dir, UserName = "Jan Novák" };
            string pdf = engine.Print(TypTiskSestavy.Objednavky, obj);
            // The file name is built from "OBJ_Z", customer number 42 and the order code.
            Assert.Equal(Path.Combine(Dir, "OBJ_Z42_OBJ-" + tag + ".pdf"), pdf);
            AssertTexts(pdf, "Objednávkový list OBJ-" + tag, "Sklad " + tag, "87654321", "Stavby " + tag, "Dlouhá 1, Brno, 60200", "Kurýr " + tag,
                "Volat předem", "Jan Novák", "Panty " + tag, "P-" + tag, "Pant rámový", "Počet položek: 1");

            var csv = new ExportEngine { FileName = Path.Combine(Dir, "objednavka.csv") };
            // The CSV export writes one ';'-separated line per part: code, name, quantity, unit.
            csv.Print(TypTiskSestavy.Objednavka, obj, Guid.Empty, FormatExportSestavy.Csv);
            var row = File.ReadAllLines(csv.FileName).Single().Split(';');
            Assert.Equal(new[] { "P-" + tag, "Pant rámový", "ks" }, new[] { row[0], row[1], row[3] });
            // The quantity is compared as a number, so its decimal formatting does not matter.
            Assert.Equal(4m, decimal.Parse(row[2]));

            // A customer with no address gets an empty address line.
            var bez = new Zakaznik { Nazev = "Bez adresy " + tag, CisloOdberatele = 43, ICO = "", DIC = "" };
            en.AddZakaznik(bez, new List<ProfiloveSystemy>(), new List<HotovaSestava>(), new List<Barvy>(), new List<Dorny>());
            Guid bezID = en.GetZakazniciList().Single(z => z.Nazev == bez.Nazev).ZakaznikID;
            // The second order passes the address ID that belongs to the first customer; the new
            // customer itself has none.
            Guid obj2 = en.AddObjednavka(bezID, "OBJ2-" + tag, 1, DateTime.Now, DateTime.Today.AddDays(14), mistoID, adresa, dopravaID, admin, text, "");
            AssertTexts(engine.Print(TypTiskSestavy.Objednavky, obj2), "Objednávkový list OBJ2-" + tag, "Bez adresy " + tag);
        }

        [Fact]
        public void Prehled_vlastnosti_lists_its_variants_and_groups()
        {
            var en = new SelbeVanine();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            en.AddVlastnost("Barva " + tag, 1);
            Vlastnosti vlastnost = en.GetVlastnostiList().Single(v => v.Nazev == "Barva " + tag);
            en.AddVarianta("Stříbrná", "V-" + tag, "");
            en.AddVlastnost2Varianta(vlastnost.VlastnostID, en.GetVariantyList().Single(v => v.Klic == "V-" + tag).VariantaID);
            en.AddPodskupina("Pant", "P-" + tag);
            // The group and its subgroup link are written straight through the context with fresh
            // IDs, TimeStmp included.
            Guid skupina = Guid.NewGuid(), ps = Guid.NewGuid();
            using (var db = new SeldaNorEntities())
            {
                db.Skupiny.Add(new Skupiny { SkupinaID = skupina, Klic = "S-" + tag, Nazev = "Okno" });
                db.PodskupinySkupin.Add(new PodskupinySkupin { PodskupinySkupinID = ps, Skupina = skupina, Podskupina = en.GetPodskupinyList().Single(p => p.Klic == "P-" + tag).PodskupinaID, Poznamka = "horní", TimeStmp = DateTime.Now });
                db.SaveChanges();
            }
            // The property is linked to the group–subgroup link, so the overview can reach the
            // group through it.
            en.AddVlastnost2Podskupina(vlastnost.VlastnostID, ps);

            // Returns the path of the PDF written in ExportDir.
            string path = new ExportEngineSpecVlastnosti { ExportDir = Dir }.PrintVlastnosti(vlastnost, FormatExportSestavy.PDF);
            // Expected texts: the variant's key and name, the group's key and name, the subgroup's
            // key and name, and the note "horní" on the link.
            AssertTexts(path, "obsahující vlastnost Barva " + tag, "V-" + tag, "Stříbrná", "S-" + tag, "Okno", "P-" + tag, "Pant", "horní");
        }
    }
}
