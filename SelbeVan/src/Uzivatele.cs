/*
 * Holds a Uzivatele record: name and login strings, an int Opravneni, the Aktivni, Administrator
 * and VazbaNaAD flags, contact strings, an Adresa Guid, and collections of its Uzivatele2Zakaznici
 * links and Objednavky.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Uzivatele
    {
        public Uzivatele()
        {
            this.Uzivatele2Zakaznici = new HashSet<Uzivatele2Zakaznici>();
            this.Objednavky = new HashSet<Objednavky>();
        }
    
        public System.Guid UzivatelID { get; set; }
        public string Jmeno { get; set; }
        public string Prijmeni { get; set; }
        public string PrihlasovaciJmeno { get; set; }
        public string Heslo { get; set; }
        public int Opravneni { get; set; }
        public bool Aktivni { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }
        /// <summary>
        /// Adresa is a non-nullable Guid, so a record built without setting it holds the default
        /// Guid rather than null.
        /// </summary>
        public System.Guid Adresa { get; set; }
        public bool Administrator { get; set; }
        public bool VazbaNaAD { get; set; }
        public string AnyDeskId { get; set; }
        public string Pobocka { get; set; }
        public string Upo { get; set; }
        public string Prostredi { get; set; }
    
        public virtual ICollection<Uzivatele2Zakaznici> Uzivatele2Zakaznici { get; set; }
        public virtual ICollection<Objednavky> Objednavky { get; set; }
    }
}
