/*
 * Flattens a Zavery row with its part, Podskupina and Varianta into one display object. The
 * constructor reads ps only when the Podskupina id is set and v only when the Varianta id is set,
 * so either may be null otherwise.
 */
using System;
using System.Diagnostics;

namespace SelbeVan
{
   [DebuggerDisplay("ZaveryID: {ZaveryID,nq}")]
   public class Zaver
   {
      public Guid ZaveryID { get; set; }
      
      public Guid DilD { get; set; }
      
      public String DilOznaceni { get; set; }
      
      public string DilNazev { get; set; }

      /// <summary>
      /// E.g. DilOznaceni 10 and DilNazev A give "[10] A".
      /// </summary>
      public string PopisDilu
      {
         get
         {
            return "[" + this.DilOznaceni + "] " + this.DilNazev;
         }
      }
      
      public Guid Skupina { get; set; }
      
      public Guid PodskupinaID { get; set; }
      
      public string PodskupinaKlic { get; set; }
      
      public string PodskupinaNazev { get; set; }
      
      public string PodskupinaPoznamka { get; set; }

      public decimal Mnozstvi { get; set; }
      
      public Guid VariantaID { get; set; }
      
      public string VariantaKlic { get; set; }
      
      public string VariantaNazev { get; set; }

      public Guid Zakaznik { get; set; }

      public Zaver()
      {
         
      }

      public Zaver(Zavery z, PodskupinySkupin ps, Varianty v)
      {
         this.ZaveryID = z.ZaveryID;

         this.DilD = z.Dil;
         // z.Dily must be loaded, as its Oznaceni and Nazev are read directly.
         this.DilOznaceni = z.Dily.Oznaceni;
         this.DilNazev = z.Dily.Nazev;

         this.Skupina = z.Skupina;
         this.PodskupinaID = z.Podskupina;

         // Guid.Empty means no Podskupina; key and name both show "[-]" and the note is empty.
         if (this.PodskupinaID.Equals(Guid.Empty))
         {
            this.PodskupinaKlic = this.PodskupinaNazev = "[-]";
            this.PodskupinaPoznamka = string.Empty;
         }
         else
         {
            this.PodskupinaKlic = ps.Podskupiny.Klic;
            this.PodskupinaNazev = ps.Podskupiny.Nazev;
            this.PodskupinaPoznamka = ps.Poznamka;
         }

         this.Mnozstvi = (decimal) z.Mnozstvi;

         this.VariantaID = z.Varianta;

         // No Varianta leaves key and name as empty text rather than a placeholder.
         if (this.VariantaID.Equals(Guid.Empty))
         {
            this.VariantaKlic = this.VariantaNazev = string.Empty;
         }
         else
         {
            this.VariantaKlic = v.Klic;
            this.VariantaNazev = v.Nazev;
         }

         this.Zakaznik = z.Zakaznik;
      }


   }//class Zaver
}
