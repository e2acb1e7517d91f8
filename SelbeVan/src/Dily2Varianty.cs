/*
 * Holds one Dily2Varianty record tying a Dily row to a Varianty row with a decimal Mnozstvi and a
 * TimeStmp; its DataVarianty children start as an empty HashSet.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class Dily2Varianty
    {
        public Dily2Varianty()
        {
            this.DataVarianty = new HashSet<DataVarianty>();
        }

        public System.Guid Dily2VariantyID { get; set; }

        public System.Guid Varianta { get; set; }

        public System.Guid Dil { get; set; }

        public System.DateTime TimeStmp { get; set; }

        public decimal Mnozstvi { get; set; }

        public virtual ICollection<DataVarianty> DataVarianty { get; set; }

        public virtual Dily Dily { get; set; }

        public virtual Varianty Varianty { get; set; }
    }
}
