/*
 * Holds one Adresy record as plain properties: a Guid key, text and flag columns, Guid and byte
 * columns that sit beside like-named navigation properties, and two child collections. Its only
 * logic is the constructor, which sets both collections to empty HashSets so children can be added
 * to a new instance without a null check.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public class Adresy
    {
        /// <summary>
        /// Only the two collection properties are created here; reference navigations such as
        /// Zakaznici stay null until something assigns them.
        /// </summary>
        public Adresy()
        {
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
            this.Objednavky = new HashSet<Objednavky>();
        }
    
        public System.Guid AdresaID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public byte TypAdresy { get; set; }
        public string Ulice { get; set; }
        public string Mesto { get; set; }
        public string PSC { get; set; }
        public System.Guid Zeme { get; set; }
        public bool Platne { get; set; }
        public string Nazev { get; set; }
        public string Misto { get; set; }
        public string Cislo { get; set; }
        public string Telefon { get; set; }
        public string EMAIL { get; set; }
        public string Kontaktni_osoba { get; set; }
        public string CisloPovoleni { get; set; }
        /// <summary>
        /// Nullable, unlike the other columns, so a row may carry no PlatnostPovoleni and readers
        /// must handle null.
        /// </summary>
        public Nullable<System.DateTime> PlatnostPovoleni { get; set; }
        public string Poznamka { get; set; }
        public string Mobil { get; set; }
        public string KontaktniOsobaMobil { get; set; }
        public int TypKontaktu { get; set; }
        public bool KocovkaAccess { get; set; }
        public bool PotlacovacAccess { get; set; }
        public bool ImportNaKoceVychozi { get; set; }
        public bool VychoziFakturacni { get; set; }
    
        /// <summary>
        /// The trailing 1 is needed because a member may not share the name TypAdresy with the byte
        /// column above.
        /// </summary>
        public virtual TypAdresy TypAdresy1 { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
        public virtual Zeme Zeme1 { get; set; }
        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
        public virtual ICollection<Objednavky> Objednavky { get; set; }
    }
}
