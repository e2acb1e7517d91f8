/*
 * Pairs a Skupina's id, key and name with a Podskupina's id, key and name in one row, with
 * Podskupina giving a combined label.
 */
using System;

namespace SelbeVan
{

	public class PodskupinaSkupiny
	{
		
   public Guid SkupinaID { get; set; }

   public string SkupinaKlic { get; set; }

      public string SkupinaNazev { get; set; }

    public Guid PodskupinaID { get; set; }

    public string PodskupinaKlic { get; set; }

    public string PodskupinaNazev { get; set; }

	   
	/// <summary>
	/// Vraci string ve formatu '[<c>Klic podskupiny</c>] Nazev podskupiny'
	/// </summary>
	public string Podskupina
	   {
		  // E.g. key 12 and name A give "[12] A"; null parts print as empty text.
		  get
		  {
			  return "[" + this.PodskupinaKlic + "] " + this.PodskupinaNazev;
		  }
	   }
	
   public PodskupinaSkupiny()
   {
   }


	}
}
