/*
 * Carries one part row from the vw_DilyHodnoty view plus a caller-supplied Oblibeny flag; the
 * parameterless constructor gives a blank row with empty strings, zero amounts and null
 * RabatovaSkupina, Druh and Rabat.
 */
using System;

namespace SelbeVan
{
	public class DilyHodnotyPocet
	{
		 public Guid DilID {get;set;}
		 
		 public string Oznaceni {get;set;}
		 
		 public string Nazev {get;set;}
		 
		 public Guid? RabatovaSkupina {get;set;}
		 
		 public decimal Cena{get;set;}
		 
		 public Guid? Druh {get;set;}
		 
		 public decimal? Mnozstvi {get;set;}
		 
		 public string MernaJednotka {get;set;}
		 
		 public decimal Hmotnost {get;set;}

		 public string DruhNazev { get; set; }

		 public string RabatovaSkupinaOznaceni { get; set; }

		 public decimal? Rabat { get; set; }

         public int PocetVOblibenych { get; set; }

         public bool Oblibeny { get; set; }

		 public DilyHodnotyPocet()
		 {
			 this.DilID = Guid.Empty;
			 this.Oznaceni = string.Empty;
			 this.Nazev = string.Empty;
			 this.RabatovaSkupina = null;
			 this.Cena = 0.0m;
			 this.Druh = null;
			 // Mnozstvi is nullable but starts at 0 here, so a blank row shows a zero quantity
			 // rather than none.
			 this.Mnozstvi = 0;
			 this.MernaJednotka = string.Empty;
			 this.Hmotnost = 0.0m;
			 this.DruhNazev = string.Empty;
			 this.RabatovaSkupinaOznaceni = string.Empty;
			 this.Rabat = null;
             this.PocetVOblibenych = 0;
             this.Oblibeny = false;
		 }

		 /// <summary>
		 /// Copies every view column one to one; PocetVOblibenych is not set here and keeps its int
		 /// default of 0.
		 /// </summary>
		 public DilyHodnotyPocet(vw_DilyHodnoty s, bool Oblibeny)
		 {
			 this.DilID = s.DilID;
			 this.Oznaceni = s.Oznaceni;
			 this.Nazev = s.Nazev;
			 this.RabatovaSkupina = s.RabatovaSkupina;
			 this.Cena = s.Cena;
			 this.Druh = s.Druh;
			 this.Mnozstvi = s.Mnozstvi;
			 this.MernaJednotka = s.MernaJednotka;
			 this.Hmotnost = s.Hmotnost;
			 this.DruhNazev = s.DruhNazev;
			 this.RabatovaSkupinaOznaceni = s.RabatovaSkupinaOznaceni;
			 this.Rabat = s.Rabat;
             this.Oblibeny = Oblibeny;
		 }
	}
}
