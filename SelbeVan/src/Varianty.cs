/*
 * Holds a Varianty record with a Klic, Nazev and Poznamka, plus six collections of join records
 * that point back to it, such as Vlastnosti2Varianty and Dily2Varianty.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Varianty
    {
        public Varianty()
        {
            // All six collections start as empty HashSets, so code can walk a new Varianty's links
            // without a null check. Nothing here fills them, so a new instance has no links until
            // some are added.
            this.Varianty2Kliky = new HashSet<Varianty2Kliky>();
            this.VariantyPodskupinySkupin = new HashSet<VariantyPodskupinySkupin>();
            this.Vlastnosti2Varianty = new HashSet<Vlastnosti2Varianty>();
            this.Zakaznici2Varianty = new HashSet<Zakaznici2Varianty>();
            this.Doplnky = new HashSet<Doplnky>();
            this.Dily2Varianty = new HashSet<Dily2Varianty>();
        }
    
        public System.Guid VariantaID { get; set; }
        public string Klic { get; set; }
        public string Nazev { get; set; }
        public string Poznamka { get; set; }
    
        public virtual ICollection<Varianty2Kliky> Varianty2Kliky { get; set; }
        public virtual ICollection<VariantyPodskupinySkupin> VariantyPodskupinySkupin { get; set; }
        public virtual ICollection<Vlastnosti2Varianty> Vlastnosti2Varianty { get; set; }
        public virtual ICollection<Zakaznici2Varianty> Zakaznici2Varianty { get; set; }
        public virtual ICollection<Doplnky> Doplnky { get; set; }
        public virtual ICollection<Dily2Varianty> Dily2Varianty { get; set; }
    }
}
