/*
 * Entity row holding only a Guid key and a string Hodnota.
 */
namespace SelbeVan
{
    using System;
    
    public partial class Pozice
    {
        public System.Guid PoziceID { get; set; }
        public string Hodnota { get; set; }
    }
}
