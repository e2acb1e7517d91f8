/*
 * Represents one VariantyPodskupinySkupin link between a PodskupinySkupinyID and a Varianta, with
 * Aktivni and ZakaznikID. The entity constructor copies these five values and leaves the Zakaznik,
 * Klic and Nazev texts null.
 */
using System;

namespace SelbeVan
{

	public class VariantaPodskupinySkupiny
	{
		public Guid VariantaPodskupinySkupinyID { get; set; }
		public Guid PodskupinySkupinyID { get; set; }
		public Guid Varianta { get; set; }
		public bool Aktivni { get; set; }

		public string Zakaznik { get; set; }

		public Guid ZakaznikID { get; set; }

		public string Klic{get;set;}

        public string Nazev{get;set;}

        public VariantaPodskupinySkupiny()
        {

        }

       public VariantaPodskupinySkupiny(VariantyPodskupinySkupin vps)
       {
          this.VariantaPodskupinySkupinyID = vps.VariantyPodskupinySkupinID;
          this.PodskupinySkupinyID = vps.PodskupinaSkupinID;
          this.Varianta = vps.Varianta;
          this.Aktivni = vps.Aktivni;
          this.ZakaznikID = vps.Zakaznik;
		}

	}
}
