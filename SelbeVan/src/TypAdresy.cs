/*
 * A lookup record with a byte key, so there can be at most 256 TypAdresyID values. It also holds a
 * Popis, a Platne flag and the Adresy that use it.
 */
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class TypAdresy
    {
        public TypAdresy()
        {
            this.Adresy = new HashSet<Adresy>();
        }
    
        public byte TypAdresyID { get; set; }
        public string Popis { get; set; }
        public bool Platne { get; set; }
    
        public virtual ICollection<Adresy> Adresy { get; set; }
    }
}
