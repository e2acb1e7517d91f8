/*
 * Holds one DefaultPoziceZakazek2Zakaznici record: a Guid key, the Zakaznik it belongs to, and a
 * set of Guid, numeric and flag columns, eight of whose referenced records are reachable through
 * virtual navigation properties. There is no constructor, so every navigation on a new instance
 * starts null.
 */
using System;

namespace SelbeVan
{
    public class DefaultPoziceZakazek2Zakaznici
    {
        public System.Guid DefaultPoziceZakazek2ZakazniciID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public Guid HotovaSestava { get; set; }
        public Guid Otvirani { get; set; }
        public Int16 SmerOtvirani { get; set; }
        public Int32 Mnozstvi { get; set; }
        public Guid Dorn { get; set; }
        public Guid Barva { get; set; }
        public Boolean Zamykatelny { get; set; }
        public Boolean Krytky { get; set; }
        public Boolean Klika { get; set; }
        public Guid KlikaID { get; set; }
        public Guid ProfilovySystem { get; set; }
        public Guid ObjednaciMisto { get; set; }
        public Guid Doprava { get; set; }
        public Guid DodaciMisto { get; set; }
        public Guid VolitelnyText { get; set; }
        public Guid TypSestavy { get; set; }
        

        public virtual Adresy Adresy { get; set; }
        public virtual Barvy Barvy { get; set; }
        /// <summary>
        /// Doprava1 and Otvirani1 carry a 1 because Doprava and Otvirani are already the names of
        /// Guid columns in this class.
        /// </summary>
        public virtual Doprava Doprava1 { get; set; }
        public virtual Dorny Dorny { get; set; }
        public virtual HotoveSestavy HotoveSestavy { get; set; }
        public virtual ObjednaciMista ObjednaciMista { get; set; }
        public virtual Otvirani Otvirani1 { get; set; }
        public virtual ProfiloveSystemy ProfiloveSystemy { get; set; }
    }
}
