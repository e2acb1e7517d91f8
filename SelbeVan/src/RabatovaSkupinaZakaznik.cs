/*
 * Links a Zakaznik to a RabatovaSkupinaID with its Rabat value; the constructor starts Oznaceni as
 * empty text and Rabat at 0.
 */
using System;

namespace SelbeVan
{
   public class RabatovaSkupinaZakaznik
   {
		public Guid RabatovaSkupinaID { get; set; }

       public Guid RabatovaSkupinaZakaznikID { get; set; }

		public Guid Zakaznik { get; set; }

		public string Oznaceni { get; set; }

       public decimal Rabat { get; set; }

      public RabatovaSkupinaZakaznik()
      {
         this.Oznaceni = string.Empty;
         this.Rabat = 0.0m;
      }


	}//class
}//namespace
