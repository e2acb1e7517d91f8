/*
 * Link entity joining one Zakaznici row to one Varianty row by Guid keys, with a virtual
 * navigation property for each side.
 */
using System;

namespace SelbeVan
{
    public partial class Zakaznici2Varianty
    {
        public System.Guid Zakaznici2VariantyID { get; set; }
        public System.Guid Varianta { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual Varianty Varianty { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
    }
}
