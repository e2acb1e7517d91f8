/*
 * Extends the position part fields with Kridlo, MnozstviVL, the linked PoziceZakazek and a
 * Jednotka text, built either from a DilyPozice entity or left blank.
 */
using System;

namespace SelbeVan
{
   public class DilyPoziceJednotky
   {
      public Guid DilPoziceID { get; set; }
      public Guid PoziceZakazky { get; set; }
      public Guid Dil { get; set; }
      public string Oznaceni { get; set; }
      public string Nazev { get; set; }
      public decimal Mnozstvi { get; set; }
      public decimal Cena { get; set; }
      public string CisloSkupiny { get; set; }
      public string CisloPodskupiny { get; set; }

      public short Kridlo { get; set; }

      public decimal MnozstviVL { get; set; }

      public string Jednotka { get; set; }

      public virtual PoziceZakazek PoziceZakazek { get; set; }

      public DilyPoziceJednotky()
      {
          this.Jednotka = string.Empty;
      }

      /// <summary>
      /// Copies every field from dp and sets Jednotka to an empty string, as the parameterless
      /// constructor does, so it is not null right after construction.
      /// </summary>
      public DilyPoziceJednotky(DilyPozice dp)
      {
         this.DilPoziceID = dp.DilPoziceID;
         this.PoziceZakazky = dp.PoziceZakazky;
         this.Dil = dp.Dil;
         this.Oznaceni = dp.Oznaceni;
         this.Nazev = dp.Nazev;
         this.Mnozstvi = dp.Mnozstvi;
         this.Cena = dp.Cena;
         this.CisloSkupiny = dp.CisloSkupiny;
         this.CisloPodskupiny = dp.CisloPodskupiny;
         this.Kridlo = dp.Kridlo;
         this.MnozstviVL = dp.MnozstviVL;

         this.PoziceZakazek = dp.PoziceZakazek;

          this.Jednotka = string.Empty;
      }
   }
}
