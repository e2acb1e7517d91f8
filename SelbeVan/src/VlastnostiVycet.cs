/*
 * Stores one string Hodnota in the list belonging to a Vlastnosti, which reaches it through its
 * VlastnostiVycet collection.
 */
using System;

namespace SelbeVan
{
    public partial class VlastnostiVycet
    {
        public System.Guid VlastnostiVycetID { get; set; }
        public System.Guid Vlastnost { get; set; }
        public string Hodnota { get; set; }
    
        public virtual Vlastnosti Vlastnosti { get; set; }
    }
}
