/*
 * Holds one Dily record: a Guid key, text, price, weight and quantity columns, a required Jednotka
 * Guid with its Jednotky navigation, and eight child collections that the constructor sets to
 * empty HashSets.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class Dily
    {
        /// <summary>
        /// Only the collections are created; Jednotky stays null until assigned.
        /// </summary>
        public Dily()
        {
            this.Dily2SadyDilu = new HashSet<Dily2SadyDilu>();
            this.Doplnky = new HashSet<Doplnky>();
            this.OblibenePolozky = new HashSet<OblibenePolozky>();
            this.SumarDiluZakazky = new HashSet<SumarDiluZakazky>();
            this.Zavery = new HashSet<Zavery>();
            this.Dily2Objednavky = new HashSet<Dily2Objednavky>();
            this.Dily2Zakazky = new HashSet<Dily2Zakazky>();
            this.Dily2Varianty = new HashSet<Dily2Varianty>();
        }
    
        public System.Guid DilID { get; set; }

        public string Oznaceni { get; set; }

        public string Nazev { get; set; }

        /// <summary>
        /// RabatovaSkupina and Druh are nullable Guids, so a row may lack either, while Jednotka
        /// below is a plain Guid and cannot be null.
        /// </summary>
        public Nullable<System.Guid> RabatovaSkupina { get; set; }

        public decimal Cena { get; set; }

        public Nullable<System.Guid> Druh { get; set; }

        /// <summary>
        /// Nullable unlike Cena and Hmotnost, so code reading it must handle null.
        /// </summary>
        public Nullable<decimal> Mnozstvi { get; set; }

        public string MernaJednotka { get; set; }

        public decimal Hmotnost { get; set; }
        
        public System.Guid Jednotka { get; set; }

        public virtual Jednotky Jednotky { get; set; }

        public virtual ICollection<Dily2SadyDilu> Dily2SadyDilu { get; set; }

        public virtual ICollection<Doplnky> Doplnky { get; set; }

        public virtual ICollection<OblibenePolozky> OblibenePolozky { get; set; }

        public virtual ICollection<SumarDiluZakazky> SumarDiluZakazky { get; set; }

        public virtual ICollection<Zavery> Zavery { get; set; }

        public virtual ICollection<Dily2Objednavky> Dily2Objednavky { get; set; }

        public virtual ICollection<Dily2Zakazky> Dily2Zakazky { get; set; }

        public virtual ICollection<Dily2Varianty> Dily2Varianty { get; set; }
    }
}
