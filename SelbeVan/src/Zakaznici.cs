/*
 * Entity class for a Zakaznici row: an ID, Nazev, a nullable CisloOdberatele, ICO and DIC, plus
 * fourteen collections of related rows, each exposed as a virtual ICollection. The constructor
 * fills every one of these collections with an empty HashSet, so related rows can be added to a
 * newly created customer straight away without null checks.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Zakaznici
    {
        /// <summary>
        /// Each HashSet ignores a second add of the same instance, so attaching an already present
        /// related row leaves the count unchanged.
        /// </summary>
        public Zakaznici()
        {
            this.Adresy = new HashSet<Adresy>();
            this.Podskupiny2Zakaznici = new HashSet<Podskupiny2Zakaznici>();
            this.Uzivatele2Zakaznici = new HashSet<Uzivatele2Zakaznici>();
            this.Zakazky = new HashSet<Zakazky>();
            this.Zakaznici2Varianty = new HashSet<Zakaznici2Varianty>();
            this.RabatoveSkupiny2Zakaznici = new HashSet<RabatoveSkupiny2Zakaznici>();
            this.NettoCeny = new HashSet<NettoCeny>();
            this.Barvy2Zakaznici = new HashSet<Barvy2Zakaznici>();
            this.Dorny2Zakaznici = new HashSet<Dorny2Zakaznici>();
            this.HotoveSestavy2Zakaznici = new HashSet<HotoveSestavy2Zakaznici>();
            this.ProfiloveSystemy2Zakaznici = new HashSet<ProfiloveSystemy2Zakaznici>();
            this.OblibenePolozky = new HashSet<OblibenePolozky>();
            this.Objednavky = new HashSet<Objednavky>();
            this.VychoziHodnoty = new HashSet<VychoziHodnoty>();
        }


        public System.Guid ZakaznikID { get; set; }
        public string Nazev { get; set; }
        /// <summary>
        /// CisloOdberatele is Nullable&lt;int&gt;, so a customer may have none; reading Value while
        /// HasValue is false throws InvalidOperationException.
        /// </summary>
        public Nullable<int> CisloOdberatele { get; set; }
        /// <summary>
        /// ICO and DIC are strings, so values are kept exactly as stored, including any leading
        /// zeros or letters.
        /// </summary>
        public string ICO { get; set; }
        public string DIC { get; set; }

        public virtual ICollection<Adresy> Adresy { get; set; }
        public virtual ICollection<Podskupiny2Zakaznici> Podskupiny2Zakaznici { get; set; }
        public virtual ICollection<Uzivatele2Zakaznici> Uzivatele2Zakaznici { get; set; }
        /// <summary>
        /// The Zakazky class holds the other side of this link: a Zakaznik Guid and a Zakaznici
        /// reference.
        /// </summary>
        public virtual ICollection<Zakazky> Zakazky { get; set; }
        public virtual ICollection<Zakaznici2Varianty> Zakaznici2Varianty { get; set; }
        public virtual ICollection<RabatoveSkupiny2Zakaznici> RabatoveSkupiny2Zakaznici { get; set; }
        public virtual ICollection<NettoCeny> NettoCeny { get; set; }
        public virtual ICollection<Barvy2Zakaznici> Barvy2Zakaznici { get; set; }
        public virtual ICollection<Dorny2Zakaznici> Dorny2Zakaznici { get; set; }
        public virtual ICollection<HotoveSestavy2Zakaznici> HotoveSestavy2Zakaznici { get; set; }
        public virtual ICollection<ProfiloveSystemy2Zakaznici> ProfiloveSystemy2Zakaznici { get; set; }
        public virtual ICollection<OblibenePolozky> OblibenePolozky { get; set; }
        public virtual ICollection<Objednavky> Objednavky { get; set; }
        /// <summary>
        /// VychoziHodnoty rows likewise point back here through their own Zakaznik Guid and
        /// Zakaznici property.
        /// </summary>
        public virtual ICollection<VychoziHodnoty> VychoziHodnoty { get; set; }
    }
}
