/*
 * Treats two VariantaKlikySkupina as equal when their VariantaKlikyID matches, ignoring SkupinaID
 * and customer, so Distinct with it keeps one entry per VariantaKlikyID.
 */
using System.Collections.Generic;

namespace SelbeVan
{
    public class VariantaKlikySkupinaComparer : IEqualityComparer<VariantaKlikySkupina>
    {
        public bool Equals(VariantaKlikySkupina x, VariantaKlikySkupina y)
        {
            if (object.ReferenceEquals(x, y)) return true;
            if (object.ReferenceEquals(x, null)) return false;
            if (object.ReferenceEquals(y, null)) return false;
         
            return x.VariantaKlikyID == y.VariantaKlikyID;
        }

        public int GetHashCode(VariantaKlikySkupina klika)
        {
            // Null hashes to 0; equal ids give equal hashes, as Equals requires.
            if (object.ReferenceEquals(klika, null)) return 0;

            return klika.VariantaKlikyID.GetHashCode();
        }
    }
}
