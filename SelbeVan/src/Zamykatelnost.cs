/*
 * Entity pairing a Guid ID with a single boolean Hodnota.
 */
using System;

namespace SelbeVan
{
    public partial class Zamykatelnost
    {
        public System.Guid ZamykatelnostID { get; set; }
        public bool Hodnota { get; set; }
    }
}
