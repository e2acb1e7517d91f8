/*
 * Entity row attached to a PoziceZakazek by Guid, holding an int Vstup and a value in two forms: a
 * nullable Guid Hodnota and a string HodnotaVal.
 */
namespace SelbeVan
{
    using System;
    
    public partial class PoziceZakazekDataZmeny
    {
        public System.Guid PoziceZakazekDataZmenyID { get; set; }
        public System.Guid PoziceZakazek { get; set; }
        public int Vstup { get; set; }
        public Nullable<System.Guid> Hodnota { get; set; }
        public string HodnotaVal { get; set; }
    
        /// <summary>
        /// The related row uses the name PoziceZakazek1 because the Guid property already takes the
        /// name PoziceZakazek.
        /// </summary>
        public virtual PoziceZakazek PoziceZakazek1 { get; set; }
    }
}
