using System;

namespace SelbeVan
{
   /// <summary>
   /// Customer address; Action tells the save step whether to insert, update or delete it.
   /// </summary>
   public class Adresa
   {
      /// <summary>
      /// TypAdresy 0 is the registered office (sídlo), as ExistsTypAdresy and GetZakaznikSidlo read it.
      /// </summary>
      public enum TypAdresyEnum { Sídlo = 0 }

      public Guid AdresaID { get; set; }
      public Zakaznik.ActionEnum Action { get; set; }

      /// <summary>
      /// TypAdresy is a plain int, so its values are not checked here.
      /// </summary>
      public int TypAdresy { get; set; }

      public string Ulice { get; set; }

      public string Mesto { get; set; }

      public string PSC { get; set; }

      public Guid Zeme { get; set; }

      /// <summary>
      /// Valid = Platne = Default-Adresa (ta se dopravuje)
      /// </summary>
      public bool Valid { get; set; }


      public Adresa()
      {

      }

	}
}
