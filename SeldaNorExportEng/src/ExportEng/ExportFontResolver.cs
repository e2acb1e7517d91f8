using PdfSharpCore.Fonts;
using PdfSharpCore.Utils;

namespace SeldaNor.ExportEng
{
    /// <summary>
    /// Písma sestav mimo Windows: Times New Roman tam není, zastoupí ho metricky shodné
    /// Liberation Serif (balík fonts-liberation); ostatní písma hledá PdfSharpCore v systému.
    /// </summary>
    public class ExportFontResolver : IFontResolver
    {
        private readonly FontResolver systemFonts = new FontResolver();

        public string DefaultFontName
        {
            get { return systemFonts.DefaultFontName; }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            if (familyName == "Times New Roman")
                familyName = "Liberation Serif";
            return systemFonts.ResolveTypeface(familyName, isBold, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            return systemFonts.GetFont(faceName);
        }
    }
}
