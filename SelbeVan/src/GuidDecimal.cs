/*
 * Pairs a Guid key with a decimal value, a simple holder for per-identifier amounts.
 */
using System;

namespace SelbeVan
{
   public class GuidDecimal
   {
      public Guid ID { get; set; }

      public decimal Value { get; set; }

      public GuidDecimal()
      {
         
      }

      public GuidDecimal (Guid anID, decimal aValue)
      {
         this.ID = anID;
         this.Value = aValue;
      }


   }
}//namespace SelbeVan
