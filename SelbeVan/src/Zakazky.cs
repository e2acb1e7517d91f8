/*
 * Entity class for a Zakazky row: scalar columns, two virtual references and four child
 * collections that the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace SelbeVan
{
    public partial class Zakazky
    {
        /// <summary>
        /// Starting each collection as an empty HashSet lets code add child rows to a new instance
        /// without checking for null first.
        /// </summary>
        public Zakazky()
        {

            this.Zakazky2Objednavky = new HashSet<Zakazky2Objednavky>();
            this.PoziceZakazek = new HashSet<PoziceZakazek>();
            this.SumarDiluZakazky = new HashSet<SumarDiluZakazky>();
            this.Dily2Zakazky = new HashSet<Dily2Zakazky>();
        }


        public System.Guid ZakazkaID { get; set; }
        public string Oznaceni { get; set; }
        public System.DateTime DatumDodani { get; set; }
        public System.DateTime DatumVytvoreni { get; set; }
        /// <summary>
        /// Cena is nullable, so an order can exist with no price yet, which is not the same as a
        /// price of zero.
        /// </summary>
        public Nullable<decimal> Cena { get; set; }
        public System.Guid ProfilovySystem { get; set; }
        public string Poznamka { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid Osoba { get; set; }
        /// <summary>
        /// Prepocteno is a plain flag with no logic in this class that sets or reads it.
        /// </summary>
        public bool Prepocteno { get; set; }

        public virtual ProfiloveSystemy ProfiloveSystemy { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
        public virtual ICollection<Zakazky2Objednavky> Zakazky2Objednavky { get; set; }
        public virtual ICollection<PoziceZakazek> PoziceZakazek { get; set; }
        public virtual ICollection<SumarDiluZakazky> SumarDiluZakazky { get; set; }
        public virtual ICollection<Dily2Zakazky> Dily2Zakazky { get; set; }
    }
}
