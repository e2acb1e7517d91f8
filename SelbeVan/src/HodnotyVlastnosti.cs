/*
 * Holds one HodnotyVlastnosti record, a string Hodnota belonging to one Vlastnost, with its
 * VlastnostiHotoveSestavyPozice children started as an empty HashSet and no navigation back to
 * Vlastnosti.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{

    public class HodnotyVlastnosti
    {
        public HodnotyVlastnosti()
        {
            this.VlastnostiHotoveSestavyPozice = new HashSet<VlastnostiHotoveSestavyPozice>();
        }
    
        /// <summary>
        /// Primary key
        /// </summary>
        public System.Guid HodnotaVlastnostiID { get; set; }

        /// <summary>
        /// FK Vlastnosti
        /// </summary>
        public System.Guid Vlastnost { get; set; }

        public string Hodnota { get; set; }

        public virtual ICollection<VlastnostiHotoveSestavyPozice> VlastnostiHotoveSestavyPozice { get; set; }
    }
}
