using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SeldaNor;
using SeldaNor.ExportEng;
using SelbeVan;
using UglyToad.PdfPig;
using Xunit;

namespace SeldaNor.Tests
{
    public class ReportTests
    {
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "SeldaNorReports");

        public ReportTests()
        {
            Directory.CreateDirectory(Dir);
        }

        /// <summary>Text všech stránek PDF bez mezer.</summary>
        static string PdfText(string path)
        {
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

        [Fact]
        public void VlastnostiReport()
        {
            var data = new EDVlastnosti
            {
                Vlastnost = new Vlastnosti { Nazev = "Barva kování" },
                VariantyList = new List<Varianty> { new Varianty { Klic = "V10", Nazev = "Stříbrná" } },
                SkupinyPodskupinyList = new List<SkupinyPodskupinyInfo> { new SkupinyPodskupinyInfo { SKlic = "S1", SNazev = "Okno", PKlic = "P2", PNazev = "Pant", PPoznamka = "žádná" } }
            };
            var report = new ExportVlastnostiReport { ExportPath = Dir };
            report.CreateDocument(new DocInfo { Title = "Vlastnost", Author = "Tester" });
            report.Export(data);
            string path = report.GeneratePDF("vlastnosti.pdf");
            AssertTexts(path, "Barva kování", "V10", "Stříbrná", "S1", "Okno", "P2", "Pant", "žádná");
        }
    }
}
