/*
 * A plain class that is neither partial nor equipped with navigation properties, holding a Nazev,
 * five R alias strings and raw bytes in Obr.
 */
using System;

namespace SelbeVan
{
    public class Tvary
    {
        public System.Guid TvarID { get; set; }
        public string Nazev { get; set; }
        public string R1alias { get; set; }
        public string R2alias { get; set; }
        public string R3alias { get; set; }
        public string R4alias { get; set; }
        public string R5alias { get; set; }
        public byte[] Obr { get; set; }
    }
}
