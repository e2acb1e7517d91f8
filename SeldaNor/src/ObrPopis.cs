using System;
using System.Windows.Media.Imaging;

namespace SeldaNor
{
    /// <summary>
    /// Třída obsahující ID nádobky, Označení názvu výrobku a Obrázek
    /// </summary>
    public class ObrPopis
    {
        /// <summary>
        /// NádobkaID
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Nazev Vyrobku
        /// </summary>
        public string Oznaceni { get; set; }

        /// <summary>
        /// Obrázek Výrobku
        /// </summary>
        public BitmapImage Obrazek { get; set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ObrPopis() { }
    }
}
