/*
 * Renders one Varianty and the PodskupinaSkupiny list passed with it as a PDF page, through the
 * same ExportPDFBase overrides as ExportDil2Varianty. Export stores both inputs and calls
 * CreateDataPage. CreatePage uses Varianta for the bordered title and builds a four-column table
 * with its heading row. FillContent appends one numbered row per entry and a final merged row with
 * the count. Unlike the part export, the table goes into the section body rather than into the
 * title's text frame, so the count sits in a table row instead of a frame paragraph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class ExportVarianta2Skupiny : ExportPDFBase
    {
        protected Varianty Varianta;
        protected List<PodskupinaSkupiny> SkupinyList;
        /// <summary>
        /// Builds the section, the footer and a 16.2cm text frame holding the title and spacer
        /// paragraphs. It then adds the table that FillContent fills.
        /// </summary>
        protected override void CreatePage()
        {

            var section = document.AddSection();
            Paragraph footer = CreateFooter(section);
            XPdfFontOptions pdfFontOptions = new XPdfFontOptions(PdfFontEncoding.Unicode);
            XFont font = new XFont("Times New Roman", 12, XFontStyle.Regular, pdfFontOptions);
            Font fontFooter = footer.Format.Font.Clone();
            fontFooter.Bold = true;
            Font fontFooter1 = footer.Format.Font.Clone();
            fontFooter1.Italic = true;
            fontFooter1.Bold = true;
            fontFooter1.Color = Colors.RoyalBlue;
            Font headerFont = new Font("Times New Roman", 16);
            headerFont.Color = Colors.DarkGreen;
            headerFont.Bold = true;
            headerFrame = section.AddTextFrame();
            headerFrame.Width = "16.2cm";
            var para = headerFrame.AddParagraph();
            para.Style = "Reference";
            para.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            para.Format.Borders.Color = Colors.Black;
            para.Format.Borders.Width = "0.3mm";
            para.Format.SpaceBefore = "1cm";
            para.Format.SpaceAfter = "0cm";
            // The title is the fixed text followed by Klic, a hyphen and Nazev. Non-breaking
            // spaces provide the indent and keep the hyphen attached to its neighbours.
            para.AddFormattedText("\u00A0\u00A0Skupiny obsahující Variantu " + Varianta.Klic + "\u00A0-\u00A0" + Varianta.Nazev, headerFont);
            para.AddLineBreak();
            para.AddText("\u00A0\u00A0Datum ");
            // Date, page and page-count fields are resolved at render time, so the first of two
            // pages reads "Strana 1/2".
            para.AddDateField("dd.MM.yyyy");
            para.AddText(" Strana ");
            para.AddPageField();
            para.AddText("/");
            para.AddNumPagesField();

            // Only the left and right borders remain (top and bottom are set to 0), which extends
            // the sides of the title box below it.
            var para2 = headerFrame.AddParagraph();
            para2.Style = "Reference";
            para2.Format.Borders.Color = Colors.Black;
            para2.Format.Borders.Width = "0.3mm";
            para2.Format.Borders.Top.Width = 0;
            para2.Format.Borders.Bottom.Width = 0;
            para2.Format.SpaceBefore = "0cm";
            para2.Format.SpaceAfter = "0cm";

            #region Create table
            // document.LastSection is the section just added above, so the table follows the text
            // frame in the section body instead of sitting inside it.
            table = document.LastSection.AddTable();
            table.Style = "Table";
            table.Borders.Color = Colors.Black;
            table.Borders.Width = "0.3mm";
            table.Borders.Left.Width = "0.3mm";
            table.Borders.Right.Width = "0.3mm";
            table.Rows.LeftIndent = 0;
            
            // Widths of 1.0 + 2.7 + 5.5 + 7 cm sum to 16.2cm, the frame's width, so the table and
            // the title box line up.
            Column column = table.AddColumn("1.0cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            column = table.AddColumn("5.5cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            column = table.AddColumn("7cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            Row row = table.AddRow();
            // HeadingFormat marks this as the heading row, which MigraDoc repeats on each page the
            // table spans.
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Shading.Color = Colors.LightBlue;
            row.Cells[0].AddParagraph("Číslo");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[1].AddParagraph("Klíč skupiny");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[2].AddParagraph("Název skupiny");
            row.Cells[2].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[3].AddParagraph("Podskupina");
            row.Cells[3].Format.Alignment = ParagraphAlignment.Center;
            table.SetEdge(0, 0, 3, 1, Edge.Box, BorderStyle.Single, 0.75, Color.Empty);
            #endregion
        }

        /// <summary>
        /// Appends one row per entry, numbered from 1, followed by a summary row. An empty list
        /// yields just the heading row and "Počet položek: 0".
        /// </summary>
        protected override void FillContent()
        {
            var nCislo = 0;
            foreach (PodskupinaSkupiny oSkupina in SkupinyList)
            {
                // Incremented before use, so numbering starts at 1 and ends at SkupinyList.Count.
                nCislo++;

                var newRow = table.AddRow();
                newRow.TopPadding = 1.5;
                newRow.Cells[0].Shading.Color = Colors.White;
                newRow.Cells[0].VerticalAlignment = VerticalAlignment.Center;

                var paraCislo = newRow.Cells[0].AddParagraph();
                newRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                paraCislo.AddFormattedText(nCislo.ToString(), TextFormat.NotBold);

                var paraKlic = newRow.Cells[1].AddParagraph();
                newRow.Cells[1].Format.Alignment = ParagraphAlignment.Center;
                // SkupinaKlic goes through ToString and is centred, while the name and subgroup
                // columns are left-aligned.
                paraKlic.AddFormattedText(oSkupina.SkupinaKlic.ToString(), TextFormat.NotBold);

                var paraNazev = newRow.Cells[2].AddParagraph();
                newRow.Cells[2].Format.Alignment = ParagraphAlignment.Left;
                paraNazev.AddFormattedText(oSkupina.SkupinaNazev, TextFormat.NotBold);

                var paraPodskupina = newRow.Cells[3].AddParagraph();
                newRow.Cells[3].Format.Alignment = ParagraphAlignment.Left;
                paraPodskupina.AddFormattedText(oSkupina.Podskupina, TextFormat.NotBold);
            }

            // This summary row comes after the loop. With three entries it is the fifth row
            // (heading, three data rows, summary) and shows "Počet položek: 3".
            var newRow1 = table.AddRow();
            newRow1.TopPadding = 1.5;
            newRow1.Cells[0].Shading.Color = Colors.White;
            newRow1.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            // MergeRight = 3 joins cell 0 with the three cells to its right, so the count spans
            // all four columns, 16.2cm in total.
            newRow1.Cells[0].MergeRight = 3;

            var para2 = newRow1.Cells[0].AddParagraph();
            newRow1.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            para2.Style = "Reference";
            para2.Format.Borders.Color = Colors.Black;
            // Paragraph borders are set to zero width, so only the table's 0.3mm cell borders
            // frame the count.
            para2.Format.Borders.Width = "0mm";
            para2.Format.Borders.Top.Width = 0;
            para2.Format.SpaceBefore = "0cm";
            para2.Format.SpaceAfter = "0cm";

            para2.AddFormattedText("\u00A0Počet položek: ", title);
            para2.AddFormattedText(SkupinyList.Count.ToString(), bold);
            para2.AddLineBreak();
        }

        /// <summary>
        /// This method is internal and is called by SkupinyVariant2PDF after CreateDocument. Both
        /// fields must be set before CreateDataPage, because CreatePage reads Varianta and
        /// FillContent iterates SkupinyList.
        /// </summary>
        internal void Export(Varianty aVarianta, List<PodskupinaSkupiny> aSkupinyList) {
            Varianta = aVarianta;
            SkupinyList = aSkupinyList;
            CreateDataPage();
        }
    }
}
