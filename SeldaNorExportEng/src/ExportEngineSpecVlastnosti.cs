/*
 * Builds the report on where a property is used: it collects the variants and the group–subgroup
 * pairs that carry the property. Unless CSV is asked for, it renders them into an
 * ExportVlastnostiReport. It then passes the report and one CSV row per group pair to the
 * inherited Output.
 */
using System.Linq;
using SeldaNor;
using SeldaNor.ExportEng;

namespace SelbeVan.ReportModel
{
    /// <summary>
    /// Přehled použití vlastnosti: varianty a skupiny s podskupinami, které vlastnost obsahují
    /// </summary>
    public class ExportEngineSpecVlastnosti : ExportEngine
    {
        public ExportEngineSpecVlastnosti()
        {
        }

        public string PrintVlastnosti(Vlastnosti Vlastnost, FormatExportSestavy aFormatExportu = FormatExportSestavy.PDF)
        {
            EDVlastnosti data = new EDVlastnosti();
            data.Vlastnost = Vlastnost;
            data.VariantyList = new SelbeVanine().GetVlastnostVeVariantach(Vlastnost.VlastnostID);
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Walks the link table from the property to its group–subgroup pairs, sorted by
                // group key and then by subgroup key. ToList reads the rows while the context is
                // still open, because the data is used after the using block ends.
                data.SkupinyPodskupinyList = entity.Vlastnosti2PodskupinySkupin.Where(w => w.Vlastnost == Vlastnost.VlastnostID).Select(s => s.PodskupinySkupin)
                    .OrderBy(o => o.Skupiny.Klic).ThenBy(o => o.Podskupiny.Klic)
                    .Select(s => new SkupinyPodskupinyInfo() { SKlic = s.Skupiny.Klic, SNazev = s.Skupiny.Nazev, PKlic = s.Podskupiny.Klic, PNazev = s.Podskupiny.Nazev, PPoznamka = s.Poznamka }).ToList();
            }

            ExportVlastnostiReport report = new ExportVlastnostiReport();
            report.CreateDocument(new DocInfo() { Title = "Přehled použití vlastnosti " + Vlastnost.Nazev, Subject = Vlastnost.Nazev, Author = UserName });
            // For CSV the document is created but never filled.
            if (!IsCsv(aFormatExportu))
                report.Export(data);
            // The CSV rows hold only the group pairs (group key and name, subgroup key and name,
            // note); the variants in VariantyList never reach them.
            var rows = data.SkupinyPodskupinyList.Select(s => new string[] { s.SKlic, s.SNazev, s.PKlic, s.PNazev, s.PPoznamka }).ToList();
            // The file name is built with a .pdf ending whatever format is passed.
            return Output(report, "PrehledVlastnosti" + Vlastnost.Nazev + ".pdf", rows, aFormatExportu);
        }
    }
}
