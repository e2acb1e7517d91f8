/*
 * Builds a PDF production sheet for one position (EDPozice), with one page per entry of Kridla.
 * Export stores the data, sets Data.ActKridlo for each wing and calls the base class's
 * CreateDataPage. The overrides CreatePage and FillContent both read Data and Data.ActKridlo, so
 * each page shows the wing that Export selected. CreatePage builds the header text frame and the
 * parts table with its heading row, and stores them in the inherited headerFrame and table fields.
 * FillContent then appends one row per part to that table and a summary paragraph below it, so
 * CreatePage has to run before FillContent for each page.
 */
using System;
using System.Linq;
using SeldaNor.DataEng;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using SelbeVan;
using MelraTo;

namespace SeldaNor.ExportEng
{
    public class ExportReport : ExportPDFBase
    {
        #region Variables
        /// <summary>
        /// Position being exported. Export assigns it and changes its ActKridlo, so the caller's
        /// object is modified and is left set to the last wing.
        /// </summary>
        protected EDPozice Data;
        #endregion

        #region Constructors
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ExportReport()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Exportuje data do PDF dokumentu
        /// </summary>
        /// <param name="data">Data k exportu</param>
        public void Export(EDPozice data)
        {
            Data = data;

            // Makes one page per wing: with three Kridla, ActKridlo goes 0, 1, 2 and
            // CreateDataPage runs three times. An empty Kridla list produces no page.
            for (int i = 0; i < data.Kridla.Count; i++)
            {
                // ActKridlo must be set before CreateDataPage because the page overrides index
                // Kridla with it rather than taking a parameter.
                Data.ActKridlo = i;
                CreateDataPage();
            }
        }

