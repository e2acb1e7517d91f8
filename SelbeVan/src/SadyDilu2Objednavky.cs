/*
 * Links a SadyDilu to an Objednavky by Guid keys. Pocet is a short, so it ranges from -32768 to
 * 32767.
 */
using System;

namespace SelbeVan
{
    public partial class SadyDilu2Objednavky
    {
        public System.Guid SadyDilu2ObjednavkyID { get; set; }
        public System.Guid Objednavka { get; set; }
        public System.Guid SadaDilu { get; set; }
        public short Pocet { get; set; }
    
        public virtual Objednavky Objednavky { get; set; }
        public virtual SadyDilu SadyDilu { get; set; }
    }
}
