/*
 * Plain object for one entry of PoziceZakazky.Kridla. It holds an int Dorn, a string Otvirani and
 * eight Double values, Rozmer1 to Rozmer8, the same count as the members of
 * MapaRozmeryVlastnosti.Rozmery.
 */
namespace SelbeVan
{
    using System;

    public partial class PoziceZakazkySkupina
    {
        public  int Dorn { get; set; }
        public string Otvirani { get; set; }
        public Double Rozmer1 { get; set; }
        public Double Rozmer2 { get; set; }
        public Double Rozmer3 { get; set; }
        public Double Rozmer4 { get; set; }
        public Double Rozmer5 { get; set; }
        public Double Rozmer6 { get; set; }
        public Double Rozmer7 { get; set; }
        public Double Rozmer8 { get; set; }
    }
}