        /// <summary>
        /// Vytvoří stránku s daty
        /// </summary>
        protected override void CreatePage()
        {
            // A new section per call keeps each wing's content separate. The paragraph returned by
            // CreateFooter supplies the font that the title styles below are cloned from.
            MigraDocCore.DocumentObjectModel.Section section = document.AddSection();

            Paragraph paragraph = CreateFooter(section);

            var options = new XPdfFontOptions(PdfFontEncoding.Unicode);
            var semiBoldFont = new XFont("Times New Roman", 12, XFontStyle.Regular, options);

            // Cloning leaves the footer paragraph's font unchanged while the bold title font and
            // the bold italic blue subtitle font are derived from it.
            Font fontTitle = paragraph.Format.Font.Clone();
            fontTitle.Bold = true;
            Font fontSubtitle = paragraph.Format.Font.Clone();
            fontSubtitle.Italic = true;
            fontSubtitle.Bold = true;
            fontSubtitle.Color = Colors.RoyalBlue;
            Font fontMainTitle = new Font("Times New Roman", 16);
            fontMainTitle.Color = Colors.DarkGreen;
            fontMainTitle.Bold = true;

            // The frame holds everything on the page, including the table added below and the
            // summary added in FillContent. Its 16.2cm width equals the sum of the four table
            // column widths.
            headerFrame = section.AddTextFrame();
            headerFrame.Width = "16.2cm";

            paragraph = headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.SpaceBefore = "1cm";
            paragraph.Format.SpaceAfter = "0cm";
            // The tab moves the date and the page/total fields to the next tab stop. MigraDoc
            // fills the date, page and page-count fields when the document is rendered.
            paragraph.AddFormattedText("\u00A0\u00A0Kování křídel - Výrobní list", fontMainTitle);
            paragraph.AddTab();
            paragraph.AddText("Datum ");
            paragraph.AddDateField("dd.MM.yyyy");
            paragraph.AddText(" Strana ");
            paragraph.AddPageField();
            paragraph.AddText("/");
            paragraph.AddNumPagesField();

            paragraph = headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            // With the top and bottom borders removed, this block joins the title box above and
            // the table below, so only its side borders are drawn.
            paragraph.Format.Borders.Top.Width = 0;
            paragraph.Format.Borders.Bottom.Width = 0;
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";
            paragraph.AddFormattedText("\u00A0Zakázka: ", fontSubtitle);
            paragraph.AddFormattedText(Data.Zakazka, fontTitle);
            paragraph.AddLineBreak();
            // The order note is optional: when it is empty, neither the text nor its line break is
            // added and the lines below move up by one.
            if (!string.IsNullOrEmpty(Data.PoznamkaZakazky))
            {
                paragraph.AddFormattedText("\u00A0", fontSubtitle);
                paragraph.AddFormattedText(Data.PoznamkaZakazky);
                paragraph.AddLineBreak();
            }
            paragraph.AddFormattedText("\u00A0Číslo pozice: ", fontSubtitle);
            paragraph.AddFormattedText(Data.CisloPozice, fontTitle);

            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Označení pozice: ", fontSubtitle);
            paragraph.AddFormattedText(Data.OznaceniPozice, fontTitle);
            paragraph.AddTab();
            paragraph.AddFormattedText("\u00A0Množství: ", fontSubtitle);
            paragraph.AddFormattedText(Data.Mnozstvi, fontTitle);
                        
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Sestava: ", fontSubtitle);
            paragraph.AddFormattedText(Data.Sestava, fontTitle);
            
            paragraph.AddLineBreak();
            if (!string.IsNullOrEmpty(Data.PoznamkaPozice))
            {
                paragraph.AddFormattedText("\u00A0", fontSubtitle);
                paragraph.AddFormattedText(Data.PoznamkaPozice, fontTitle);
                paragraph.AddLineBreak();
            }
            paragraph.AddFormattedText("\u00A0Kovací skupina: ", fontSubtitle);
            // ActKridlo selects which wing's group name and dimensions appear; Export sets it
            // before the page is built.
            paragraph.AddFormattedText(Data.Kridla[Data.ActKridlo].SkupinaNazev, fontTitle);

            paragraph.AddLineBreak();

            // Only dimensions marked Zadany are shown, and the loop index counts positions within
            // this filtered list, not within the full Rozmery list.
            var rozmery = Data.Kridla[Data.ActKridlo].Rozmery.Where(r => r.Zadany).ToList();
            for (int i = 0; i < rozmery.Count; i++)
            {
                paragraph.AddFormattedText($"\u00A0{rozmery[i].Nazev}: ", fontSubtitle);
                paragraph.AddText($"{rozmery[i].Hodnota.ToString()} [mm]");
                // The first two shown dimensions carry a second value on the same line: index 0
                // adds the opening and index 1 adds Krytka. With three shown dimensions the third
                // stands alone, and with only one, Krytka is never printed.
                switch (i)
                {
                    case 0:
                        paragraph.AddTab();
                        paragraph.AddFormattedText("Otvírka: ", fontSubtitle);
                        // The opening entry is found by matching Data.Otvirka against Hodnota in
                        // GetOtviraniList. The wing number is passed one-based, so ActKridlo 0
                        // becomes 1.
                        string otvirani = SelbeVanine.GetOtvirani(new SelbeVanine().GetOtviraniList().Where(f => f.Hodnota == Data.Otvirka).FirstOrDefault(), Data.Zalamovani, (short)(Data.ActKridlo + 1));
                        paragraph.AddFormattedText(otvirani, fontTitle);
                        break;
                    case 1:
                        paragraph.AddTab();
                        paragraph.AddFormattedText("Krytka: ", fontSubtitle);
                        paragraph.AddFormattedText(Data.Krytka, fontTitle);
                        break;
                }

                paragraph.AddLineBreak();
            }
            // Create the item table
            table = headerFrame.AddTable();
            // The table is added to the header frame, so it follows the header lines inside the
            // same frame.
            table.Style = "Table";
            table.Borders.Color = Colors.Black;
            table.Borders.Width = "0.3mm";
            table.Borders.Left.Width = "0.3mm";
            table.Borders.Right.Width = "0.3mm";
            table.Rows.LeftIndent = 0;

            // Column widths 1 + 2.7 + 3.5 + 9 cm add up to 16.2 cm, matching the frame width.
            // Widening one column needs another narrowed to keep the table inside the frame.
            Column column = table.AddColumn("1cm");
            column.Format.Alignment = ParagraphAlignment.Center;

            column = table.AddColumn("2.7cm");
            column.Format.Alignment = ParagraphAlignment.Center;

            column = table.AddColumn("3.5cm");
            column.Format.Alignment = ParagraphAlignment.Center;

            column = table.AddColumn("9cm");
            column.Format.Alignment = ParagraphAlignment.Center;

            Row row = table.AddRow();
            // HeadingFormat marks this as a heading row, which MigraDoc repeats when the table
            // breaks across pages.
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Shading.Color = Colors.LightBlue;

            row.Cells[0].AddParagraph("Číslo");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;

            row.Cells[1].AddParagraph("Množství");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;

            row.Cells[2].AddParagraph("Označení dílu");
            row.Cells[2].Format.Alignment = ParagraphAlignment.Center;

            row.Cells[3].AddParagraph("Popis dílu");
            row.Cells[3].Format.Alignment = ParagraphAlignment.Center;

            // Draws a single 0.75 pt box around the heading row only: it starts at column 0, row 0
            // and spans four columns and one row.
            table.SetEdge(
                0, 0, 4, 1,
                Edge.Box,
                BorderStyle.Single,
                0.75,
                Color.Empty);
        }

