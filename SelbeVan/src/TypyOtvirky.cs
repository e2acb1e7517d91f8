/*
 * Holds a TypyOtvirky record with a string Kod and raw Obr bytes, plus the Skupiny that point to
 * it through their nullable TypOtvirky key.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class TypyOtvirky
    {
        public TypyOtvirky()
        {
            this.Skupiny = new HashSet<Skupiny>();
        }
    
        public System.Guid TypOtvirkyID { get; set; }
        public string Kod { get; set; }
        public byte[] Obr { get; set; }
    
        public virtual ICollection<Skupiny> Skupiny { get; set; }
    }
}
