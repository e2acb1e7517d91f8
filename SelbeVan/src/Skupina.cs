/*
 * Plain data holder for one Skupina with its SkupinaID, Klic and Nazev plus further settings
 * fields, all set through properties.
 */
using System;

namespace SelbeVan
{
	public class Skupina
	{
		public Guid SkupinaID {get;set;}
		public string Klic{get;set;}
		public string Nazev{get;set;}
		public string TypOtvirky{get;set;}
		public bool Klika{get;set;}
		public string Tvar{get;set;}
		public int UmisteniKliky{get;set;}
		public string Poznamka{get;set;}
		public int PoradiKridla{get;set;}
  }
}
