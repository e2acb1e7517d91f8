/*
 * Holds one customer address with contact and permission fields. The Zakaznik constructor builds
 * these from stored address rows. It fills only the core address fields and Valid, and tags each
 * address with Action None so later edits can be marked through Zakaznik.ActionEnum.
 */
using System;

namespace SelbeVan
{
   public class Adresa
   {
      /// <summary>
      /// TypAdresy 0 is the registered office (sídlo), as ExistsTypAdresy and GetZakaznikSidlo read it.
      /// </summary>
      public enum TypAdresyEnum { Sídlo = 0 }

      public Guid AdresaID { get; set; }
      public Zakaznik.ActionEnum Action { get; set; }

      public int TypAdresy { get; set; }

      public string Ulice { get; set; }

      public string Mesto { get; set; }

      public string PSC { get; set; }

      public Guid Zeme { get; set; }

      /// <summary>
      /// Valid = Platne = Default-Adresa (ta se dopravuje)
      /// </summary>
      public bool Valid { get; set; }

      public string Nazev { get; set; }
      public string Misto { get; set; }
      public string Cislo { get; set; }
      public string Telefon { get; set; }
      public string EMAIL { get; set; }
      public string Kontaktni_osoba { get; set; }
      public string CisloPovoleni { get; set; }
      /// <summary>
      /// Null when no date is recorded.
      /// </summary>
      public DateTime? PlatnostPovoleni { get; set; }
      public string Poznamka { get; set; }
      public string Mobil { get; set; }
      public string KontaktniOsobaMobil { get; set; }
      public int TypKontaktu { get; set; }
      public bool KocovkaAccess { get; set; }
      public bool PotlacovacAccess { get; set; }
      public bool ImportNaKoceVychozi { get; set; }
      public bool VychoziFakturacni { get; set; }


      public Adresa()
      {

      }

	}
}
