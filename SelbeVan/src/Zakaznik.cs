/*
 * Models a customer with its addresses, users and rabat groups. It builds Adresa and Uzivatel
 * objects from stored Adresy and Uzivatele rows with Action None, so later changes can be marked
 * New, Edit or Delete. Dispose empties and drops the address and user lists, and only its first
 * call does anything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace SelbeVan
{
   public class Zakaznik: IDisposable
   {
      public enum ActionEnum
      {
         None = 0,
         New = 1, 
         Edit = 2,
         Delete = 3
      }

      #region properties

      public Guid ZakaznikID { get; set; }
      
      /// <summary>
      /// Hidden from the debugger's variable views.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Nazev { get; set; }

      public int? CisloOdberatele { get; set; }

      public string ICO { get; set; }

      public string DIC { get; set; }
      
      public List<Adresa> Adresy { get; set; }

      public List<Uzivatel> Uzivatele { get; set; }

      public List<RabatovaSkupinaZakaznik> RabatoveSkupiny { get; set; }
        
      #endregion

      /// <summary>
      /// RabatoveSkupiny is not created here and stays null, unlike Adresy and Uzivatele.
      /// </summary>
      public Zakaznik()
      {
         this.Adresy = new List<Adresa>();
         this.Uzivatele = new List<Uzivatel>();
      }

      /// <summary>
      /// All three lists must be non-null, as their Count is read; Valid takes the row's Platne
      /// flag, and the address contact fields stay at their defaults.
      /// </summary>
      public Zakaznik(Zakaznici z, List<Adresy> anAdresy, List<Uzivatele> anUzivatele, List<RabatovaSkupinaZakaznik> aRabatoveSkupiny)
      {
         this.ZakaznikID = z.ZakaznikID;
         this.Nazev = z.Nazev;
         this.CisloOdberatele = z.CisloOdberatele;
         this.ICO = z.ICO;
         this.DIC = z.DIC;

         this.Adresy = new List<Adresa>(anAdresy.Count);
         anAdresy.ForEach(a => this.Adresy.Add(new Adresa
         {
            AdresaID = a.AdresaID, 
            Action = ActionEnum.None,
            TypAdresy = a.TypAdresy,
            Ulice = a.Ulice,
            Mesto = a.Mesto,
            PSC = a.PSC,
            Zeme = a.Zeme,
            Valid = a.Platne

         }));

         this.Uzivatele = new List<Uzivatel>(anUzivatele.Count);
         anUzivatele.ForEach(u => this.Uzivatele.Add(new Uzivatel
         {
            UzivatelID = u.UzivatelID,
            Action = ActionEnum.None,
            Jmeno = u.Jmeno, 
            Prijmeni = u.Prijmeni,
            PrihlasovaciJmeno = u.PrihlasovaciJmeno,
            Heslo = u.Heslo,
            Opravneni = u.Opravneni, 
            Aktivni = u.Aktivni

         }));

       // The group objects themselves are added, not copies, so changes to an item show through
       // both lists.
       this.RabatoveSkupiny = new List<RabatovaSkupinaZakaznik>(aRabatoveSkupiny.Count());
       this.RabatoveSkupiny.AddRange(aRabatoveSkupiny);
      }

      #region IDisposable Support

      private bool disposedValue = false; // To detect redundant calls

      /// <summary>
      /// After the first call Adresy and Uzivatele are null and RabatoveSkupiny is untouched;
      /// disposedValue turns repeat calls into no-ops.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (!disposedValue)
         {
            this.Adresy.Clear();
            this.Uzivatele.Clear();

            this.Adresy = null;
            this.Uzivatele = null;

            disposedValue = true;
         }
      }

      public void Dispose()
      {
         Dispose(true);
      }
      #endregion

   }//class Zakaznik
}//namespace SelbeVan
