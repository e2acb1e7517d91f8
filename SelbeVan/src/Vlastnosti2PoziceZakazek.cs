/*
 * Assigns a Hodnota Guid to one Vlastnosti on one PoziceZakazek, with navigation objects for the
 * Vlastnosti and the PoziceZakazek but none for the Hodnota.
 */
using System;

namespace SelbeVan
{
    public partial class Vlastnosti2PoziceZakazek
    {
        public System.Guid Vlastnost2PoziceZakazkyID { get; set; }
        public System.Guid PoziceZakazky { get; set; }
        public System.Guid Vlastnost { get; set; }
        public System.Guid Hodnota { get; set; }
    
        public virtual Vlastnosti Vlastnosti { get; set; }
        public virtual PoziceZakazek PoziceZakazek { get; set; }
    }
}
