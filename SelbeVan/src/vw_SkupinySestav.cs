/*
 * Flat class of scalar properties only; PoradiKridla is a byte, so its values lie between 0 and
 * 255.
 */
using System;

namespace SelbeVan
{
        public partial class vw_SkupinySestav
        {

            public System.Guid Skupina2SestavaID { get; set; }
            public System.Guid Sestava { get; set; }
            public System.Guid Skupina { get; set; }
            public string Klic { get; set; }
            public string Nazev { get; set; }
            public byte PoradiKridla { get; set; }
        }
    
}
