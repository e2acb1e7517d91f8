/*
 * Holds one Bezpecnosti record: a Guid key and a string Hodnota, with no relations.
 */
using System;

namespace SelbeVan
{
    public class Bezpecnosti
    {
        public System.Guid BezpecnostID { get; set; }

        public string Hodnota { get; set; }
    }
}
