/*
 * Renders a price list PDF for one position with MigraDocCore, one block per sash. Export stores
 * the position and resets the running totals. Then, for each index in Kridla, it sets
 * Data.ActKridlo and calls CreateDataPage. CreatePage lays out the header, the position details
 * and the table heading for that sash, and FillContent adds the priced part rows and the sash
 * footer. TotalSumPer1 collects the sash prices. On the last sash, flagged by LastItem,
 * FillContent adds the per-assembly total, the total for all assemblies and, when requested, the
 * running order total.
 */
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SeldaNor.ExportEng
{
	public class ExportCenovyListReport : ExportPDFBase
	{
		/// <summary>
		/// Position being printed; its ActKridlo selects the sash that CreatePage and FillContent
		/// read.
		/// </summary>
		protected EDCeny Data;
		/// <summary>
		/// True only while the last sash is processed, so the total lines are added once, at the
		/// end.
		/// </summary>
		protected bool LastItem;
		/// <summary>
		/// Sum of the sash prices of one assembly; reset by each Export and increased by
		/// FillContent.
		/// </summary>
		protected double TotalSumPer1;
		/// <summary>
		/// Price of all assemblies of the position, set on the last sash. If Kridla is empty, it
		/// keeps the value from an earlier Export.
		/// </summary>
		public double TotalPozSum { get { return _TotalPozSum; } }
		private double _TotalPozSum;
		/// <summary>
		/// Order total: it starts at the value passed to Export and has TotalPozSum added on the
		/// last sash.
		/// </summary>
		private double _TotalSum;
		private bool AddTotalSum;
		public ExportCenovyListReport() : base()
		{
			this.Data = new EDCeny();
			this.AddTotalSum = false;
		}
		/// <summary>
		/// The caller passes the order total so far, and after the last sash the page shows it plus
		/// this position, e.g. 1000 + 1500 = 2500.
		/// </summary>
		public void Export(EDCeny data, double aTotalSum)
		{
			this.Data = data;
			this.LastItem = false;
			this.TotalSumPer1 = 0;
			this._TotalSum = aTotalSum;
			AddTotalSum = true;
			// With no sashes nothing is rendered, and TotalPozSum is not recomputed.
			for (int i = 0; i < data.Kridla.Count; i++)
			{
				if (i == data.Kridla.Count-1)
				{
					this.LastItem = true;
				}
				// CreatePage and FillContent index Data.Kridla and filter parts by ActKridlo, so
				// ActKridlo has to hold the sash index before the page is built.
				this.Data.ActKridlo = i;
				CreateDataPage();
			}
		}
		/// <summary>
		/// Same loop without an order total; with AddTotalSum false, the order line is skipped.
		/// </summary>
		public void Export(EDCeny data)
		{
			this.Data = data;
			this.LastItem = false;
			this.TotalSumPer1 = 0;
			this._TotalSum = 0;
			AddTotalSum = false;
			for (int i = 0; i < data.Kridla.Count; i++)
			{
				if (i == data.Kridla.Count - 1)
				{
					this.LastItem = true;
				}
				this.Data.ActKridlo = i;
				CreateDataPage();
			}
		}
		/// <summary>
		/// Opens a new section for the current sash. It writes the header frame with the title, the
		/// date and the page/total-pages fields, then the position details, then the five-column
		/// table with its heading row. FillContent later adds rows to this table field.
		/// </summary>
		protected override void CreatePage()
		{
			var paragraph = CreateFooter(this.document.AddSection());
			var pdfFontOptions = new PdfSharpCore.Drawing.XPdfFontOptions(PdfSharpCore.Pdf.PdfFontEncoding.Unicode);
			var mainFont = new PdfSharpCore.Drawing.XFont("Times New Roman", 12, PdfSharpCore.Drawing.XFontStyle.Regular, pdfFontOptions);
			// Cloning keeps the bold and title changes off the footer paragraph's own font.
			Font bold = paragraph.Format.Font.Clone();
			bold.Bold = true;
			Font title = paragraph.Format.Font.Clone();
			title.Italic = true;
			title.Bold = true;
			title.Color = MigraDocCore.DocumentObjectModel.Colors.RoyalBlue;

			Font logoFont = new Font("Times New Roman", 16);
			logoFont.Color = MigraDocCore.DocumentObjectModel.Colors.DarkGreen;
			logoFont.Bold = true;

			//Hlavička
			headerFrame = this.document.LastSection.AddTextFrame();
			headerFrame.Width = "16.2cm";
			
			paragraph = headerFrame.AddParagraph();
			paragraph.Style = "Reference";
			paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
			paragraph.Format.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
			paragraph.Format.Borders.Width = "0.3mm";
			paragraph.Format.SpaceBefore = "1cm";
			paragraph.Format.SpaceAfter = "0cm";
			
			paragraph.AddFormattedText("\u00A0\u00A0Kování křídel - Cenový list", logoFont);
			paragraph.AddTab();

			paragraph.AddText( "Datum ");
			paragraph.AddDateField("dd.MM.yyyy");
			paragraph.AddText("\u00A0Strana ");
			paragraph.AddPageField();
			paragraph.AddText("/");
			// The page-count field counts the pages of the whole document, not just this sash's
			// section.
			paragraph.AddNumPagesField();

			paragraph = document.LastSection.AddParagraph();
			paragraph.Style = "Reference";
			
			paragraph.Format.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
			paragraph.Format.Borders.Width = "0.3mm";
			paragraph.Format.Borders.Top.Width = 0;
			paragraph.Format.Borders.Bottom.Width = 0;
			paragraph.Format.SpaceBefore = "0cm";
			paragraph.Format.SpaceAfter = "0cm";
			paragraph.Format.Borders.DistanceFromTop = "0.3cm";
			paragraph.Format.Borders.DistanceFromBottom = "0.2cm";
			paragraph.Format.Borders.DistanceFromRight = "0.2cm";

			paragraph.AddFormattedText("\u00A0Zakázka: ", title);
			paragraph.AddFormattedText(Data.Zakazka, bold);
			paragraph.AddLineBreak();

			if (!string.IsNullOrEmpty(Data.PoznamkaZakazky))
			{
				paragraph.AddFormattedText("\u00A0", title);
				paragraph.AddFormattedText(Data.PoznamkaZakazky);
				paragraph.AddLineBreak();
			}

			paragraph.AddFormattedText("\u00A0Číslo pozice: ", title);
			paragraph.AddFormattedText(Data.CisloPozice, bold);
			paragraph.AddLineBreak();

			paragraph.AddFormattedText("\u00A0Označení pozice: ", title);
			paragraph.AddFormattedText(Data.OznaceniPozice, bold);
			paragraph.AddTab();
			paragraph.AddFormattedText("\u00A0Množství: ", title);
			paragraph.AddFormattedText(Data.Mnozstvi, bold);
			paragraph.AddLineBreak();

			paragraph.AddFormattedText("\u00A0Sestava: ", title);
			paragraph.AddFormattedText(Data.Sestava, bold);
			paragraph.AddLineBreak();

			if (!string.IsNullOrEmpty(Data.PoznamkaPozice))
			{
				paragraph.AddFormattedText("\u00A0", title);
				paragraph.AddFormattedText(Data.PoznamkaPozice, bold);
				paragraph.AddLineBreak();
			}

			paragraph.AddFormattedText("\u00A0Kovací skupina: ", title);
			// Export keeps ActKridlo within Kridla; any other value makes this indexing throw.
			paragraph.AddFormattedText(Data.Kridla[Data.ActKridlo].SkupinaNazev, bold);
			paragraph.AddLineBreak();
			
			// Only entered dimensions are listed. The first line also gets the opening type and
			// the second line the cover, so with fewer than two entered dimensions those values
			// are not printed. E.g. with three dimensions: first plus Otvírka, second plus Krytka,
			// third alone.
			var rozmery = Data.Kridla[Data.ActKridlo].Rozmery.Where(r => r.Zadany).ToList();
			for (int i = 0; i < rozmery.Count; i++)
			{
				paragraph.AddFormattedText(String.Format("\u00A0{0}: ", rozmery[i].Nazev), title);
				paragraph.AddText(String.Format("{0} [mm]", rozmery[i].Hodnota.ToString()));

				switch (i)
				{
					case 0:
						paragraph.AddTab();
						paragraph.AddFormattedText("Otvírka: ", title);
						// Looks up the opening entry whose Hodnota equals Data.Otvirka (null if
						// none matches) and passes the 1-based sash number, ActKridlo + 1.
						var otvirani = SelbeVan.SelbeVanine.GetOtvirani(new SelbeVan.SelbeVanine().GetOtviraniList().FirstOrDefault(f => f.Hodnota == Data.Otvirka), Data.Zalamovani, (short)(Data.ActKridlo + 1));
						paragraph.AddFormattedText(otvirani, bold);
						break;
					case 1:
						paragraph.AddTab();
						paragraph.AddFormattedText("Krytka: ", title);
						paragraph.AddFormattedText(Data.Krytka, bold);
						break;
					default:
						break;
				}

				paragraph.AddLineBreak();

			}

			table = this.document.LastSection.AddTable();
			table.Style = "Table";
			table.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
			table.Borders.Width = "0.3mm";
			table.Borders.Left.Width = "0.3mm";
			table.Borders.Right.Width = "0.3mm";
			table.Rows.LeftIndent = 0;

			// Column widths 1 + 2.7 + 2.9 + 7.8 + 1.8 add up to 16.2 cm, the header frame width.
			Column column = table.AddColumn("1cm");
			column.Format.Alignment = ParagraphAlignment.Center;

			column = table.AddColumn("2.7cm");
			column.Format.Alignment = ParagraphAlignment.Center;

			column = table.AddColumn("2.9cm");
			column.Format.Alignment = ParagraphAlignment.Center;

			column = table.AddColumn("7.8cm");
			column.Format.Alignment = ParagraphAlignment.Center;

			column = table.AddColumn("1.8cm");
			column.Format.Alignment = ParagraphAlignment.Right;

			Row row = table.AddRow();
			// Heading format makes MigraDoc repeat this row at the top of each page the table
			// spans.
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

			row.Cells[4].AddParagraph("Cena");
			row.Cells[4].Format.Alignment = ParagraphAlignment.Center;
			
			// Boxes columns 0 to 3 of the heading row.
			table.SetEdge(0, 0, 4, 1, Edge.Box, BorderStyle.Single, 0.75, MigraDocCore.DocumentObjectModel.Color.Empty);

		}
		/// <summary>
		/// Fills the table built by CreatePage for the current sash, then adds footers with the
		/// item count, the part count and the sash price. On the last sash, it also adds the
		/// assembly and order totals.
		/// </summary>
		protected override void FillContent()
		{
			// Rows come back with Cena already multiplied by MnozstviVL, so the Cena column and
			// the sums below are line totals.
			List<DilyPoziceExportInfo> dil = Data.GetDilyCenovyList(Data.ActKridlo);
			int num = 0;
			// The part count is the sum of MnozstviVL, not of the Mnozstvi shown in each row.
			decimal sumaMn = dil.Sum(s => s.MnozstviVL);
			foreach (var item in dil)
			{
				num++;
				Row row = table.AddRow();
				row.TopPadding = 1.5;

				row.Cells[0].Shading.Color = Colors.White;
				row.Cells[0].VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
				var paragraph = row.Cells[0].AddParagraph();
				row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
				paragraph.AddFormattedText(num.ToString(), TextFormat.NotBold);

				Paragraph paragraph2 = row.Cells[1].AddParagraph();
				row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
				paragraph2.AddFormattedText(item.Mnozstvi + " [" + item.MernaJednotka + "]", TextFormat.NotBold);

				Paragraph paragraph3 = row.Cells[2].AddParagraph();
				row.Cells[2].Format.Alignment = ParagraphAlignment.Left;
				paragraph3.AddFormattedText(item.Oznaceni, TextFormat.NotBold);

				Paragraph paragraph4 = row.Cells[3].AddParagraph();
				row.Cells[3].Format.Alignment = ParagraphAlignment.Left;
				paragraph4.AddFormattedText(item.Nazev, TextFormat.NotBold);

				Paragraph paragraph5 = row.Cells[4].AddParagraph();
				row.Cells[4].Format.Alignment = ParagraphAlignment.Right;
				// Invariant F2 prints e.g. 50 as 50.00 with a dot, while the footers use the Czech
				// currency format.
				paragraph5.AddFormattedText(item.Cena.ToString("F2", CultureInfo.InvariantCulture), TextFormat.NotBold);
			}

			Paragraph Footer = document.LastSection.AddParagraph();
			Footer.Style = "Reference";
			Footer.Format.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
			Footer.Format.Borders.Width = "0.3mm";
			Footer.Format.Borders.Top.Width = 0;
			Footer.Format.SpaceBefore = "0cm";
			Footer.Format.SpaceAfter = "0cm";
			Footer.Format.LineSpacingRule = LineSpacingRule.Single;
			Footer.Format.Borders.DistanceFromRight = "0.2cm";
			Footer.AddFormattedText("\u00A0Počet položek: ", title);
			Footer.AddFormattedText(dil.Count.ToString(), bold);
			Footer.AddTab();
			Footer.AddFormattedText("Počet dílů: ", title);
			Footer.AddFormattedText(sumaMn.ToString(), bold);
			Footer.AddLineBreak();

			var FooterSumary = document.LastSection.AddParagraph();
			FooterSumary.Style = "Reference";
			FooterSumary.Format.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
			FooterSumary.Format.Borders.Width = "0.3mm";
			FooterSumary.Format.Borders.Top.Width = 0;
			FooterSumary.Format.SpaceBefore = "0cm";
			FooterSumary.Format.SpaceAfter = "0cm";
			FooterSumary.Format.LineSpacingRule = LineSpacingRule.Single;
			FooterSumary.Format.Borders.DistanceFromRight = "0.2cm";
			// Sash price, e.g. sashes priced 300 and 200 leave TotalSumPer1 at 500 when the last
			// sash is reached.
			var decCena = dil.Sum(s => s.Cena);
			TotalSumPer1 += (double)decCena;
			FooterSumary.AddFormattedText("\u00A0Cena: ", title);
			FooterSumary.AddFormattedText(decCena.ToString("C", CultureInfo.CreateSpecificCulture("cs-CZ")), bold);
			FooterSumary.AddLineBreak();

			if (LastItem)
			{
				var FooterTotal = document.LastSection.AddParagraph();
				FooterTotal.Style = "Reference";
				FooterTotal.Format.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
				FooterTotal.Format.Borders.Width = "0.3mm";
				FooterTotal.Format.Borders.Top.Width = 0;
				FooterTotal.Format.SpaceBefore = "0cm";
				FooterTotal.Format.SpaceAfter = "0cm";
				FooterTotal.Format.LineSpacingRule = LineSpacingRule.Single;
				FooterTotal.Format.Borders.DistanceFromRight = "0.2cm";

				FooterTotal.AddFormattedText("\u00A0Cena jedné sestavy: ", title);
				FooterTotal.AddTab();
				FooterTotal.AddFormattedText(TotalSumPer1.ToString("C", CultureInfo.CreateSpecificCulture("cs-CZ")), bold);
				FooterTotal.AddLineBreak();
				// Data.Mnozstvi must be integer text here, because int.Parse throws on anything
				// else, including the empty default. Example: 500 × 3 assemblies = 1500.
				var pocetSestav = int.Parse(Data.Mnozstvi);
				this._TotalPozSum = TotalSumPer1 * pocetSestav;
				FooterTotal.AddFormattedText("\u00A0Cena všech sestav: ", title);
				FooterTotal.AddTab();
				FooterTotal.AddFormattedText(TotalPozSum.ToString("C", CultureInfo.CreateSpecificCulture("cs-CZ")), bold);
				FooterTotal.AddLineBreak();

				if (AddTotalSum)
				{
					// Added only on the last sash, and only in the Export overload that takes an
					// order total.
					_TotalSum += TotalPozSum;
					var FooterTotal2 = document.LastSection.AddParagraph();
					FooterTotal2.Style = "Reference";
					FooterTotal2.Format.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
					FooterTotal2.Format.Borders.Width = "0.3mm";
					FooterTotal2.Format.Borders.Top.Width = 0;
					FooterTotal2.Format.SpaceBefore = "0cm";
					FooterTotal2.Format.SpaceAfter = "0cm";
					FooterTotal2.Format.LineSpacingRule = LineSpacingRule.Single;
					FooterTotal2.Format.Borders.DistanceFromRight = "0.2cm";
					// Font with an empty name, size 14 and bold, for the order total line.
					Font FontTotal = new Font("", 14);
					FontTotal.Bold = true;
					FooterTotal2.AddFormattedText("\u00A0Cena za zakázku: ", title);
					FooterTotal2.AddTab();
					FooterTotal2.AddFormattedText(_TotalSum.ToString("C", CultureInfo.CreateSpecificCulture("cs-CZ")), FontTotal);
					FooterTotal2.AddLineBreak();
				}
				
			}
		}
	}
}
