using System;

namespace SeldaNor
{
    /// <summary>
    /// Formáty ve kterých mohou sestavy být exportovány
    /// </summary>
    public enum FormatExportSestavy
    {
        /// <summary>
        /// Přenosný formát dokumentu
        /// </summary>
        PDF,
        /// <summary>
        /// Rich text formát
        /// </summary>
        RTF,
        /// <summary>
        /// Tabulka pro analýze dat
        /// </summary>
        CSV,
        /// <summary>
        /// Extensible Markup Language (XML), jejíž přednost je její strukturalizace
        /// </summary>
        XML,
        /// <summary>
        /// JavaScript Object Notation pro výměnu dat
        /// </summary>
        JSON
    }

}
