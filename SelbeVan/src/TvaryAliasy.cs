/*
 * Holds a TvarID Guid, an int InternalDataID, eight R alias strings, a Nazev, raw bytes in Obr and
 * the Skupiny that refer to it; it has three more alias fields than Tvary.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class TvaryAliasy
    {
        public TvaryAliasy()
        {
            this.Skupiny = new HashSet<Skupiny>();
        }
    
        public System.Guid TvarID { get; set; }
        public int InternalDataID { get; set; }
        public string R1alias { get; set; }
        public string R2alias { get; set; }
        public string R3alias { get; set; }
        public string R4alias { get; set; }
        public string R5alias { get; set; }
        public string R6alias { get; set; }
        public string R7alias { get; set; }
        public string R8alias { get; set; }
        public string Nazev { get; set; }
        public byte[] Obr { get; set; }
    
        public virtual ICollection<Skupiny> Skupiny { get; set; }
    }
}
