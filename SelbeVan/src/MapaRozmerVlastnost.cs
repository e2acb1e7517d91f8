/*
 * Maps an int Rozmer with its name RozmerNazev to a Vlastnost and a HodnotaVlastnosti, both Guids;
 * the four-argument constructor fills all of them.
 */
using System;

namespace SelbeVan
{
	public class MapaRozmerVlastnost
	{

      public int Rozmer{get;set;}
      public string RozmerNazev{get;set;}
        
      public Guid Vlastnost{get;set;}

      public Guid HodnotaVlastnosti { get; set; }

      public MapaRozmerVlastnost()
      {
         
      }

      public MapaRozmerVlastnost(int aRozmer, string aRozmerNazev, Guid aVlastnost, Guid aHodnotaVlastnosti)
      {
         this.Rozmer = aRozmer;
         this.RozmerNazev = aRozmerNazev;
         this.Vlastnost = aVlastnost;
         this.HodnotaVlastnosti = aHodnotaVlastnosti;
      }
   
	}
}
