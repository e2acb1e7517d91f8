/*
 * Entity row linking a Zakaznik Guid to a Dil Guid, with Zakaznici and Dily navigation properties.
 */
namespace SelbeVan
{
    using System;
    
    public partial class OblibenePolozky
    {
        public System.Guid OblibenaPolozkaID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid Dil { get; set; }
    
        public virtual Zakaznici Zakaznici { get; set; }
        public virtual Dily Dily { get; set; }
    }
}
