/*
 * Entity holding an ID and Nazev; the constructor starts its Sestavy collection as an empty
 * HashSet so related rows can be added at once.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Zalamovani
    {
        public Zalamovani()
        {

            this.Sestavy = new HashSet<Sestavy>();
        }


        public System.Guid ZalamovaniID { get; set; }
        public string Nazev { get; set; }

        public virtual ICollection<Sestavy> Sestavy { get; set; }
    }
}
