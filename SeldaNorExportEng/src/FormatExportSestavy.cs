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
        JSON,
        /// <summary>
        /// Sestava do PDF, které se po uložení otevře v prohlížeči systému
        /// </summary>
        Tisknout,
        /// <summary>
        /// Dokument Wordu, tj. Rich text formát
        /// </summary>
        Word = RTF,
        /// <summary>
        /// Sestava do PDF (výchozí volba výběru sestavy k tisku)
        /// </summary>
        Excel = PDF,
        /// <summary>
        /// Řádky sestavy do souboru CSV
        /// </summary>
        Csv = CSV,
        /// <summary>
        /// Řádky sestavy do souboru CSV pro Excel
        /// </summary>
        FormaExcel = CSV,
        /// <summary>
        /// Řádky sestavy do souboru CSV
        /// </summary>
        Exportovat = CSV
    }

}
