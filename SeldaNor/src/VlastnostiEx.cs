/*
 * Holds a selection flag, an ID and a name for one property.
 */
using System;

namespace SeldaNor
{
    internal class VlastnostiEx
    {
        public bool IsSelected { get; set; }
        public Guid VlastnostID { get; set; }
        public string Nazev { get; set; }
    }
}
