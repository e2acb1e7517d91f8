/*
 * Links one Uzivatele to one Zakaznici by Guid keys; several rows sharing either key form a
 * many-to-many relation.
 */
using System;

namespace SelbeVan
{
    public partial class Uzivatele2Zakaznici
    {
        public System.Guid Uzivatele2ZakazniciID { get; set; }
        public System.Guid Uzivatel { get; set; }
        public System.Guid Zakaznik { get; set; }
    
        public virtual Uzivatele Uzivatele { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
    }
}
