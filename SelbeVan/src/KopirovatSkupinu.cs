using System;

namespace SelbeVan
{
    /// <summary>
    /// Parametry pro kopírvání podskupin
    /// </summary>
    public class KopirovatSkupinu
    {
        #region Properties
        /// <summary>
        /// ID skupiny originálu
        /// </summary>
        public Guid OriginalID { get; set; }
        /// <summary>
        /// ID cílové skupiny
        /// </summary>
        public Guid TargetID { get; set; }
        /// <summary>
        /// Název nové skupiny
        /// </summary>
        public String TargetName { get; set; }
        /// <summary>
        /// Klíč nové skupiny
        /// </summary>
        public String TargetKey { get; set; }
        /// <summary>
        /// Poznámky
        /// </summary>
        public String TargetPoznamka { get; set; }
        /// <summary>
        /// Příznak určující kopírovat závěr
        /// </summary>
        public ZpusobKopirovani KopieZaveru { get; set; }
        /// <summary>
        /// Příznak určující kopírovat klíč z originálu
        /// </summary>
        public ZpusobKopirovani KopieKlik { get; set; }
        /// <summary>
        /// Příznak určující kopírovat strukturu
        /// </summary>
        public ZpusobKopirovani KopieStruktury { get; set; }
        #endregion
    }
}
