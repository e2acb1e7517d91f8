/*
 * Entity row with a Guid key and a string Hodnota, holding DefaultPoziceZakazek2Zakaznici and
 * PoziceZakazek collections that start empty. PoziceZakazkyStore creates one of these in its
 * constructor.
 */
namespace SelbeVan
{
    using System;
    using System.Collections.Generic;
    
    public partial class Otvirani
    {
        public Otvirani()
        {
            this.DefaultPoziceZakazek2Zakaznici = new HashSet<DefaultPoziceZakazek2Zakaznici>();
            this.PoziceZakazek = new HashSet<PoziceZakazek>();
        }
    
        public System.Guid OtviraniID { get; set; }
        public string Hodnota { get; set; }
    
        public virtual ICollection<DefaultPoziceZakazek2Zakaznici> DefaultPoziceZakazek2Zakaznici { get; set; }
        public virtual ICollection<PoziceZakazek> PoziceZakazek { get; set; }
    }
}
