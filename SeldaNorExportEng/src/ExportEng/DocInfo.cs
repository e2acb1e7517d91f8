namespace SeldaNor.ExportEng
{
    /// <summary>
    /// Popis dokumentu sestavy, který se zapíše do vlastností PDF
    /// </summary>
    public class DocInfo
    {
        /// <summary>
        /// Název dokumentu
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Předmět dokumentu
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Autor, tj. přihlášený uživatel
        /// </summary>
        public string Author { get; set; }

        public DocInfo()
        {
            Title = Subject = Author = string.Empty;
        }
    }
}
