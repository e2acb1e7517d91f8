/*
 * A flat row for one Dil in a SadyDilu, with NazevSady, OznaceniDilu and NazevDilu. Pocet is an
 * int here but a short in SadyDilu2Objednavky.
 */
using System;

namespace SelbeVan
{
    public partial class vw_DataSadyDilu
    {
        public System.Guid Dil2SadaDiluID { get; set; }
        public System.Guid SadaDilu { get; set; }
        public System.Guid Dil { get; set; }
        public int Pocet { get; set; }
        public string NazevSady { get; set; }
        public string OznaceniDilu { get; set; }
        public string NazevDilu { get; set; }
    }
}
