/*
 * Links a Varianty2Kliky, through VariantaKliky, to a Skupiny for one Zakaznik Guid; Vychozi is a
 * flag stored separately on each such row.
 */
using System;

namespace SelbeVan
{
    public partial class VariantyKliky2Skupiny
    {
        public System.Guid VariantyKliky2SkupinyID { get; set; }
        public System.Guid VariantaKliky { get; set; }
        public System.Guid Skupina { get; set; }
        public bool Vychozi { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual Skupiny Skupiny { get; set; }
        public virtual Varianty2Kliky Varianty2Kliky { get; set; }
    }
}
