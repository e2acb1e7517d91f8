/*
 * Entity row pairing a PoziceZakazky Guid with a long Kridlo and a Klika Guid. The related Klika
 * row is reached through a Varianty2Kliky navigation, and the position through PoziceZakazek.
 */
namespace SelbeVan
{
    using System;
    
    public partial class PoziceZakazekKliky
    {
        public System.Guid PoziceZakazkyKlikaID { get; set; }
        public System.Guid PoziceZakazky { get; set; }
        public long Kridlo { get; set; }
        public System.Guid Klika { get; set; }
    
        public virtual Varianty2Kliky Varianty2Kliky { get; set; }
        public virtual PoziceZakazek PoziceZakazek { get; set; }
    }
}
