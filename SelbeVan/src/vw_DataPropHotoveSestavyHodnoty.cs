/*
 * A flat row with no navigation properties, joining a HotoveSestavy value with its Vlastnosti
 * Nazev, Typ and string Hodnota, plus the Zakaznik, Skupina and Podskupina it belongs to.
 */
using System;

namespace SelbeVan
{
    public class vw_DataPropHotoveSestavyHodnoty
    {
        public System.Guid Vlastnosti2HotoveSestavyID { get; set; }
        public System.Guid HotovaSestava { get; set; }
        public System.Guid VlastnostID { get; set; }
        public System.Guid HodnotaVlastnosti { get; set; }
        public string Nazev { get; set; }
        public Nullable<int> Typ { get; set; }
        public string Hodnota { get; set; }
        /// <summary>
        /// Unlike VlastnostID, this is nullable, so code reading this row cannot assume both Guids
        /// are set.
        /// </summary>
        public Nullable<System.Guid> Vlastnost { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid Skupina { get; set; }
        public System.Guid Podskupina { get; set; }
        /// <summary>
        /// Not a column: set in memory by GetDataPropHotoveSestavyEx.
        /// </summary>
        public string VlastnostName { get; set; }
    }
}
