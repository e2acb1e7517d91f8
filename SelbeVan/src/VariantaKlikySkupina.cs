/*
 * Links a VariantaKliky to a SkupinaID, optionally for one ZakaznikID. Joined name, key and
 * customer fields feed the derived ZakaznikCislo and Zakaznik labels.
 */
using System;

namespace SelbeVan
{
	public class VariantaKlikySkupina
	{
	  public Guid VariantaKliky2SkupinyID { get; set; }

	  public Guid VariantaKlikyID { get; set; }

	  public Guid SkupinaID { get; set; }

	  public bool Default { get; set; }

	  public Guid ZakaznikID { get; set; }

	  // --- properies between tables

	  public string VariantaKlikyNazev { get; set; }

	  public string VariantaKlikyKlic { get; set; }

	  public string ZakaznikNazev { get; set; }

	  public int? ZakaznikKlic { get; set; }

	  //--  Properties

	  public string ZakaznikCislo
	  {
		 get
		 {
			if (this.ZakaznikKlic == null)
			   return string.Empty;

			return this.ZakaznikKlic.Value.ToString();
		 }
	  }

	  /// <summary>
	  /// E.g. ZakaznikNazev N and ZakaznikKlic 15 give "N [15]"; with no ZakaznikKlic the label is
	  /// empty even when a name is set.
	  /// </summary>
	  public string Zakaznik
	  {
		 get
		 {
			if (!string.IsNullOrEmpty(this.ZakaznikCislo))
			   return this.ZakaznikNazev + " [" + this.ZakaznikCislo + "]";
			else
			   return string.Empty;
		 }
	  }

	}//class
}//namespace
