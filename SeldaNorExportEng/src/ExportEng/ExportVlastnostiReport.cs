/*
 * Exports a property overview to PDF as two tables, each in its own section. The first lists the
 * variants of the selected property (key and name); the second lists the groups and subgroups that
 * contain it. EDVlastnosti carries the input: the property, whose Nazev appears in both titles,
 * and the two lists that become table rows. Export stores the data, builds and fills the variant
 * table, then calls the inherited CreateDataPage. Both tables pass through the shared table field,
 * so each table must be filled before the next layout step replaces it.
 */
using SelbeVan;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNor.ExportEng{
    /// <summary>
    /// Struktura obsahující informace potřebné pro export sestavy
    /// </summary>
    public class EDVlastnosti{  
        /// <summary>
        /// seznam variant vybrané vlastnosti
        /// </summary>
        public List<Varianty> VariantyList;
        /// <summary>
        /// seznam skupin a podskupin obsahujících vybranou vlastnost
        /// </summary>
        public List<SkupinyPodskupinyInfo> SkupinyPodskupinyList;
        /// <summary>
        /// vybraná vlastnost
        /// </summary>
        public Vlastnosti Vlastnost;        
        
        /// <summary>
        /// Konstruktor struktury
        /// </summary>
        public EDVlastnosti(){
        }
    }

    /// <summary>
    /// Vlastní export sestavy do formátu PDF
    /// </summary>
    public class ExportVlastnostiReport:ExportPDFBase{
        /// <summary>
        /// data předávaná ke spracování sestavy
        /// </summary>
        protected EDVlastnosti Data;
        
        /// <summary>
        /// Konstruktor objektu exportu
        /// </summary>
        public ExportVlastnostiReport():base(){
            
        }
        /// <summary>
        /// Metoda ke spracování dat a exportování sestavy
        /// </summary>
        /// <param name="VlastnostiData">data předávaná ke spracování sestavy</param>
		public void Export(EDVlastnosti VlastnostiData){
            // Data must be set first, since both layouts read Data.Vlastnost.Nazev and both fill
            // steps iterate Data's lists. Without it Data is still null from the empty
            // constructor.
            this.Data = VlastnostiData;
            // The variant table must be built and filled here, before CreateDataPage. CreatePage
            // later points this.table at a new five-column table, and any variant rows added after
            // that would land in the wrong table.
            CreateDataVariantaPage();
            CreateDataPage();
        }
        /// <summary>
        /// Metoda pro spuštění tvorby sestavy a plnění daty
        /// </summary>
        private void CreateDataVariantaPage(){            
            // The layout must run before the fill step, because FillVariantaContent adds rows to
            // the this.table that CreateVariantaPage has just created.
            CreateVariantaPage();
            FillVariantaContent();
        }
        
		/// <summary>
		/// Metoda ke zpracování dat a jejich následného zobrazení v sestavě
		/// </summary>
        private void FillVariantaContent(){
            // Each Varianty yields one row: Klic in column 0 and Nazev in column 1. VariantyList
            // must not be null. An empty list leaves only the heading row.
            foreach(Varianty varianta in this.Data.VariantyList){
                Row row = this.table.AddRow();
                row.TopPadding = 1.5;
                row.Cells[0].Shading.Color = Colors.White;
                row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                Paragraph paragraph = row.Cells[0].AddParagraph();
                row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                paragraph.AddFormattedText(varianta.Klic, TextFormat.Bold);
                
                paragraph = row.Cells[1].AddParagraph();
                row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
                row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                paragraph.AddFormattedText(varianta.Nazev, TextFormat.Bold);
            }
        }

        /// <summary>
        /// Metoda k vytvoření stránky exportu. Přidání hlavičky, zápatí a tabulky.
        /// </summary>
		private void CreateVariantaPage(){
            // A new section holds the variant table, separate from the section that CreatePage
            // adds later for the groups table.
            Section sectionHeader = this.document.AddSection();
            // The paragraph returned by CreateFooter is used only as the font template for the
            // cloned fonts below.
            Paragraph paragraph = CreateFooter(sectionHeader);
            
            XPdfFontOptions sitefontOptions = new XPdfFontOptions(PdfFontEncoding.Unicode);
            XFont siteFont = new XFont("Times New Roman", 12, XFontStyle.Regular,
                sitefontOptions);

            Font font = paragraph.Format.Font.Clone();
            font.Bold = true;

            Font itFont = paragraph.Format.Font.Clone();
            itFont.Italic = true;
            itFont.Bold = true;
            itFont.Color = Colors.RoyalBlue;

            Font hFont = new Font("Times New Roman",16);
            hFont.Color = Colors.DarkGreen;
            hFont.Bold = true;


            // The frame is 16.2 cm wide, the same as the 3.0 + 13.2 cm of the two table columns,
            // so the title box lines up with the table.
            this.headerFrame = sectionHeader.AddTextFrame();
            this.headerFrame.Width = "16.2cm";


            paragraph = this.headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.SpaceBefore = "1cm";
            paragraph.Format.SpaceAfter = "0cm";

            // Non-breaking spaces join the fixed words of the title so the line does not wrap
            // between them. The leading pair indents the text from the border. Vlastnost must not
            // be null, or reading Nazev throws.
            paragraph.AddFormattedText("\u00A0\u00A0Skupiny\u00A0a\u00A0podskupiny\u00A0obsahující\u00A0vlastnost\u00A0"+this.Data.Vlastnost.Nazev, hFont);
            paragraph.AddLineBreak();
            paragraph.AddText("\u00A0\u00A0Datum ");
            // The date field is filled in when the document is rendered. Unlike the summary
            // report, this title shows no page numbers.
            paragraph.AddDateField("dd.MM.yyyy");
            
            
            // An empty paragraph in the frame that shows only its left and right borders, because
            // its top and bottom border widths are zero.
            paragraph = this.headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.Borders.Top.Width = 0;
            paragraph.Format.Borders.Bottom.Width = 0;
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";

            // LastSection is sectionHeader, added at the start of this method, so the table
            // follows the title frame in the same section.
            this.table = document.LastSection.AddTable();
            this.table.Style = "Table";
            this.table.Borders.Color = Colors.Black;
            this.table.Borders.Width = "0.3mm";
            this.table.Borders.Left.Width = "0.3mm";
            this.table.Borders.Right.Width = "0.3mm";
            this.table.Rows.LeftIndent = 0;
            // Column 0 takes the variant key and column 1 the variant name, matching the order in
            // which FillVariantaContent writes its cells.
            this.table.AddColumn("3.0cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("13.2cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;

            Row row = this.table.AddRow();
            // HeadingFormat makes MigraDoc repeat this row on each page that a long variant list
            // spills onto.
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Shading.Color = Colors.LightBlue;
            row.Cells[0].AddParagraph("Klíč varianty");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[1].AddParagraph("Název varianty");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[1].VerticalAlignment = VerticalAlignment.Center;

            // Boxes the two-column heading row (column 0, row 0, two columns by one row) with a
            // single 0.75-point line.
            this.table.SetEdge(0, 0, 2, 1, Edge.Box, BorderStyle.Single, 0.75, Color.Empty);
        }
        
		/// <summary>
		/// Metoda k vytvoření stránky exportu. Přidání hlavičky, zápatí a tabulky.
		/// </summary>
		protected override void CreatePage()
        {
            // Second section of the export, holding the groups and subgroups table. It runs after
            // the variant table has been filled, because it reassigns the shared table field.
            Section sectionHeader = this.document.AddSection();
            Paragraph paragraph = CreateFooter(sectionHeader);
            
            XPdfFontOptions sitefontOptions = new XPdfFontOptions(PdfFontEncoding.Unicode);
            XFont siteFont = new XFont("Times New Roman", 12, XFontStyle.Regular,
                sitefontOptions);

            Font font = paragraph.Format.Font.Clone();
            font.Bold = true;

            Font itFont = paragraph.Format.Font.Clone();
            itFont.Italic = true;
            itFont.Bold = true;
            itFont.Color = Colors.RoyalBlue;

            Font hFont = new Font("Times New Roman",16);
            hFont.Color = Colors.DarkGreen;
            hFont.Bold = true;


            this.headerFrame = sectionHeader.AddTextFrame();
            this.headerFrame.Width = "16.2cm";


            paragraph = this.headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.SpaceBefore = "1cm";
            paragraph.Format.SpaceAfter = "0cm";

            // The title matches the variant page, so both sections carry the same heading with the
            // property name and date.
            paragraph.AddFormattedText("\u00A0\u00A0Skupiny\u00A0a\u00A0podskupiny\u00A0obsahující\u00A0vlastnost\u00A0"+this.Data.Vlastnost.Nazev, hFont);
            paragraph.AddLineBreak();
            paragraph.AddText("\u00A0\u00A0Datum ");
            paragraph.AddDateField("dd.MM.yyyy");
            
            
            paragraph = this.headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.Borders.Top.Width = 0;
            paragraph.Format.Borders.Bottom.Width = 0;
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";

            // This assignment replaces the variant table in this.table. From here on, FillContent
            // writes into the five-column table.
            this.table = document.LastSection.AddTable();
            this.table.Style = "Table";
            this.table.Borders.Color = Colors.Black;
            this.table.Borders.Width = "0.3mm";
            this.table.Borders.Left.Width = "0.3mm";
            this.table.Borders.Right.Width = "0.3mm";
            this.table.Rows.LeftIndent = 0;
            // The column widths 1.5 + 5.72 + 2.5 + 3.24 + 3.24 add up to 16.2 cm, the frame width.
            // The columns are group key, group name, subgroup key, subgroup name and note.
            this.table.AddColumn("1.5cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("5.72cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("2.5cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("3.24cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
            this.table.AddColumn("3.24cm").Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;

            Row row = this.table.AddRow();
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Shading.Color = Colors.LightBlue;
            row.Cells[0].AddParagraph("Klíč skupiny");
            row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[1].AddParagraph("Název skupiny");
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[2].AddParagraph("Klíč podskupiny");
            row.Cells[2].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[2].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[3].AddParagraph("Název podskupiny");
            row.Cells[3].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[3].VerticalAlignment = VerticalAlignment.Center;
            row.Cells[4].AddParagraph("Poznámka");
            row.Cells[4].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[4].VerticalAlignment = VerticalAlignment.Center;

            // Boxes the five-column heading row, starting at column 0, row 0, with a single
            // 0.75-point line.
            this.table.SetEdge(0, 0, 5, 1, Edge.Box, BorderStyle.Single, 0.75, Color.Empty);
        }
        /// <summary>
        /// Metoda ke zpracování dat a jejich následného zobrazení v sestavě
        /// </summary>
        protected override void FillContent(){
            // Each SkupinyPodskupinyInfo fills one row in column order: SKlic, SNazev, PKlic,
            // PNazev, PPoznamka. SkupinyPodskupinyList must not be null. An empty list leaves only
            // the heading row.
            foreach(SkupinyPodskupinyInfo skupinaPodskupina in this.Data.SkupinyPodskupinyList){
                Row row = this.table.AddRow();
                row.TopPadding = 1.5;
                row.Cells[0].Shading.Color = Colors.White;
                row.Cells[0].VerticalAlignment = VerticalAlignment.Center;
                Paragraph paragraph = row.Cells[0].AddParagraph();
                row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                paragraph.AddFormattedText(skupinaPodskupina.SKlic, TextFormat.Bold);
                
                paragraph = row.Cells[1].AddParagraph();
                row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
                row.Cells[1].VerticalAlignment = VerticalAlignment.Center;
                paragraph.AddFormattedText(skupinaPodskupina.SNazev, TextFormat.Bold);

                paragraph = row.Cells[2].AddParagraph();
                row.Cells[2].Format.Alignment = ParagraphAlignment.Center;
                row.Cells[2].VerticalAlignment = VerticalAlignment.Center;
                paragraph.AddFormattedText(skupinaPodskupina.PKlic, TextFormat.Bold);
                
                paragraph = row.Cells[3].AddParagraph();
                row.Cells[3].Format.Alignment = ParagraphAlignment.Center;
                row.Cells[3].VerticalAlignment = VerticalAlignment.Center;
                paragraph.AddFormattedText(skupinaPodskupina.PNazev, TextFormat.Bold);

                paragraph = row.Cells[4].AddParagraph();
                // The note column is the only one aligned left, which suits free text of varying
                // length; the key and name columns stay centred.
                row.Cells[4].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[4].VerticalAlignment = VerticalAlignment.Center;
                paragraph.AddFormattedText(skupinaPodskupina.PPoznamka, TextFormat.Bold);
            }
        }
    }
}
