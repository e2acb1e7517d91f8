/*
 * Entity row that references a Zakazka, HotovaSestava, Otvirani, Dorn, Barva, KlikaID and
 * TypSestavy by Guid. It adds Oznaceni, Poznamka, an int Mnozstvi, three bool flags, an optional
 * Cena and DatumVytvoreni. Seven collections hold related rows, such as RozmeryPoziceZakazek,
 * PoziceZakazekKliky and PoziceZakazekDorny. The constructor starts all seven empty, so a new
 * instance can be filled before it is added through SeldaNorEntities.PoziceZakazek.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class PoziceZakazek
    {
        public PoziceZakazek()
        {
            this.PoziceZakazekDataZmeny = new HashSet<PoziceZakazekDataZmeny>();
            this.PoziceZakazekKliky = new HashSet<PoziceZakazekKliky>();
            this.RozmeryPoziceZakazek = new HashSet<RozmeryPoziceZakazek>();
            this.Vlastnosti2PoziceZakazek = new HashSet<Vlastnosti2PoziceZakazek>();
            this.VlastnostiHotoveSestavyPozice = new HashSet<VlastnostiHotoveSestavyPozice>();
            this.PoziceZakazekDorny = new HashSet<PoziceZakazekDorny>();
            this.DilyPozice = new HashSet<DilyPozice>();
        }
    
        public System.Guid PoziceZakazkyID { get; set; }
        public System.Guid Zakazka { get; set; }
        public string Oznaceni { get; set; }
        public string Poznamka { get; set; }
        public System.Guid HotovaSestava { get; set; }
        public System.Guid Otvirani { get; set; }
        public short SmerOtvirani { get; set; }
        /// <summary>
        /// Mnozstvi is an int here, while PoziceZakazky and vw_PoziceZakazekEx use decimal. Copying
        /// a decimal into it needs an explicit cast, which drops the fraction, so 2.7 becomes 2.
        /// </summary>
        public int Mnozstvi { get; set; }
        public System.Guid Dorn { get; set; }
        public System.Guid Barva { get; set; }
        public bool Zamykatelny { get; set; }
        public bool Krytky { get; set; }
        public bool Klika { get; set; }
        public System.Guid KlikaID { get; set; }
        /// <summary>
        /// Cena is nullable: null means no value is stored, which differs from 0.
        /// </summary>
        public Nullable<decimal> Cena { get; set; }
        public System.DateTime DatumVytvoreni { get; set; }
        public System.Guid TypSestavy { get; set; }
    
        public virtual Barvy Barvy { get; set; }
        public virtual HotoveSestavy HotoveSestavy { get; set; }
        /// <summary>
        /// The Guid property already takes the name Otvirani, and C# allows one member per name, so
        /// the related Otvirani row is reached through Otvirani1.
        /// </summary>
        public virtual Otvirani Otvirani1 { get; set; }
        public virtual Zakazky Zakazky { get; set; }
        /// <summary>
        /// Being virtual, these collections can be overridden by Entity Framework proxies, which
        /// load them on first access when lazy loading is enabled.
        /// </summary>
        public virtual ICollection<PoziceZakazekDataZmeny> PoziceZakazekDataZmeny { get; set; }
        public virtual ICollection<PoziceZakazekKliky> PoziceZakazekKliky { get; set; }
        public virtual ICollection<RozmeryPoziceZakazek> RozmeryPoziceZakazek { get; set; }
        public virtual ICollection<Vlastnosti2PoziceZakazek> Vlastnosti2PoziceZakazek { get; set; }
        public virtual ICollection<VlastnostiHotoveSestavyPozice> VlastnostiHotoveSestavyPozice { get; set; }
        public virtual ICollection<PoziceZakazekDorny> PoziceZakazekDorny { get; set; }
        public virtual ICollection<DilyPozice> DilyPozice { get; set; }
    }
}
