/*
 * Pairs VlastnostID with a text Hodnota; the two-argument constructor sets both, and the
 * parameterless one leaves them at Guid.Empty and null.
 */
using System;
namespace SelbeVan
{
   public class HodnotaNativVlastnosti
   {
      public Guid VlastnostID  { get; set; }
      
      public string Hodnota { get; set; }
      
      public HodnotaNativVlastnosti()
      {
         
      }

      public HodnotaNativVlastnosti(Guid aVlastnostID, string aHodnota)
      {
         this.VlastnostID  = aVlastnostID;
         this.Hodnota = aHodnota;
      }
   }
}
