/*
 * Lightweight serializable item of a Guid, Oznaceni, Nazev and an IntType flag, written and read
 * as a list by FileCache; equality and hashing use the first three fields.
 */
using System;

namespace SelbeVan
{

    [Serializable]
    public class DilySimple
    {
        #region Properties
        public Guid DilID { get; set; }
        public string Oznaceni { get; set; }
        public string Nazev { get; set; }
        public Boolean IntType { get; set; }
        #endregion

        #region Constructors
        public DilySimple()
        {
            this.DilID = new Guid();
            this.Oznaceni = this.Nazev = string.Empty;
            this.IntType = true;
        }

        public override bool Equals(object obj)
        {
            // The type is checked by simple name before the casts; IntType takes no part, so two
            // items differing only in it are equal.
            return obj != null && obj.GetType().Name == "DilySimple" &&
                (this.DilID == ((DilySimple)obj).DilID && this.Nazev == ((DilySimple)obj).Nazev && this.Oznaceni == ((DilySimple)obj).Oznaceni);
        }

        public override int GetHashCode()
        {
            // Seed 269 and factor 47 in unchecked int arithmetic, so overflow wraps; null and
            // empty strings are both skipped and give the same hash, which keeps equal objects
            // hashing alike.
            var hash = 269;
            hash = hash * 47 + this.DilID.GetHashCode();
            if (!string.IsNullOrEmpty(this.Nazev))
                hash = hash * 47 + this.Nazev.GetHashCode();
            if (!string.IsNullOrEmpty(this.Oznaceni))
                hash = hash * 47 + this.Oznaceni.GetHashCode();
            return hash;
        }
        #endregion
    }
}
