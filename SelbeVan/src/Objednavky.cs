/*
 * Entity row that combines Guid references (ObjednaciMisto, DodaciMisto, Doprava, Osoba, Zakaznik,
 * VolitelnyText) with two dates, two int counters and an optional Cena. Virtual properties carry
 * the related Adresy, Doprava, ObjednaciMista, Texty, Uzivatele and Zakaznici rows. Three link
 * collections start empty in the constructor.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Objednavky
    {
        public Objednavky()
        {
            this.SadyDilu2Objednavky = new HashSet<SadyDilu2Objednavky>();
            this.Zakazky2Objednavky = new HashSet<Zakazky2Objednavky>();
            this.Dily2Objednavky = new HashSet<Dily2Objednavky>();
        }
    
        public System.Guid ObjednavkaID { get; set; }
        public string Oznaceni { get; set; }
        /// <summary>
        /// DateTime is not nullable, so an instance whose date is never assigned holds
        /// DateTime.MinValue here. The same applies to DatumVytvoreni.
        /// </summary>
        public System.DateTime TerminDodani { get; set; }
        public System.DateTime DatumVytvoreni { get; set; }
        public System.Guid ObjednaciMisto { get; set; }
        public System.Guid DodaciMisto { get; set; }
        public System.Guid Doprava { get; set; }
        public System.Guid Osoba { get; set; }
        public string Poznamka { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid VolitelnyText { get; set; }
        public int PoradoveCislo { get; set; }
        public int PoradoveCisloZakaznika { get; set; }
        /// <summary>
        /// Cena is nullable, so null (no value stored) stays distinct from a Cena of 0.
        /// </summary>
        public Nullable<decimal> Cena { get; set; }
    
        public virtual Adresy Adresy { get; set; }
        /// <summary>
        /// C# allows only one member named Doprava, and the Guid property already uses that name,
        /// so the related Doprava row is reached through Doprava1.
        /// </summary>
        public virtual Doprava Doprava1 { get; set; }
        public virtual ObjednaciMista ObjednaciMista { get; set; }
        public virtual Texty Texty { get; set; }
        public virtual Uzivatele Uzivatele { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
        public virtual ICollection<SadyDilu2Objednavky> SadyDilu2Objednavky { get; set; }
        public virtual ICollection<Zakazky2Objednavky> Zakazky2Objednavky { get; set; }
        public virtual ICollection<Dily2Objednavky> Dily2Objednavky { get; set; }
    }
}
