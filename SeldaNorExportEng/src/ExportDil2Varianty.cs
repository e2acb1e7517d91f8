/*
 * Renders one Dily and the Varianty list passed with it as a PDF page, using the ExportPDFBase
 * overrides. Export stores both inputs in fields and calls CreateDataPage. CreatePage reads Dil
 * for the boxed title and builds the table's heading row. FillContent reads VariantyList, appends
 * one numbered row per variant and then a closing count line. Both methods share the table and
 * headerFrame fields, so the table has to exist before rows are added. ExportEngineSpec calls
 * CreateDocument on this exporter before Export.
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
    public class ExportDil2Varianty : ExportPDFBase
    {
        protected SelbeVan.Dily Dil;
        protected List<Varianty> VariantyList;

        /// <summary>
        /// Both fields are set before CreateDataPage because CreatePage uses Dil in the title and
        /// FillContent iterates VariantyList; a null list would throw in the foreach.
        /// </summary>
        public void Export(Dily aDil, List<Varianty> aVariantyList)
        {
            Dil = aDil;
            VariantyList = aVariantyList;
            CreateDataPage();
        }

        /// <summary>
        /// Builds the section, the footer and a 16.2cm text frame. The frame holds the bordered
        /// title paragraph, a side-bordered spacer paragraph and the table with its heading row;
        /// data rows come later from FillContent.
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
            // Non-breaking spaces indent the title from the paragraph border and keep the hyphen
            // between Oznaceni and Nazev from being split across lines.
            para.AddFormattedText("\u00A0\u00A0Varianty obsahující díl " + Dil.Oznaceni + "\u00A0-\u00A0" + Dil.Nazev, headerFont);
            para.AddLineBreak();
            para.AddText("\u00A0\u00A0Datum ");
            // Date, page and page-count fields are resolved at render time, so the second of three
            // pages reads "Strana 2/3".
            para.AddDateField("dd.MM.yyyy");
            para.AddText(" Strana ");
            para.AddPageField();
            para.AddText("/");
            para.AddNumPagesField();

            // Top and bottom borders are zeroed, so only the left and right lines remain; they
            // carry the sides of the title box down to the table.
            var para2 = headerFrame.AddParagraph();
            para2.Style = "Reference";
            para2.Format.Borders.Color = Colors.Black;
            para2.Format.Borders.Width = "0.3mm";
            para2.Format.Borders.Top.Width = 0;
            para2.Format.Borders.Bottom.Width = 0;
            para2.Format.SpaceBefore = "0cm";
            para2.Format.SpaceAfter = "0cm";

            #region Create table
            // The table is added inside headerFrame, so it is laid out within the frame's 16.2cm
            // width.
            table = headerFrame.AddTable();
            table.Style = "Table";
            table.Borders.Color = Colors.Black;
            table.Borders.Width = "0.3mm";
            table.Borders.Left.Width = "0.3mm";
            table.Borders.Right.Width = "0.3mm";
            table.Rows.LeftIndent = 0;

            // Column widths of 1.7 + 4.5 + 10 cm sum to 16.2cm, the frame width, so the table
            // lines up with the bordered paragraphs above and below it.
            Column column = table.AddColumn("1.7cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            column = table.AddColumn("4.5cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            column = table.AddColumn("10cm");
            column.Format.Alignment = ParagraphAlignment.Center;
            Row row = table.AddRow();
            // HeadingFormat marks this as the heading row, which MigraDoc repeats when a table
            // breaks across pages.
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Shading.Color = Colors.LightBlue;
            row.Cells[0].AddParagraph("Číslo");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[1].AddParagraph("Označení varianty");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[2].AddParagraph("Název varianty");
            row.Cells[2].Format.Alignment = ParagraphAlignment.Center;
            // SetEdge(0, 0, 3, 1, …) draws a 0.75pt single box around columns 0–2 of row 0, which
            // is the whole heading row.
            table.SetEdge(0, 0, 3, 1, Edge.Box, BorderStyle.Single, 0.75, Color.Empty);
            #endregion
        }

        /// <summary>
        /// Appends one row per variant, numbered from 1, and then closes the frame with a count
        /// paragraph. An empty list leaves only the heading row and "Počet položek: 0".
        /// </summary>
        protected override void FillContent()
        {
            var nCislo = 0;
            foreach (Varianty oVarianta in VariantyList)
            {
                // Incremented before use, so the first row shows 1. After the loop nCislo equals
                // VariantyList.Count, the number printed below; for three variants the rows read
                // 1, 2, 3 and the count reads 3.
                nCislo++;
                var newRow = table.AddRow();
                newRow.TopPadding = 1.5;
                newRow.Cells[0].Shading.Color = Colors.White;
                newRow.Cells[0].VerticalAlignment = VerticalAlignment.Center;

                var paraCislo = newRow.Cells[0].AddParagraph();
                newRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                paraCislo.AddFormattedText(nCislo.ToString(), TextFormat.NotBold);

                var paraKlic = newRow.Cells[1].AddParagraph();
                newRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;
                paraKlic.AddFormattedText(oVarianta.Klic, TextFormat.NotBold);

                var paraNazev = newRow.Cells[2].AddParagraph();
                newRow.Cells[2].Format.Alignment = ParagraphAlignment.Left;
                paraNazev.AddFormattedText(oVarianta.Nazev, TextFormat.NotBold);

            }
            // Uses the same side borders as the spacer in CreatePage, but adds a 0.3mm bottom
            // border that closes the box around the whole listing.
            var para2 = headerFrame.AddParagraph();
            para2.Style = "Reference";
            para2.Format.Borders.Color = Colors.Black;
            para2.Format.Borders.Width = "0.3mm";
            para2.Format.Borders.Top.Width = 0;
            para2.Format.Borders.Bottom.Width = "0.3mm";
            para2.Format.SpaceBefore = "0cm";
            para2.Format.SpaceAfter = "0cm";

            para2.AddFormattedText("\u00A0Počet položek: ",title);
            para2.AddFormattedText(VariantyList.Count.ToString(), bold);
            para2.AddLineBreak();
        }
    }
}
