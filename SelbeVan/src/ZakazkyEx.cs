/*
 * Wraps a Zakazky entity with an IsInObjednavky flag. It copies nine fields in from an entity and,
 * through AsZakazky, back out to a new Zakazky without the flag.
 */
using System;

namespace SelbeVan
{
   public class ZakazkyEx
   {
      public Guid ZakazkaID { get; set; }

      public string Oznaceni { get; set; }
      
      public DateTime DatumDodani { get; set; }
      
      public DateTime DatumVytvoreni { get; set; }
      
      public decimal? Cena { get; set; }
      
      public Guid ProfilovySystem { get; set; }
      
      public string Poznamka { get; set; }
      
      public Guid Zakaznik { get; set; }
      
      public Guid Osoba { get; set; }



      public bool IsInObjednavky { get; set; }
   
      /// <summary>
      /// Ids start at Guid.Empty, texts empty and Cena at 0 rather than null; DatumDodani and
      /// DatumVytvoreni stay at DateTime.MinValue.
      /// </summary>
      public ZakazkyEx()
      {
         this.Zakaznik = this.Osoba = this.ProfilovySystem = this.ZakazkaID = Guid.Empty;
         this.Cena = 0.0m;
         this.Oznaceni = this.Poznamka = string.Empty;
         this.IsInObjednavky = false;

      }

      /// <summary>
      /// inObjednavky comes from the caller; nothing in the entity sets it.
      /// </summary>
      public ZakazkyEx(Zakazky zakazka, bool inObjednavky)
      {
         this.ZakazkaID = zakazka.ZakazkaID;
         this.Oznaceni = zakazka.Oznaceni;
         this.DatumDodani = zakazka.DatumDodani;
         this.DatumVytvoreni = zakazka.DatumVytvoreni;
         this.Cena = zakazka.Cena;
         this.ProfilovySystem = zakazka.ProfilovySystem;
         this.Poznamka = zakazka.Poznamka;
         this.Zakaznik = zakazka.Zakaznik;
         this.Osoba = zakazka.Osoba;

         this.IsInObjednavky = inObjednavky;
      }

      /// <summary>
      /// Builds a fresh Zakazky from the current values; IsInObjednavky is dropped, so going from
      /// ZakazkyEx to Zakazky and back needs the flag passed again.
      /// </summary>
      public Zakazky AsZakazky()
      {
         return new Zakazky()
         {
            ZakazkaID = this.ZakazkaID,
            Oznaceni = this.Oznaceni,
            DatumDodani = this.DatumDodani,
            DatumVytvoreni = this.DatumVytvoreni,
            Cena = this.Cena,
            ProfilovySystem = this.ProfilovySystem,
            Poznamka = this.Poznamka,
            Zakaznik = this.Zakaznik,
            Osoba = this.Osoba
         };
      }
   }//class ZakazkyEx
}
