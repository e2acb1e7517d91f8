namespace SeldaNor
{
    /// <summary>
    /// Pro volbu o specifickou sestavu
    /// </summary>
    public enum TypTiskSestavy
    { 
        /// <summary>
        /// Výrobní list
        /// </summary>
        VyrobniList,
        /// <summary>
        /// Cenový list
        /// </summary>
        CenovyList,
        /// <summary>
        /// Sumarizační list pro výrobní díly
        /// </summary>
        SumarKomponent,
        /// <summary>
        /// seznam pozic
        /// </summary>
        SeznamPozic,
        /// <summary>
        /// sumarizační seznam dle dílů
        /// </summary>
        SumarDilu,
        /// <summary>
        /// sumarizační seznam dle dílů v objednávce
        /// </summary>
        SumarDiluObjednavky,
        /// <summary>
        /// přehled výskytu variant u vlastnosti
        /// </summary>
        PrehledPouzitiVlastnosti
    }
}
