/*
 * Entity row with a Guid key and a decimal Hodnota, with no navigation properties.
 */
namespace SelbeVan
{
    using System;
    
    public partial class PoziceZakazekRozmeryZmeny
    {
        public System.Guid PoziceZakazekRozmeryZmenyID { get; set; }
        public decimal Hodnota { get; set; }
    }
}
