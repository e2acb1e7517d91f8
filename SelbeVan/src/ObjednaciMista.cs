/*
 * Entity row with a Guid key and string fields Nazev, ICO, DIC, Ulice, Mesto and PSC, plus
 * collections of DefaultPoziceZakazek2Zakaznici and Objednavky rows.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class ObjednaciMista
    {
        /// <summary>
        /// Both collections start as empty HashSets, so a new instance can take rows at once, and
        /// adding the same instance twice leaves a single entry.
        /// </summary>
        public ObjednaciMista()
        {
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
            this.Objednavky = new HashSet<Objednavky>();
        }
    
        public System.Guid ObjednaciMistoID { get; set; }
        public string Nazev { get; set; }
        public string ICO { get; set; }
        public string DIC { get; set; }
        public string Ulice { get; set; }
        public string Mesto { get; set; }
        public string PSC { get; set; }
    
        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
        public virtual ICollection<Objednavky> Objednavky { get; set; }
    }
}
