/*
 * Holds a Skupiny record with a Klic, a Nazev and optional links to a TypyOtvirky and a
 * TvaryAliasy, plus five collections of records that point back to it. The constructor sets each
 * collection to an empty HashSet, so none of them starts out null.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Skupiny
    {
        public Skupiny()
        {
            this.PodskupinySkupin = new HashSet<PodskupinySkupin>();
            this.Skupiny2Sestavy = new HashSet<Skupiny2Sestavy>();
            this.TvaryLimitRozmery = new HashSet<TvaryLimitRozmery>();
            this.VariantyKliky2Skupiny = new HashSet<VariantyKliky2Skupiny>();
            this.Zavery = new HashSet<Zavery>();
        }
    
        public System.Guid SkupinaID { get; set; }
        public string Klic { get; set; }
        public string Nazev { get; set; }
        /// <summary>
        /// TypOtvirky and Tvar are nullable, so a Skupiny can exist without either link; in that
        /// case the matching navigation object has nothing to point at.
        /// </summary>
        public Nullable<System.Guid> TypOtvirky { get; set; }
        public bool Klika { get; set; }
        public Nullable<System.Guid> Tvar { get; set; }
        public int UmisteniKliky { get; set; }
        public string Poznamka { get; set; }
        public string Hlaseni { get; set; }
    
        public virtual ICollection<PodskupinySkupin> PodskupinySkupin { get; set; }
        public virtual TvaryAliasy TvaryAliasy { get; set; }
        public virtual TypyOtvirky TypyOtvirky { get; set; }
        public virtual ICollection<Skupiny2Sestavy> Skupiny2Sestavy { get; set; }
        public virtual ICollection<TvaryLimitRozmery> TvaryLimitRozmery { get; set; }
        public virtual ICollection<VariantyKliky2Skupiny> VariantyKliky2Skupiny { get; set; }
        public virtual ICollection<Zavery> Zavery { get; set; }
    }
}
