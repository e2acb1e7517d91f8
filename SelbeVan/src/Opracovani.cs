/*
 * Entity row holding only a Guid key and a Typ string, with no navigation properties.
 */
namespace SelbeVan
{
    using System;
    
    public partial class Opracovani
    {
        public System.Guid OpracovaníID { get; set; }
        public string Typ { get; set; }
    }
}
