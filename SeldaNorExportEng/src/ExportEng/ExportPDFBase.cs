using System.IO;
using System.Runtime.InteropServices;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore.Fonts;

namespace SeldaNor.ExportEng
{
    /// <summary>
    /// Společný základ sestav do PDF: dokument se styly, hlavička, tabulka, písma a zápatí.
    /// Potomek stránku vytvoří v CreatePage a naplní daty ve FillContent.
    /// </summary>
    public abstract class ExportPDFBase
    {
        #region Variables
        /// <summary>
        /// Dokument sestavy
        /// </summary>
        protected Document document;
        /// <summary>
        /// Rámeček hlavičky aktuální stránky
        /// </summary>
        protected TextFrame headerFrame;
        /// <summary>
        /// Tabulka aktuální stránky
        /// </summary>
        protected Table table;
        /// <summary>
        /// Písmo popisků
        /// </summary>
        protected Font title;
        /// <summary>
        /// Písmo hodnot
        /// </summary>
        protected Font bold;
        /// <summary>
        /// Popis dokumentu předaný do CreateDocument
        /// </summary>
        protected DocInfo documentInfo;
        #endregion

        #region Properties
        /// <summary>
        /// Adresář, do kterého GeneratePDF soubor uloží; prázdný znamená aktuální adresář
        /// </summary>
        public string ExportPath { get; set; }
        #endregion

        #region Constructors
        static ExportPDFBase()
        {
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                GlobalFontSettings.FontResolver = new ExportFontResolver();
        }

        public ExportPDFBase()
        {
            ExportPath = string.Empty;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Založí nový dokument s popisem, styly a písmy sestavy
        /// </summary>
        public void CreateDocument(DocInfo info)
        {
            documentInfo = info;
            document = new Document();
            document.Info.Title = info.Title ?? string.Empty;
            document.Info.Subject = info.Subject ?? string.Empty;
            document.Info.Author = info.Author ?? string.Empty;
            document.DefaultPageSetup.PageFormat = PageFormat.A4;
            document.DefaultPageSetup.LeftMargin = "2cm";
            document.DefaultPageSetup.RightMargin = "1.5cm";

            DefineStyles();

            bold = new Font();
            bold.Bold = true;
            title = new Font();
            title.Italic = true;
            title.Bold = true;
            title.Color = Colors.RoyalBlue;
        }

        /// <summary>
        /// Styly, které sestavy používají
        /// </summary>
        protected virtual void DefineStyles()
        {
            Style style = document.Styles[StyleNames.Normal];
            style.Font.Name = "Times New Roman";
            style.Font.Size = 10;

            style = document.Styles[StyleNames.Footer];
            style.Font.Size = 8;
            style.ParagraphFormat.TabStops.AddTabStop("17.5cm", TabAlignment.Right);

            style = document.Styles.AddStyle("Table", StyleNames.Normal);
            style.Font.Size = 9;

            // Hodnoty za popisky na 5 cm; tabulátor vpravo odsune datum a číslo stránky na pravý
            // okraj rámečku hlavičky.
            style = document.Styles.AddStyle("Reference", StyleNames.Normal);
            style.ParagraphFormat.SpaceBefore = "5mm";
            style.ParagraphFormat.SpaceAfter = "5mm";
            style.ParagraphFormat.TabStops.AddTabStop("5cm", TabAlignment.Left);
            style.ParagraphFormat.TabStops.AddTabStop("16cm", TabAlignment.Right);

            // Bloky dodavatele a objednatele: hodnoty za popisky a druhý sloupec.
            style = document.Styles.AddStyle("ReferenceObj", "Reference");
            style.ParagraphFormat.TabStops.ClearAll();
            style.ParagraphFormat.TabStops.AddTabStop("2.5cm", TabAlignment.Left);
            style.ParagraphFormat.TabStops.AddTabStop("9cm", TabAlignment.Left);
        }

        /// <summary>
        /// Vytvoří stránku s daty a doplní ji o obsah
        /// </summary>
        protected void CreateDataPage()
        {
            CreatePage();
            FillContent();
        }

        /// <summary>
        /// Vytvoří stránku s hlavičkou a tabulkou
        /// </summary>
        protected abstract void CreatePage();

        /// <summary>
        /// Doplní stránku o obsah
        /// </summary>
        protected abstract void FillContent();

        /// <summary>
        /// Vytvoří zápatí oddílu s názvem dokumentu a vrátí jeho odstavec
        /// </summary>
        public static Paragraph CreateFooter(Section section)
        {
            Paragraph paragraph = section.Footers.Primary.AddParagraph();
            paragraph.Format.Borders.Top.Width = "0.3mm";
            paragraph.Format.Borders.Top.Color = Colors.Black;
            paragraph.AddText(section.Document?.Info.Title ?? string.Empty);
            paragraph.AddTab();
            paragraph.AddDateField("dd.MM.yyyy HH:mm");
            return paragraph;
        }

        /// <summary>
        /// Vykreslí dokument do PDF souboru v ExportPath a vrátí jeho úplnou cestu
        /// </summary>
        public string GeneratePDF(string fileName)
        {
            PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
            renderer.Document = document;
            renderer.RenderDocument();

            string path = Path.Combine(ExportPath ?? string.Empty, fileName);
            renderer.PdfDocument.Save(path);
            return path;
        }
        #endregion
    }
}
