/*
 * Turns a part's variant list, or a variant's group list, into a PDF report. Each Print method
 * switches on the requested format and forwards to its 2PDF method. The 2PDF method fills a
 * DocInfo (title, subject, and UserName as author) and creates the matching exporter. It then
 * calls CreateDocument, Export and GeneratePDF in that order and returns a file name built from
 * Oznaceni or Klic.
 */
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using SeldaNor.ExportEng;
using SelbeVan;
using Color = MigraDocCore.DocumentObjectModel.Color;

namespace SeldaNor
{
    public class ExportEngineSpec : ExportEngine
    {
        public ExportEngineSpec()
        {
        }

        /// <summary>
        /// Only PDF produces output; RTF, CSV, XML and JSON do nothing. The result is the empty
        /// soubor in every case, not the generated file name.
        /// </summary>
        public string PrintVariantyDilu(Dily Dil, List<Varianty> VariantyList, FormatExportSestavy aFormatExportu = FormatExportSestavy.PDF)
        {
            string soubor = string.Empty;
            switch (aFormatExportu)
            {
                case FormatExportSestavy.PDF:
                    VariantyDilu2PDF(Dil, VariantyList);
                    break;
                case FormatExportSestavy.RTF:
                    break;
                case FormatExportSestavy.CSV:
                    break;
                case FormatExportSestavy.XML:
                    break;
                case FormatExportSestavy.JSON:
                    break;
            }
            return soubor;
        }

        /// <summary>
        /// CreateDocument runs before Export, whose page-building code adds sections to the
        /// exporter's document, and GeneratePDF runs last on the filled document. The file name is
        /// the prefix plus Oznaceni, so Oznaceni "D-100" gives "VariantyDiluD-100.pdf".
        /// </summary>
        public string VariantyDilu2PDF(Dily Dil, List<Varianty> VariantyList)
        {
            SelbeVanine selbeVanine = new SelbeVanine();

            DocInfo docInfo = new DocInfo();
            docInfo.Title = "Seznam variant osahujících díl " + Dil.Oznaceni;
            docInfo.Subject = Dil.Oznaceni;
            docInfo.Author = UserName;
            ExportDil2Varianty exportDil = new ExportDil2Varianty();
            exportDil.CreateDocument(docInfo);
            exportDil.Export(Dil, VariantyList);
            string filename = "VariantyDilu" + Dil.Oznaceni + ".pdf";
            exportDil.GeneratePDF(filename);
            return filename;
        }

        /// <summary>
        /// Only PDF and RTF (Word; MigraDocCore renders no RTF, so it gives the PDF) do anything,
        /// and the returned string is always empty.
        /// </summary>
        public string PrintSkupinyVariant(Varianty Varianta, List<PodskupinaSkupiny> SkupinyList, FormatExportSestavy aFormatExportu = FormatExportSestavy.PDF) {

            string soubor = string.Empty;
            switch (aFormatExportu)
            {
                case FormatExportSestavy.PDF:
                case FormatExportSestavy.RTF:
                    SkupinyVariant2PDF(Varianta, SkupinyList);
                    break;
                case FormatExportSestavy.CSV:
                    break;
                case FormatExportSestavy.XML:
                    break;
                case FormatExportSestavy.JSON:
                    break;
            }
            return soubor;
        }

        /// <summary>
        /// Unlike VariantyDilu2PDF, this method sets ExportPath from ExportDir before creating the
        /// document. The call order is otherwise the same. Klic "V7" gives "SkupinyVariantyV7.pdf".
        /// </summary>
        public string SkupinyVariant2PDF(Varianty Varianta, List<PodskupinaSkupiny> SkupinyList)
        {
            SelbeVanine selbeVanine = new SelbeVanine();

            DocInfo docInfo = new DocInfo();
            docInfo.Title = "Seznam skupin osahujících variantu " + Varianta.Klic;
            docInfo.Subject = Varianta.Klic;
            docInfo.Author = UserName;
            ExportVarianta2Skupiny exportDil = new ExportVarianta2Skupiny();
            exportDil.ExportPath = ExportDir;
            exportDil.CreateDocument(docInfo);
            exportDil.Export(Varianta, SkupinyList);
            string filename = "SkupinyVarianty" + Varianta.Klic + ".pdf";
            exportDil.GeneratePDF(filename);
            return filename;
        }
    }
}
