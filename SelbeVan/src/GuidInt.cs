/*
 * Pairs a Guid key with an int value, a simple per-identifier holder.
 */
using System;

namespace SelbeVan
{
   public class GuidInt
   {
      public Guid ID { get; set; }

      public int Value { get; set; }

      public GuidInt()
      {
         
      }

      public GuidInt (Guid anID, int aValue)
      {
         this.ID = anID;
         this.Value = aValue;
      }


   }
}
