using System;

namespace SelbeVan
{
   /// <summary>
   /// User of a customer account, carrying its own pending Action for saving.
   /// </summary>
   public class Uzivatel
   {
      public Guid UzivatelID { get; set; }

      public Zakaznik.ActionEnum Action { get; set; }

      public string Jmeno { get; set; }

      public string Prijmeni { get; set; }

      public string PrihlasovaciJmeno { get; set; }

      public string Heslo { get; set; }

      /// <summary>
      /// Permission level as an int, compared against UzivOpravneni.ID.
      /// </summary>
      public int Opravneni { get; set; }

      public bool Aktivni { get; set; }

      public Uzivatel()
      {

      }

	}
}
