/*
 * Builds PDF order sheets with MigraDocCore by overriding two steps of ExportPDFBase. CreatePage
 * lays out a header frame with the title and order details, then supplier and customer boxes, then
 * an empty four-column parts table with a heading row. FillContent appends the part rows and a
 * totals row to that same inherited table field. Export stores the order in Data before calling
 * CreateDataPage, and both overrides read that field. ExportSumarDiluObjednavekReport groups parts
 * by kind under title rows, while ExportSumarDiluReport writes a flat list into its inherited
 * table; both number rows with one running counter and finish with the item count and summed
 * quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace SeldaNor.ExportEng
{
    public class ExportSumarDiluObjednavekReport : ExportPDFBase
    {
        /// <summary>
        /// Set to an empty EDSumarEx by the constructor, so it is not null before Export assigns
        /// the real order.
        /// </summary>
        protected EDSumarEx Data;
        public ExportSumarDiluObjednavekReport()
        {
            Data = new EDSumarEx();
        }

        /// <summary>
        /// Data is assigned before CreateDataPage so that any page-building that call reaches reads
        /// this order rather than the empty placeholder.
        /// </summary>
        public void Export(EDSumarEx data)
        {
            Data = data;
            CreateDataPage();
        }

        /// <summary>
        /// Builds everything that comes before the part rows: a section with footer, the bordered
        /// title frame, two single-column boxes for supplier and customer, and the parts table with
        /// only its heading row, stored in the inherited table field.
        /// </summary>
        protected override void CreatePage()
        {
            Paragraph paragraph;
            Section section = document.AddSection();
            section.PageSetup.LeftMargin = "1.5cm";
            paragraph = ExportPDFBase.CreateFooter(section);
            var poptions = new PdfSharpCore.Drawing.XPdfFontOptions(PdfSharpCore.Pdf.PdfFontEncoding.Unicode);
            PdfSharpCore.Drawing.XFont fntCourier10 = new PdfSharpCore.Drawing.XFont("Times New Roman", 12, PdfSharpCore.Drawing.XFontStyle.Regular, poptions);

            // Both are clones of the footer paragraph's font, so changing them does not restyle
            // the footer; headText (bold, RoyalBlue) is used for labels and boldText for values.
            var boldText = paragraph.Format.Font.Clone();
            boldText.Bold = true;
            var headText = paragraph.Format.Font.Clone();
            headText.Bold = true;
            headText.Color = Colors.RoyalBlue;
            var font = new Font("Times New Roman", 16);
            font.Color = Colors.DarkGreen;
            font.Bold = true;

            headerFrame = document.LastSection.AddTextFrame();
            headerFrame.Width = "18cm";

            paragraph = headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";
            paragraph.Format.TabStops.ClearAll();
            // With stops at 5cm (left) and 17.5cm (right), the single AddTab after the title jumps
            // to the first stop past the title's end, so a title wider than 5cm pushes the page
            // counter to the right-aligned stop.
            paragraph.Format.TabStops.AddTabStop("5cm", MigraDocCore.DocumentObjectModel.TabAlignment.Left);
            paragraph.Format.TabStops.AddTabStop("17.5cm", MigraDocCore.DocumentObjectModel.TabAlignment.Right);
            paragraph.AddFormattedText("\u00A0\u00A0Objednávkový list\u00A0" + Data.Objednavka, font);
            paragraph.AddTab();

            paragraph.AddText("Strana ");
            // Page and page-count fields are filled in at render time, giving for example "Strana
            // 2/3".
            paragraph.AddPageField();
            paragraph.AddText("/");
            paragraph.AddNumPagesField();

            // Single-column box with an 18.03cm column; the -0.3mm LeftIndent shifts its rows left
            // by the border width.
            Table tab = document.LastSection.AddTable();
            tab.Style = "Table";
            tab.Borders.Color = Colors.Black;
            tab.Borders.Width = "0.3mm";
            tab.Borders.Left.Width = "0.3mm";
            tab.Borders.Right.Width = "0.3mm";
            tab.Rows.LeftIndent = "-0.3mm";

            Column column = tab.AddColumn();
            column.Width = "18.03cm";

            Row row = tab.AddRow();
            row.Borders.Color = Colors.Black;
            row.Borders.Width = "0.3mm";
            row.Borders.Top.Clear();
            row.Borders.Bottom.Clear();

            var cell = row.Cells[0];
            paragraph = cell.AddParagraph();
            paragraph.Format.Borders.DistanceFromTop = "0.5cm";
            paragraph.AddText("Dodavatel:");

            paragraph = cell.AddParagraph();
            paragraph.Style = "ReferenceObj";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.1mm";
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0.5cm";
            paragraph.Format.Borders.DistanceFromTop = "0.3cm";
            paragraph.AddFormattedText("\u00A0IČO: ", headText);
            paragraph.AddTab();
            paragraph.AddFormattedText(Data.ObjednaciMisto.ICO, boldText);
            // AddCharacter with SymbolName.Tab and count 1 inserts one tab, the same as AddTab,
            // moving the DIČ label to the next stop.
            paragraph.AddCharacter(MigraDocCore.DocumentObjectModel.SymbolName.Tab, 1);
            paragraph.AddFormattedText("\u00A0DIČ: ", headText);
            paragraph.AddFormattedText(Data.ObjednaciMisto.DIC, boldText);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Název: ", headText);
            paragraph.AddTab();
            paragraph.AddFormattedText(Data.ObjednaciMisto.Nazev, boldText);
            paragraph.AddTab();
            paragraph.AddFormattedText("\u00A0Jméno: ", headText);
            // Jméno is taken from documentInfo.Author, not from the supplier record; a null author
            // prints as empty, and the customer box below shows the same value.
            paragraph.AddFormattedText(documentInfo.Author ?? string.Empty, boldText);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Adresa: ", headText);
            paragraph.AddTab();
            paragraph.AddFormattedText(Data.ObjednaciMisto.Ulice + ", " + Data.ObjednaciMisto.Mesto + ",\u00A0" + Data.ObjednaciMisto.PSC, boldText);

            // Customer box: same layout as the supplier box, filled from Data.Zakaznik.
            Table tab2 = document.LastSection.AddTable();
            tab2.Style = "Table";
            tab2.Borders.Color = Colors.Black;
            tab2.Borders.Width = "0.3mm";
            tab2.Borders.Left.Width = "0.3mm";
            tab2.Borders.Right.Width = "0.3mm";
            tab2.Rows.LeftIndent = "-0.3mm";

            Column column2 = tab2.AddColumn();
            column2.Width = "18.03cm";

            Row row2 = tab2.AddRow();
            row2.Borders.Color = Colors.Black;
            row2.Borders.Width = "0.3mm";
            row2.Borders.Top.Clear();
            row2.Borders.Bottom.Clear();

            var cell2 = row2.Cells[0];
            paragraph = cell2.AddParagraph();
            paragraph.Format.Borders.DistanceFromTop = "0.5cm";
            paragraph.AddText("Objednatel\u00A0-\u00A0Klientské číslo:");

            paragraph = cell2.AddParagraph();
            paragraph.Style = "ReferenceObj";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.1mm";
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0.5cm";
            paragraph.Format.Borders.DistanceFromTop = "0.3cm";
            paragraph.AddFormattedText("\u00A0IČO: ", headText);
            paragraph.AddTab();
            paragraph.AddFormattedText(Data.Zakaznik.ICO, boldText);
            paragraph.AddCharacter(MigraDocCore.DocumentObjectModel.SymbolName.Tab, 1);
            paragraph.AddFormattedText("\u00A0DIČ: ", headText);
            paragraph.AddFormattedText(Data.Zakaznik.DIC, boldText);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Název: ", headText);
            paragraph.AddTab();
            paragraph.AddFormattedText(Data.Zakaznik.Nazev, boldText);
            paragraph.AddTab();
            paragraph.AddFormattedText("\u00A0Jméno: ", headText);
            paragraph.AddFormattedText(documentInfo.Author ?? string.Empty, boldText);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Adresa: ", headText);
            paragraph.AddTab();
            // If any address has TypAdresy 0 but none of those is Platne, FirstOrDefault returns
            // null and the address is left empty; an empty Adresy list also yields null here.
            Adresy adr = Data.Zakaznik.Adresy.Any(a => a.TypAdresy == (int)Adresa.TypAdresyEnum.Sídlo) ?
                Data.Zakaznik.Adresy.FirstOrDefault(f => f.TypAdresy == (int)Adresa.TypAdresyEnum.Sídlo && f.Platne) :
                Data.Zakaznik.Adresy.FirstOrDefault();
            paragraph.AddFormattedText(adr == null ? string.Empty : adr.Ulice + ", " + adr.Mesto + ",\u00A0" + adr.PSC, boldText);
            paragraph.AddTab();
            // Added to headerFrame, not to the section, so this paragraph sits inside the frame
            // after the title rather than after the customer table; zero top and bottom widths
            // leave only the side borders.
            paragraph = headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.Borders.Top.Width = 0;
            paragraph.Format.Borders.Bottom.Width = 0;
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";

            paragraph.AddFormattedText("\u00A0Datum objednávky: ", headText);
            paragraph.AddTab();
            paragraph.AddFormattedText(Data.DatumObjednavky, boldText);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Termín dodání: ", headText);
            paragraph.AddTab();
            paragraph.AddFormattedText(Data.TerminDodani, boldText);
            paragraph.AddTab();
            paragraph.AddFormattedText("\u00A0Doprava: ", headText);
            paragraph.AddFormattedText(Data.Doprava, boldText);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Dodací místo: ", headText);
            paragraph.AddFormattedText("\u00A0" + Data.DodaciMisto.Ulice + ",\u00A0" + Data.DodaciMisto.Mesto + ",\u00A0" + Data.DodaciMisto.PSC, boldText);
            paragraph.AddLineBreak();
            // The note and its line break appear only for a non-empty PoznamkaObjednavky; the
            // unconditional break after it leaves a blank line before the parts table.
            if (!string.IsNullOrEmpty(Data.PoznamkaObjednavky))
            {
                paragraph.AddFormattedText("\u00A0" + Data.PoznamkaObjednavky);
                paragraph.AddLineBreak();
            }
            paragraph.AddLineBreak();

            // Assigns the inherited table field; FillContent adds its rows to this same object, so
            // it relies on this table having been built here.
            table = document.LastSection.AddTable();
            table.Style = "Table";
            table.Borders.Color = Colors.Black;
            table.Borders.Width = "0.3mm";
            table.Borders.Left.Width = "0.3mm";
            table.Borders.Right.Width = "0.3mm";
            table.Rows.LeftIndent = 0;

            //// Before you can add a row, you must define the columns
            table.AddColumn("1cm").Format.Alignment = ParagraphAlignment.Center;
            // Widths 1+3+4+10 cm total 18cm, for number, quantity, part code and description.
            table.AddColumn("3cm").Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn("4cm").Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn("10cm").Format.Alignment = ParagraphAlignment.Center;


            row = table.AddRow();
            // HeadingFormat makes MigraDoc repeat this row at the top of every page the table
            // continues onto.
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

            // Draws a single 0.75pt box around columns 0 to 3 of row 0, which frames the heading
            // row only.
            table.SetEdge(0, 0, 4, 1, Edge.Box, BorderStyle.Single, 0.75, Color.Empty);
        }
        /// <summary>
        /// Writes one title row per kind followed by that kind's parts, then one totals row.
        /// GroupBy keeps groups in the order each key first appears, and parts keep list order
        /// inside a group.
        /// </summary>
        protected override void FillContent()
        {
            // cislo and mnozstvi run across all groups: with two parts in the first group and one
            // in the second, rows are numbered 1, 2, 3.
            int cislo = 0;
            decimal mnozstvi = 0;
            List<Dily> vypis = Data.Dily;
            var skupiny = Data.Dily.GroupBy(g => g.Druh);

            // The kind list is fetched once and searched for each group.
            var druhy = new SelbeVan.SelbeVanine().getDruhyList();
            // title is an inherited format object, so clearing Italic changes it for every later
            // use, including the totals row.
            title.Italic = false;
            foreach (var skupina in skupiny)
            {
                // A null Druh is looked up as Guid.Empty; when no kind matches, the group is
                // titled "Obecné", and a matched kind with a null Nazev gives an empty title.
                var druhID = skupina.Key ?? Guid.Empty;
                var druh = druhy.FirstOrDefault(f => f.DruhID.Equals(druhID));

                Row row = table.AddRow();
                row.TopPadding = 1.5;
                row.Cells[0].Shading.Color = Colors.White;
                row.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
                // MergeRight = 3 joins this cell with the three to its right, so the group title
                // spans all four columns.
                row.Cells[0].MergeRight = 3;
                var p = row.Cells[0].AddParagraph(); ;
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                p.AddFormattedText((druh == null ? "Obecné" : druh.Nazev) ?? "", title);


                var dv = skupina.ToList();
                foreach (var d in dv)
                {
                    cislo = cislo + 1;
                    // Mnozstvi is read through .Value, so a part with no quantity throws
                    // InvalidOperationException here. Quantities are added regardless of
                    // MernaJednotka: 2 [ks] and 1.5 [m] sum to 3.5.
                    mnozstvi = mnozstvi + d.Mnozstvi.Value;
                    Row row2 = table.AddRow();
                    row2.TopPadding = 1.5;
                    row2.Cells[0].Shading.Color = Colors.White;
                    row2.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
                    var p3 = row2.Cells[0].AddParagraph();
                    row2.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                    p3.AddFormattedText(cislo.ToString(), TextFormat.NotBold);

                    var p4 = row2.Cells[1].AddParagraph();
                    row2.Cells[1].Format.Alignment = ParagraphAlignment.Center;
                    // Shows the quantity followed by its unit in brackets, for example "2 [ks]".
                    p4.AddFormattedText((d.Mnozstvi).ToString() + " [" + d.MernaJednotka + "]", TextFormat.NotBold);

                    var p2 = row2.Cells[2].AddParagraph();
                    row2.Cells[2].Format.Alignment = ParagraphAlignment.Left;
                    p2.AddFormattedText(d.Oznaceni, TextFormat.NotBold);

                    var p5 = row2.Cells[3].AddParagraph();
                    row2.Cells[3].Format.Alignment = ParagraphAlignment.Left;
                    p5.AddFormattedText(d.Nazev, TextFormat.NotBold);

                }
            }
            Row row3 = table.AddRow();
            row3.TopPadding = 1.5;
            row3.Cells[0].Shading.Color = Colors.White;
            row3.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
            // The totals row also spans all four columns.
            row3.Cells[0].MergeRight = 3;
            var p5r = row3.Cells[0].AddParagraph(); ;
            row3.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            p5r.Style = "Reference";
            p5r.Format.Borders.Color = Colors.Black;
            p5r.Format.Borders.Width = 0;
            p5r.Format.SpaceBefore = "0cm";
            p5r.Format.SpaceAfter = "0cm";
            title.Italic = false;
            p5r.AddFormattedText("\u00A0Počet položek: ", title);
            // vypis is Data.Dily itself, so this counts parts, not groups; an empty list gives no
            // group rows and totals of 0 and 0.
            p5r.AddFormattedText(vypis.Count.ToString(), bold);
            p5r.AddTab();
            p5r.AddFormattedText("Počet dílů: ", title);
            p5r.AddFormattedText((mnozstvi).ToString(), bold);
            p5r.AddTab();
            p5r.AddLineBreak();
        }
    }

    /// <summary>
    /// Flat variant whose Data and table come from ExportSumarReport; positions are written in list
    /// order with no grouping or title rows.
    /// </summary>
    public class ExportSumarDiluReport : ExportSumarReport
    {
        protected override void FillContent()
        {
            int cislo = 0;
            decimal mnozstvi = 0;
            // Each position becomes one numbered row; Mnozstvi is added directly without .Value,
            // and like the grouped report the sum ignores units.
            List<DilyPoziceExportInfo> vypis = Data.Dily;
            foreach (DilyPoziceExportInfo pol in vypis)
            {
                cislo = cislo + 1;
                mnozstvi = mnozstvi + pol.Mnozstvi;
                Row row = table.AddRow();
                row.TopPadding = 1.5;
                row.Cells[0].Shading.Color = Colors.White;
                row.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
                var p = row.Cells[0].AddParagraph();
                row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                p.AddFormattedText(cislo.ToString(), TextFormat.NotBold);

                var p2 = row.Cells[1].AddParagraph();
                row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
                p2.AddFormattedText((pol.Mnozstvi).ToString() + " [" + pol.MernaJednotka + "]", TextFormat.NotBold);

                var p3 = row.Cells[2].AddParagraph();
                row.Cells[2].Format.Alignment = ParagraphAlignment.Left;
                p3.AddFormattedText(pol.Oznaceni, TextFormat.NotBold);

                var p4 = row.Cells[3].AddParagraph();
                row.Cells[3].Format.Alignment = ParagraphAlignment.Left;
                p4.AddFormattedText(pol.Nazev, TextFormat.NotBold);
            }
            Row row2 = table.AddRow();
            row2.TopPadding = 1.5;
            row2.Cells[0].Shading.Color = Colors.White;
            row2.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
            // MergeRight = 3 makes the totals cell span all four columns.
            row2.Cells[0].MergeRight = 3;
            var p5 = row2.Cells[0].AddParagraph(); ;
            row2.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            p5.Style = "Reference";
            p5.Format.Borders.Color = Colors.Black;
            p5.Format.Borders.Width = 0;
            p5.Format.Borders.Top.Width = 0;
            p5.Format.Borders.Bottom.Width = 0;
            p5.Format.SpaceBefore = "0cm";
            p5.Format.SpaceAfter = "0cm";
            p5.AddFormattedText("\u00A0Počet položek: ", title);
            // Shows the number of positions in the list, which equals the last row number written
            // above.
            p5.AddFormattedText(vypis.Count.ToString(), bold);
            p5.AddTab();
            p5.AddFormattedText("Počet dílů: ", title);
            p5.AddFormattedText((mnozstvi).ToString(), bold);
            p5.AddLineBreak();
        }
    }
}
