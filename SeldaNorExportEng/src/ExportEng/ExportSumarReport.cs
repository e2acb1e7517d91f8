/*
 * Builds a PDF summary report: a boxed title line with the print date and "page x/y", the Zakazka
 * value with an optional PoznamkaZakazky line, and a numbered four-column table with one row per
 * item from GetDilyVyrobniList. CreatePage adds a new section, lays out the title and the table
 * heading, and stores the table in the inherited table field. FillContent then appends rows to
 * that same table, so it needs CreatePage to have created it first. Export stores the EDSumar data
 * before calling the inherited CreateDataPage, because both methods read Data.
 */
using SelbeVan;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using System;
using System.Linq;

namespace SeldaNor.ExportEng
{
    /// <summary>
    /// Vlastní export sestavy do formátu PDF
    /// </summary>
    public class ExportSumarReport : ExportPDFBase
    {
        /// <summary>
        /// data předávaná ke spracování sestavy
        /// </summary>
        protected EDSumar Data;

        /// <summary>
        /// Konstruktor objektu exportu
        /// </summary>
        public ExportSumarReport():base()
        {
            // Starts with an empty EDSumar, so Data is not null before Export supplies the real
            // data.
            this.Data = new EDSumar();
        }

        /// <summary>
        /// Metoda ke spracování dat a exportování sestavy
        /// </summary>
        /// <param name="data">data předávaná ke spracování sestavy</param>
        public void Export(EDSumar data)
        {
            // Data must be set before CreateDataPage runs, because the header and the rows both
            // read it.
            this.Data = data;
            CreateDataPage();
        }

