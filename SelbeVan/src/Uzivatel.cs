/*
 * Holds one user's details with an Action flag from Zakaznik.ActionEnum. The Zakaznik constructor
 * fills the id, names, PrihlasovaciJmeno, Heslo, Opravneni and Aktivni, with Action None.
 */
using System;

namespace SelbeVan
{
   public class Uzivatel
   {
      public Guid UzivatelID { get; set; }

      public Zakaznik.ActionEnum Action { get; set; }

      public string Jmeno { get; set; }

      public string Prijmeni { get; set; }

      public string PrihlasovaciJmeno { get; set; }

      public string Heslo { get; set; }

      public int Opravneni { get; set; }

      public bool Aktivni { get; set; }

      public string Email { get; set; }
      public string Telefon { get; set; }
      /// <summary>
      /// Starts as the text form of Guid.Empty rather than null.
      /// </summary>
      public string Adresa { get; set; } = Guid.Empty.ToString();
      public bool Administrator { get; set; }
      public bool VazbaNaAD { get; set; }
      public string AnyDeskId { get; set; }
      public string Pobocka { get; set; }
      public string Upo { get; set; }
      public string Prostredi { get; set; }

      public Uzivatel()
      {

      }

	}
}
