using System;

namespace SelbeVan
{
    public class Dily2SadyDilu
    {
        /// <summary>
        /// Primary key
        /// </summary>
        public System.Guid Dil2SadaDiluID { get; set; }

        /// <summary>
        /// FK SadyDilu
        /// </summary>
        public System.Guid SadaDilu { get; set; }

        /// <summary>
        /// FK Dily
        /// </summary>
        public System.Guid Dil { get; set; }

        /// <summary>
        /// Number of this part in the set.
        /// </summary>
        public Int32 Pocet { get; set; }

        public virtual SadyDilu SadyDilu { get; set; }

        public virtual Dily Dily { get; set; }
    }
}
