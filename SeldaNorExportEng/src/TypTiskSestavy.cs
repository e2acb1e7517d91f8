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
        PrehledPouzitiVlastnosti,
        /// <summary>
        /// Výrobní list (jméno, pod kterým sestavu volí program)
        /// </summary>
        Vyrobni = VyrobniList,
        /// <summary>
        /// Cenový list
        /// </summary>
        Cenova = CenovyList,
        /// <summary>
        /// seznam pozic
        /// </summary>
        Sestavy = SeznamPozic,
        /// <summary>
        /// sumarizační list výrobních dílů celé zakázky
        /// </summary>
        ExportVse = SumarKomponent,
        /// <summary>
        /// sumář dílů zakázky
        /// </summary>
        ExportSumar = SumarDilu,
        /// <summary>
        /// objednávkový list
        /// </summary>
        Objednavka = SumarDiluObjednavky,
        /// <summary>
        /// objednávkový list (z editace objednávky)
        /// </summary>
        Objednavky = SumarDiluObjednavky
    }
}
