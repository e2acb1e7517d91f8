/*
 * Holds a RabatoveSkupiny record with a string Oznaceni and a decimal Rabat, plus the join records
 * that attach it to Zakaznici; that collection starts as an empty HashSet.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class RabatoveSkupiny
    {
        public RabatoveSkupiny()
        {
            this.RabatoveSkupiny2Zakaznici = new HashSet<RabatoveSkupiny2Zakaznici>();
        }
    
        public System.Guid RabatovaSkupinaID { get; set; }
        public string Oznaceni { get; set; }
        public decimal Rabat { get; set; }
    
        public virtual ICollection<RabatoveSkupiny2Zakaznici> RabatoveSkupiny2Zakaznici { get; set; }
    }
}
