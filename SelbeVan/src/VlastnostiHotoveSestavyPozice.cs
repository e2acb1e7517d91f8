/*
 * Assigns a Hodnota to one Vlastnosti on the PoziceZakazek named by Pozice. Unlike the Vlastnosti2
 * records, it also exposes the value itself as a HodnotyVlastnosti navigation object.
 */
using System;

namespace SelbeVan
{
    public partial class VlastnostiHotoveSestavyPozice
    {
        public System.Guid VlastnostiHotoveSestavyPoziceID { get; set; }
        public System.Guid Pozice { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid Hodnota { get; set; }
    
        public virtual HodnotyVlastnosti HodnotyVlastnosti { get; set; }
        public virtual Vlastnosti Vlastnosti { get; set; }
        public virtual PoziceZakazek PoziceZakazek { get; set; }
    }
}
