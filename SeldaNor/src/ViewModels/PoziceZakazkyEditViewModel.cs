using System;

namespace SeldaNor.ViewModels
{
    /// <summary>
    /// Holds the identifiers and options handed to the position edit view.
    /// </summary>
    public class PoziceZakazkyEditViewModel
    {

        /// <summary>
        /// Each view model creates its own engine instance in the constructor.
        /// </summary>
        protected SelbeVan.SelbeVanine ke;

        public bool AllowVlastnost { get; set; }

        public ComputeEngine.CEngine ComputeEng { get; set; }
        public string OznaceniPozice { get; set; }
        public Guid PoziceZakazky { get; set; }
        public Guid ProfilovySystem { get; set; }
        public Guid Zakazka { get; set; }
        public Guid Zakaznik { get; set; }
        public PoziceZakazkyEditViewModel()
        {
            // The engine is built on construction, so creating this view model always creates a
            // SelbeVanine. ComputeEng, by contrast, stays null until it is assigned.
            ke = new SelbeVan.SelbeVanine();
        }
    }
}