        /// <summary>
        /// Doplní o obsah
        /// </summary>
        protected override void FillContent()
        {
            // i numbers the rows from 1, and celkemDily sums the quantities as a decimal, so
            // fractional amounts such as 0.5 add exactly.
            int i = 0;
            decimal celkemDily = 0;
            // The parts come from Data for the wing chosen by ActKridlo. Rows are appended to the
            // table that CreatePage created for this page.
            var dily = Data.GetDilyVyrobniList(Data.ActKridlo);
            foreach (var dil in dily)
            {
                i++;
                celkemDily += dil.Mnozstvi;
                Row row = table.AddRow();
                row.TopPadding = 1.5;
                row.Cells[0].Shading.Color = Colors.White;
                row.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
                Paragraph paragraph = row.Cells[0].AddParagraph();
                row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                paragraph.AddFormattedText(i.ToString(), TextFormat.NotBold);
                Paragraph kod = row.Cells[1].AddParagraph();
                row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
                // The quantity is shown with its unit in brackets; for example, quantity 2.5 with
                // unit m gives "2.5 [m]".
                kod.AddFormattedText($"{dil.Mnozstvi.ToString()} [{dil.MernaJednotka}]", TextFormat.NotBold);
                Paragraph oznaceni = row.Cells[2].AddParagraph();
                row.Cells[2].Format.Alignment = ParagraphAlignment.Left;
                oznaceni.AddFormattedText(dil.Oznaceni, TextFormat.NotBold);
                Paragraph nazev = row.Cells[3].AddParagraph();
                row.Cells[3].Format.Alignment = ParagraphAlignment.Left;
                nazev.AddFormattedText(dil.Nazev, TextFormat.NotBold);
            }

            // The summary closes the frame: its top border is removed so it joins the table, and
            // its bottom border ends the box. Parts with quantities 2 and 0.5 give an item count
            // of 2 and a part total of 2.5.
            Paragraph souhrn = headerFrame.AddParagraph();
            souhrn.Style = "Reference";
            souhrn.Format.Borders.Color = Colors.Black;
            souhrn.Format.Borders.Width = "0.3mm";
            souhrn.Format.Borders.Top.Width = 0;
            souhrn.Format.Borders.Bottom.Width = "0.3mm";
            souhrn.Format.SpaceBefore = "0cm";
            souhrn.Format.SpaceAfter = "0cm";
            souhrn.AddFormattedText("\u00A0Počet položek: ", title);
            souhrn.AddFormattedText(dily.Count.ToString(), bold);
            souhrn.AddTab();
            souhrn.AddFormattedText("Počet dílů: ", title);
            souhrn.AddFormattedText(celkemDily.ToString(), bold);
            souhrn.AddLineBreak();
        }
        #endregion
    }
}
