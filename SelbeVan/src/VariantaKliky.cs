/*
 * Describes one VariantaKliky with its own id, the VariantaID it belongs to, and a Klic and Nazev
 * that KlicNazev combines into a bracketed label.
 */
using System;
using System.Text;

namespace SelbeVan
{
	public class VariantaKliky
	{
      
       public Guid VariantaKlikyID{get;set;}

      public Guid VariantaID{get;set;}

	 public string Nazev{get;set;}
		
	 public string Klic{get;set;}

      /// <summary>
      /// E.g. Klic 07 and Nazev A give "[07] A"; a null part prints as empty.
      /// </summary>
      public string KlicNazev
      {
         get
         {
            StringBuilder s = new StringBuilder("[");
            s.Append(this.Klic);
            s.Append("] ");
            s.Append(this.Nazev);

            return s.ToString();
         }
      }

      public VariantaKliky()
      {
         
      }

      public VariantaKliky(Guid aVariantaKlikyID, Guid aVariantaID, string aNazev, string aKlic)
      {
         this.VariantaKlikyID = aVariantaKlikyID;
         this.VariantaID = aVariantaID;
         this.Nazev = aNazev;
         this.Klic = aKlic;
      }
	}
}
