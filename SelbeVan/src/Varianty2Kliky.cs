/*
 * Holds a Varianty2Kliky record tied to one Varianty. Other records reach it through the
 * VariantyKliky2Skupiny and PoziceZakazekKliky collections, and VariantyKliky2Skupiny refers to it
 * by a key named VariantaKliky rather than Varianty2Kliky.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Varianty2Kliky
    {
        public Varianty2Kliky()
        {
            this.VariantyKliky2Skupiny = new HashSet<VariantyKliky2Skupiny>();
            this.PoziceZakazekKliky = new HashSet<PoziceZakazekKliky>();
        }
    
        public System.Guid Varianty2KlikyID { get; set; }
        public System.Guid Varianta { get; set; }
    
        public virtual Varianty Varianty { get; set; }
        public virtual ICollection<VariantyKliky2Skupiny> VariantyKliky2Skupiny { get; set; }
        public virtual ICollection<PoziceZakazekKliky> PoziceZakazekKliky { get; set; }
    }
}
