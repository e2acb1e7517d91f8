/*
 * Holds one Druh record: a Guid key and a Nazev, with no relations.
 */
using System;

namespace SelbeVan
{
    public class Druh
    {
        public System.Guid DruhID { get; set; }
        public string Nazev { get; set; }
    }
}
