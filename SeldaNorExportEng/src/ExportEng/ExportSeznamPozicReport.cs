/*
 * Builds a PDF list of all positions of an order, split into pages by an estimated line count.
 * Export first computes the order total into data.Cena and copies the positions. For each page it
 * refills data.Pozice with the next slice and calls the base class's CreateDataPage. CreatePage
 * writes the order header into the inherited headerFrame, and FillContent appends one paragraph
 * listing every position currently in Data.Pozice, with its wings, groups and entered dimensions.
 * Because both overrides read Data.Pozice, each page sees only its own slice. After Export
 * returns, the caller's data.Pozice holds only the last page's positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeldaNor.DataEng;
using MelraTo;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;

namespace SeldaNor.ExportEng
{
    public class ExportSeznamPozicReport : ExportPDFBase
    {
        /// <summary>
        /// This is the same object passed to Export; its Pozice list is rewritten page by page.
        /// </summary>
        private EDSeznamPozic Data;
        #region Variables
        #endregion

        #region Constructors
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ExportSeznamPozicReport()
        {
            
        }
        #endregion

        #region Methods

        /// <summary>
        /// Exportuje data do PDF dokumentu
        /// </summary>
        /// <param name="data">Data k exportu</param>
        public void Export(EDSeznamPozic data)
        {
            // The count and the copy are taken before Data.Pozice is cleared, so the full list
            // survives the per-page refills.
            int pocetPozic = data.Pozice.Count;
            List<EDPoziceEx> seznamPozic = new List<EDPoziceEx>(data.Pozice);
            // The total is a plain sum of Cena. If that throws, the fallback multiplies each Cena
            // by Mnozstvi parsed as a double, using 1 when it does not parse: Cena 100 with
            // Mnozstvi "3" adds 300, and with "x" adds 100.
            try
            {
                data.Cena = data.Pozice.Sum(p => p.Cena).ToString();
            }
            catch (Exception)
            {
                double sum = 0;
                data.Pozice.ForEach(item =>
                {
                    double mnozstvi = double.TryParse(item.Mnozstvi, out double mn) ? mn : 1;
                    sum += item.Cena * mnozstvi;
                });
                // The total is stored as text with default ToString formatting, unlike the
                // per-position price, which FillContent shows with two decimals.
                data.Cena = sum.ToString();
            }

            Data = data;
            int skip = 0;
            int take = 0;
            // Each pass fills one page. With no positions the loop never runs and no page is
            // created.
            while (skip < pocetPozic)
            {
                int radky = 0;
                take = 0;
                for (; take < pocetPozic - skip; take++)
                {
                    // Each position is estimated at three lines per group plus four, and positions
                    // are added until the running estimate exceeds 31. For example, positions with
                    // 2, 2 and 3 groups cost 10, 10 and 13 lines. After the third the total is 33,
                    // so the loop breaks with take 2 and the third position starts the next page.
                    radky += seznamPozic[skip + take].Skupiny.Count * 3 + 4;
                    // The take > 0 guard keeps at least one position on each page. A position
                    // whose estimate alone exceeds 31 (10 groups give 34) still gets its own page,
                    // and skip always advances.
                    if (radky > 31 && take > 0)
                    {
                        break;
                    }
                }
                // Data.Pozice is replaced by the slice before CreateDataPage, so the page
                // overrides see only this page's positions.
                Data.Pozice.Clear();
                Data.Pozice.AddRange(seznamPozic.Skip(skip).Take(take));
                skip += take;
                CreateDataPage();
            }
        }

        /// <summary>
        /// Vytvoří stránku s daty
        /// </summary>
        protected override void CreatePage()
        {
            MigraDocCore.DocumentObjectModel.Section section = document.AddSection();

            Paragraph paragraph = CreateFooter(section);

            var options = new XPdfFontOptions(PdfFontEncoding.Unicode);
            var semiBoldFont = new XFont("Times New Roman", 12, XFontStyle.Regular, options);

            Font fontTitle = paragraph.Format.Font.Clone();
            fontTitle.Bold = true;
            Font fontSubtitle = paragraph.Format.Font.Clone();
            fontSubtitle.Italic = true;
            fontSubtitle.Bold = true;
            fontSubtitle.Color = Colors.RoyalBlue;
            Font fontMainTitle = new Font("Times New Roman", 16);
            fontMainTitle.Color = Colors.DarkGreen;
            fontMainTitle.Bold = true;

            headerFrame = section.AddTextFrame();
            headerFrame.Width = "16.2cm";

            paragraph = headerFrame.AddParagraph();
            paragraph.Style = "Reference";
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.SpaceBefore = "1cm";
            paragraph.Format.SpaceAfter = "0cm";
            paragraph.AddFormattedText("\u00A0\u00A0Kování křídel - Seznam pozic a křídel", fontMainTitle);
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
            paragraph.Format.Borders.Top.Width = 0;
            paragraph.Format.Borders.Bottom.Width = 0;
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";
            paragraph.AddFormattedText("\u00A0Zakázka: ", fontSubtitle);
            paragraph.AddFormattedText(Data.CisloZakazky, fontTitle);
            paragraph.AddLineBreak();
            // The order note is optional: when it is empty, neither the text nor its line break is
            // added.
            if (!string.IsNullOrEmpty(Data.PoznamkaZakazky))
            {
                paragraph.AddFormattedText("\u00A0", fontSubtitle);
                paragraph.AddFormattedText(Data.PoznamkaZakazky);
                paragraph.AddLineBreak();
            }
            paragraph.AddFormattedText("\u00A0Profilový systém: ", fontSubtitle);
            paragraph.AddFormattedText(Data.ProfilovySystem, fontTitle);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Cena zakázky: ", fontSubtitle);
            // Cena is set in Export, so this header depends on Export having run first. A
            // non-breaking space keeps the Kč suffix on the same line as the amount.
            paragraph.AddFormattedText(Data.Cena + "\u00A0Kč", fontTitle);
            paragraph.AddLineBreak();
            paragraph.AddFormattedText("\u00A0Zákazník: ", fontSubtitle);
            paragraph.AddFormattedText(Data.Zakaznik, fontTitle);
            paragraph.AddLineBreak();
        }

        /// <summary>
        /// Doplní o obsah
        /// </summary>
        protected override void FillContent()
        {
            // All positions of the page go into one bordered paragraph inside the header frame,
            // with line breaks between lines and tabs for columns. Export's estimate of three
            // lines per group plus four decides how many positions reach it.
            Paragraph paragraph = headerFrame.AddParagraph();
            paragraph.Format.LineSpacingRule = LineSpacingRule.OnePtFive;
            paragraph.Format.Borders.Color = Colors.Black;
            paragraph.Format.Borders.Width = "0.3mm";
            paragraph.Format.SpaceBefore = "0cm";
            paragraph.Format.SpaceAfter = "0cm";

            Data.Pozice.ForEach(pozice =>
            {
                paragraph.AddFormattedText("\u00A0Označení pozice: ", title);
                paragraph.AddFormattedText(pozice.OznaceniPozice, bold);
                {
                    paragraph.AddTab();
                    paragraph.AddTab();
                    paragraph.AddTab();
                    paragraph.AddTab();
                    paragraph.AddFormattedText("\u00A0Množství: ", title);
                    paragraph.AddFormattedText(pozice.Mnozstvi , bold);
                }
                paragraph.AddLineBreak();
                paragraph.AddFormattedText("\u00A0Sestava: ", title);
                paragraph.AddFormattedText(pozice.Sestava, bold);
                paragraph.AddLineBreak();
                // The position note is optional: when it is empty, neither the text nor its line
                // break is added.
                if (!string.IsNullOrEmpty(pozice.PoznamkaPozice))
                {
                    paragraph.AddFormattedText("\u00A0", title);
                    paragraph.AddFormattedText(pozice.PoznamkaPozice);
                    paragraph.AddLineBreak();
                }
                paragraph.AddFormattedText("\u00A0Cena pozice: ", title);
                // The position price is formatted with F2, so 1234.5 prints with two decimals as
                // 1234.50, using the current culture's decimal separator.
                paragraph.AddFormattedText(pozice.Cena.ToString("F2") + "\u00A0Kč", bold);
                paragraph.AddLineBreak();
                
                // Each wing is printed under its group. The group is found by matching the wing's
                // Skupina to SkupinaID, and because the result is used directly, every wing's
                // Skupina must match one of the position's groups.
                foreach (var item in pozice.Kridla)
                {
                    EDSkupiny skupina = pozice.Skupiny.Where(s => s.SkupinaID.Equals(item.Skupina)).FirstOrDefault();

                    paragraph.AddFormattedText("\u00A0Skupina pozice: ", title);
                    paragraph.AddFormattedText(skupina.Oznaceni, bold);

                    paragraph.AddLineBreak();

                    // i counts only entered dimensions because it is incremented inside the Zadany
                    // check. The first entered dimension gets the group's Otvirka on its line, the
                    // second gets the position's Krytka, and any others end with a plain line
                    // break.
                    int i = 0;
                    item.Rozmery.ForEach(r =>
                    {
                        if (r.Zadany)
                        {
                            paragraph.AddFormattedText("\u00A0" + r.Nazev);
                            paragraph.AddTab();
                            paragraph.AddFormattedText(r.Hodnota.ToString());
                            switch (i++)
                            {
                                case 0:
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddFormattedText("\u00A0Otvírka: ", title);
                                    paragraph.AddFormattedText(skupina.Otvirka);
                                    paragraph.AddLineBreak();
                                    break;
                                case 1:
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddTab();
                                    paragraph.AddFormattedText("\u00A0Krytka: ", title);
                                    paragraph.AddFormattedText(pozice.Krytka);
                                    paragraph.AddLineBreak();
                                    break;
                                default:
                                    paragraph.AddLineBreak();
                                    break;
                            }
                        }
                    });
                }
                // An extra line break after the last wing separates this position from the next.
                paragraph.AddLineBreak();
            });
        }
        #endregion
    }
}
