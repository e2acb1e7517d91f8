/*
 * Holds one Dily and its Varianty list; the constructor creates both empty, so neither field
 * starts null.
 */
using System.Collections.Generic;
using SelbeVan;

namespace SeldaNor
{
    public class EDDil2Varianty
    {
        public Dily Dil;
        public List<Varianty> VariantyList;

        public EDDil2Varianty() {
            Dil = new Dily();
            VariantyList = new List<Varianty>();

        }
    }
}
