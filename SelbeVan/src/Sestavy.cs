/*
 * Holds a Sestavy record owned by one Zakaznik Guid. It has Guid keys for its TypySestav,
 * Zalamovani and Modely, a navigation object for each, and collections of the HotoveSestavy and
 * Skupiny2Sestavy rows that refer to it.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Sestavy
    {
        public Sestavy()
        {
            this.HotoveSestavy = new HashSet<HotoveSestavy>();
            this.Skupiny2Sestavy = new HashSet<Skupiny2Sestavy>();
        }
    
        public System.Guid SestavaID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public string Klic { get; set; }
        public string Nazev { get; set; }
        public string Komentar { get; set; }
        public int PocetKridel { get; set; }
        public System.Guid TypSestavy { get; set; }
        public System.Guid Zalamovani { get; set; }
        public System.Guid Model { get; set; }
        public bool Sablona { get; set; }
        public string Hlaseni { get; set; }
    
        public virtual ICollection<HotoveSestavy> HotoveSestavy { get; set; }
        public virtual Modely Modely { get; set; }
        public virtual TypySestav TypySestav { get; set; }
        /// <summary>
        /// Carries the suffix 1 because the Guid key already uses the name Zalamovani, and two
        /// members of one class cannot share a name.
        /// </summary>
        public virtual Zalamovani Zalamovani1 { get; set; }
        public virtual ICollection<Skupiny2Sestavy> Skupiny2Sestavy { get; set; }
    }
}
