/*
 * Compares Vlastnosti by Nazev and Typ only, so entries that differ in any other value but share
 * name and type count as duplicates.
 */
using System.Collections.Generic;

namespace SelbeVan
{
   public class VlastnostiComparer:IEqualityComparer<Vlastnosti>
   {
      public bool Equals(Vlastnosti x, Vlastnosti y)
      {
         if (object.ReferenceEquals(x, y)) return true;
         if (object.ReferenceEquals(x, null))return false;
         if (object.ReferenceEquals(y, null)) return false;
         
         return x.Nazev == y.Nazev &&
                x.Typ == y.Typ;
      }

      public int GetHashCode(Vlastnosti vlast)
      {
         if (object.ReferenceEquals(vlast, null)) return 0;
         int VlastnostiNazevHash = vlast.Nazev == null ? 0 : vlast.Nazev.GetHashCode();
         // Typ is hashed through its string form; XOR with the Nazev hash keeps equal pairs on
         // equal hashes.
         int VlastnostiTypHash = vlast.Typ.ToString() == null ? 0 : vlast.Typ.ToString().GetHashCode();

         return VlastnostiNazevHash ^ VlastnostiTypHash;//xor
      }
   }
}