        /// <summary>
        /// Metoda pro vytvoření stránky exportu. Sestava obsahuje hlavičku, zápatí a tabulku. Tato metoda specifikuje jejich vzhled a písma
        /// </summary>
        protected override void CreatePage()
        {


            // The paragraph returned by CreateFooter is only used as a font template. The bold and
            // italic fonts below are cloned from its font, so they keep its typeface and size.
            MigraDocCore.DocumentObjectModel.Paragraph paragraph = CreateFooter(this.document.AddSection());
            
            XPdfFontOptions sitefontOptions = new XPdfFontOptions(PdfFontEncoding.Unicode);
            XFont siteFont = new XFont("Times New Roman", 12, XFontStyle.Regular,
                sitefontOptions);

            // Cloning keeps the changes to Bold, Italic and Color off the template paragraph's own
            // font.
            Font font = paragraph.Format.Font.Clone();
            font.Bold = true;

            Font itFont = paragraph.Format.Font.Clone();
            itFont.Italic = true;
            itFont.Bold = true;
            itFont.Color = Colors.RoyalBlue;

            Font hFont = new Font("Times New Roman",16);
            hFont.Color = Colors.DarkGreen;
            hFont.Bold = true;


            // The frame width of 16.2 cm equals the sum of the four table column widths (1 + 2.7 +
            // 3.5 + 9), so the boxed title lines up with the table edges.
            this.headerFrame = this.document.LastSection.AddTextFrame();
            this.headerFrame.Width = "16.2cm";


            paragraph = this.headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.SpaceBefore = "1cm";
            paragraph.Format.SpaceAfter = "0cm";

            // The two leading non-breaking spaces indent the title from the left border; ordinary
            // leading spaces could be dropped.
            paragraph.AddFormattedText("\u00A0\u00A0Kování křídel - Sumarizační list", hFont);
            // The tab separates the title from the date and page text. Where that text lands
            // depends on the tab stops of the "Reference" style.
            paragraph.AddTab();
            paragraph.AddText("Datum ");
            // The date and page fields are filled in when the document is rendered, giving text
            // such as "Strana 2/5" on the second of five pages.
            paragraph.AddDateField("dd.MM.yyyy");
            paragraph.AddText(" Strana ");
            paragraph.AddPageField();
            paragraph.AddText("/");
            paragraph.AddNumPagesField();

            // LastSection is the section added at the start of this method. The top and bottom
            // border widths are zero, so only the side borders show and this block joins the boxed
            // title above it.
            paragraph = this.document.LastSection.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.Borders.Top.Width = 0;
            paragraph.Format.Borders.Bottom.Width = 0;
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.DistanceFromTop = "0.3cm";
            paragraph.Format.Borders.DistanceFromRight = "0.2cm";
            paragraph.AddFormattedText("\u00A0Zakázka: ", itFont);
            paragraph.AddFormattedText(this.Data.Zakazka, font);
            paragraph.AddLineBreak();
            // The note line is skipped when PoznamkaZakazky is null or empty, so no blank line
            // appears under the order.
            if (!string.IsNullOrEmpty(this.Data.PoznamkaZakazky))
            {
                paragraph.AddFormattedText("\u00A0", itFont);
                paragraph.AddFormattedText(this.Data.PoznamkaZakazky);
                paragraph.AddLineBreak();
            }

            this.table = this.document.LastSection.AddTable();
            this.table.Style = "Table";
            this.table.Borders.Color = Colors.Black;
            this.table.Borders.Width = "0.3mm";
            this.table.Borders.Left.Width = "0.3mm";
            this.table.Borders.Right.Width = "0.3mm";
            this.table.Rows.LeftIndent = 0;
            // Columns 0 to 3 hold, in order, the row number, quantity, part designation and part
            // description. FillContent writes its cells in this same order.
            this.table.AddColumn("1cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("2.7cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("3.5cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("9cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;

            MigraDocCore.DocumentObjectModel.Tables.Row row = this.table.AddRow();
            // HeadingFormat makes MigraDoc repeat this row at the top of every page the table
            // continues onto.
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Shading.Color = Colors.LightBlue;
            row.Cells[0].AddParagraph("Číslo");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[1].AddParagraph("Množství");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[2].AddParagraph("Označení dílu");
            row.Cells[2].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[3].AddParagraph("Popis dílu");
            row.Cells[3].Format.Alignment = ParagraphAlignment.Center;

            // Draws a single 0.75-point box around the block that starts at column 0, row 0 and
            // spans four columns and one row, which is the heading row.
            this.table.SetEdge(0, 0, 4, 1, Edge.Box, BorderStyle.Single, 0.75, Color.Empty);
        }

        /// <summary>
        /// Metoda ke zpracování dat a jejich následného zobrazení v sestavě
        /// </summary>
        protected override void FillContent()
        {
            // Row number shown in the first column, 1-based: the first part is numbered 1.
            int lastNum = 0;
            decimal totalMnozstvi = 0;
            // Rows appear in the order the list returns them, so that order decides the numbering.
            // An empty list leaves only the heading row.
            foreach (DilyPoziceExportInfo dilVyrobni in Data.GetDilyVyrobniList())
            {
                lastNum++;
                totalMnozstvi += dilVyrobni.Mnozstvi;

                Row row = this.table.AddRow();
                row.TopPadding = 1.5;
                row.Cells[0].Shading.Color = Colors.White;
                row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                Paragraph paragraph = row.Cells[0].AddParagraph();
                row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                paragraph.AddFormattedText(lastNum.ToString(), TextFormat.Bold);

                paragraph = row.Cells[1].AddParagraph();
                row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
                // Quantity and unit are joined into one cell. For example, a quantity of 4 with
                // unit "m" prints as "4 [m]". The number uses the current culture's format.
                paragraph.AddFormattedText(dilVyrobni.Mnozstvi.ToString()+" ["+dilVyrobni.MernaJednotka+"]", TextFormat.Bold);

                paragraph = row.Cells[2].AddParagraph();
                row.Cells[2].Format.Alignment = ParagraphAlignment.Left;
                paragraph.AddFormattedText(dilVyrobni.Oznaceni, TextFormat.Bold);

                paragraph = row.Cells[3].AddParagraph();
                row.Cells[3].Format.Alignment = ParagraphAlignment.Left;
                paragraph.AddFormattedText(dilVyrobni.Nazev, TextFormat.Bold);
            }
        }
    }
}
