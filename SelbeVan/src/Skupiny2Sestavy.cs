/*
 * Links a Skupiny to a Sestavy for one Zakaznik Guid. PoradiKridla is a byte here (0 to 255) but a
 * short in RozmeryPoziceZakazek.
 */
using System;

namespace SelbeVan
{
    public partial class Skupiny2Sestavy
    {
        public System.Guid Skupina2SestavaID { get; set; }
        public System.Guid Skupina { get; set; }
        public System.Guid Sestava { get; set; }
        public System.Guid Zakaznik { get; set; }
        public byte PoradiKridla { get; set; }
    
        public virtual Sestavy Sestavy { get; set; }
        public virtual Skupiny Skupiny { get; set; }
    }
}
