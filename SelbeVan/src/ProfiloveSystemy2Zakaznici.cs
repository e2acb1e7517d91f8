/*
 * Links one ProfiloveSystemy to one Zakaznici by two Guid keys, each with a matching navigation
 * object that nothing here keeps in step with its key.
 */
using System;

namespace SelbeVan
{
    public partial class ProfiloveSystemy2Zakaznici
    {
        public System.Guid ProfilovaSystemy2ZakazniciID { get; set; }
        public System.Guid Zakaznik { get; set; }
        public System.Guid ProfilovySystem { get; set; }
    
        public virtual ProfiloveSystemy ProfiloveSystemy { get; set; }
        public virtual Zakaznici Zakaznici { get; set; }
    }
}
