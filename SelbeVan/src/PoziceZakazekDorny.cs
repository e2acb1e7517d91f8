/*
 * Entity row pairing a PoziceZakazky Guid with a short Kridlo and a Dorn Guid, with navigations to
 * the Dorny and PoziceZakazek rows.
 */
namespace SelbeVan
{
    using System;
    
    public partial class PoziceZakazekDorny
    {
        public System.Guid PoziceZakazkyDornID { get; set; }
        public System.Guid PoziceZakazky { get; set; }
        public short Kridlo { get; set; }
        public System.Guid Dorn { get; set; }
    
        public virtual Dorny Dorny { get; set; }
        public virtual PoziceZakazek PoziceZakazek { get; set; }
    }
}
