/*
 * A flat row for one Dily with decimal Cena and Hmotnost and optional Mnozstvi. It also carries
 * the optional Druh and RabatovaSkupina keys with their DruhNazev, RabatovaSkupinaOznaceni and
 * Rabat.
 */
using System;

namespace SelbeVan
{
    public class vw_DilyHodnoty
    {
        public System.Guid DilID { get; set; }
        public string Oznaceni { get; set; }
        public string Nazev { get; set; }
        public Nullable<System.Guid> RabatovaSkupina { get; set; }
        public decimal Cena { get; set; }
        public Nullable<System.Guid> Druh { get; set; }
        public Nullable<decimal> Mnozstvi { get; set; }
        public string MernaJednotka { get; set; }
        public decimal Hmotnost { get; set; }
        public string DruhNazev { get; set; }
        public string RabatovaSkupinaOznaceni { get; set; }
        /// <summary>
        /// Rabat is nullable here, although RabatoveSkupiny.Rabat is not, so read it with HasValue
        /// or GetValueOrDefault.
        /// </summary>
        public Nullable<decimal> Rabat { get; set; }
    }
}
