/*
 * A flat row linking a Skupina to a Podskupina, with a Klic, Nazev, Poznamka and a TimeStmp.
 */
using System;

namespace SelbeVan
{
    public class vw_PodskupinySkupiny
    {
        public System.Guid PodskupinySkupinID { get; set; }
        public System.Guid Skupina { get; set; }
        public System.Guid Podskupina { get; set; }
        public string Klic { get; set; }
        public string Nazev { get; set; }
        public string Poznamka { get; set; }
        public System.DateTime TimeStmp { get; set; }
    }
}
