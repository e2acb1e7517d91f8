/*
 * Holds one ProfiloveSystemy record: five Guid foreign keys, a navigation object for each key, and
 * three collections of records that point back to it.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class ProfiloveSystemy
    {
        public ProfiloveSystemy()
        {
            // The collections start empty rather than null, so callers can add to them or
            // enumerate them right away. A HashSet keeps a single entry when the same instance is
            // added twice.
            this.Zakazky = new HashSet<Zakazky>();
            this.ProfiloveSystemy2Zakaznici = new HashSet<ProfiloveSystemy2Zakaznici>();
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
        }

        public System.Guid ProfilovySystemID { get; set; }
        public string Nazev { get; set; }
        public int Oznaceni { get; set; }
        public System.Guid Material { get; set; }
        public System.Guid Vule { get; set; }
        public System.Guid Osa { get; set; }
        public System.Guid Nalehavka { get; set; }
        public System.Guid Polodrazka { get; set; }
    
        public virtual Materialy Materialy { get; set; }
        public virtual Nalehavky Nalehavky { get; set; }
        public virtual Osy Osy { get; set; }
        public virtual Polodrazky Polodrazky { get; set; }
        /// <summary>
        /// Named Vule1 because the class already has a Guid property named Vule, and C# does not
        /// allow two members with the same name.
        /// </summary>
        public virtual Vule Vule1 { get; set; }
        public virtual ICollection<Zakazky> Zakazky { get; set; }
        public virtual ICollection<ProfiloveSystemy2Zakaznici> ProfiloveSystemy2Zakaznici { get; set; }
        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
    }
}
