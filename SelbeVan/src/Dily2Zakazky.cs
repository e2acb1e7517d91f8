/*
 * Holds one Dily2Zakazky record joining a Dily and a Zakazky, with its own Oznaceni, Nazev,
 * Mnozstvi, Cena and the two group number strings stored on the row.
 */
using System;

namespace SelbeVan
{
    public class Dily2Zakazky
    {
        public System.Guid Dily2ZakazkyID { get; set; }

        public System.Guid Zakazka { get; set; }

        public System.Guid Dil { get; set; }

        public string Oznaceni { get; set; }

        public string Nazev { get; set; }

        public decimal Mnozstvi { get; set; }

        public decimal Cena { get; set; }

        public string CisloSkupiny { get; set; }

        public string CisloPodskupiny { get; set; }


        public virtual Dily Dily { get; set; }

        public virtual Zakazky Zakazky { get; set; }
    }
}
