/*
 * Holds one Vlastnosti record, a Nazev with an optional int Typ, plus eight collections of records
 * that refer to it. These cover values attached to Varianty, PodskupinySkupin, PoziceZakazek and
 * HotoveSestavy, as well as its VlastnostiVycet list and MapaRozmeryVlastnosti entries.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Vlastnosti
    {
        public Vlastnosti()
        {
            // Each of the eight collections starts as an empty HashSet, so a new instance can be
            // enumerated at once and reports a Count of 0 for each.
            this.DataVarianty = new HashSet<DataVarianty>();
            this.MapaRozmeryVlastnosti = new HashSet<MapaRozmeryVlastnosti>();
            this.Vlastnosti2HotoveSestavy = new HashSet<Vlastnosti2HotoveSestavy>();
            this.Vlastnosti2PodskupinySkupin = new HashSet<Vlastnosti2PodskupinySkupin>();
            this.Vlastnosti2PoziceZakazek = new HashSet<Vlastnosti2PoziceZakazek>();
            this.Vlastnosti2Varianty = new HashSet<Vlastnosti2Varianty>();
            this.VlastnostiVycet = new HashSet<VlastnostiVycet>();
            this.VlastnostiHotoveSestavyPozice = new HashSet<VlastnostiHotoveSestavyPozice>();
        }
    
        public System.Guid VlastnostID { get; set; }
        public string Nazev { get; set; }
        /// <summary>
        /// Typ is nullable, so a record may have no type at all; the view classes also declare Typ
        /// as a nullable int.
        /// </summary>
        public Nullable<int> Typ { get; set; }
    
        public virtual ICollection<DataVarianty> DataVarianty { get; set; }
        public virtual ICollection<MapaRozmeryVlastnosti> MapaRozmeryVlastnosti { get; set; }
        public virtual ICollection<Vlastnosti2HotoveSestavy> Vlastnosti2HotoveSestavy { get; set; }
        public virtual ICollection<Vlastnosti2PodskupinySkupin> Vlastnosti2PodskupinySkupin { get; set; }
        public virtual ICollection<Vlastnosti2PoziceZakazek> Vlastnosti2PoziceZakazek { get; set; }
        public virtual ICollection<Vlastnosti2Varianty> Vlastnosti2Varianty { get; set; }
        public virtual ICollection<VlastnostiVycet> VlastnostiVycet { get; set; }
        public virtual ICollection<VlastnostiHotoveSestavyPozice> VlastnostiHotoveSestavyPozice { get; set; }
    }
}
