/*
 * Stores up to eight decimal Rozmer values for one PoradiKridla index of a PoziceZakazek record,
 * keyed by the PoziceZakazky Guid.
 */
using System;

namespace SelbeVan
{
    public partial class RozmeryPoziceZakazek
    {
        public System.Guid RozmerPoziceZakazkyID { get; set; }
        public System.Guid PoziceZakazky { get; set; }
        public short PoradiKridla { get; set; }
        /// <summary>
        /// Each Rozmer slot is nullable, so an unused slot is null rather than 0; a test for a
        /// missing value must use HasValue, because 0 can be a stored value.
        /// </summary>
        public Nullable<decimal> Rozmer1 { get; set; }
        public Nullable<decimal> Rozmer2 { get; set; }
        public Nullable<decimal> Rozmer3 { get; set; }
        public Nullable<decimal> Rozmer4 { get; set; }
        public Nullable<decimal> Rozmer5 { get; set; }
        public Nullable<decimal> Rozmer6 { get; set; }
        public Nullable<decimal> Rozmer7 { get; set; }
        public Nullable<decimal> Rozmer8 { get; set; }
    
        public virtual PoziceZakazek PoziceZakazek { get; set; }
    }
}
