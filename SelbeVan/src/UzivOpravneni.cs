/*
 * Pairs a numeric ID with a Popis text; the third constructor takes a UOpravneni value and stores
 * it cast to int.
 */
namespace SelbeVan
{
   public class UzivOpravneni
   {
      public int ID { get; set; }

      public string Popis { get; set; }

      public UzivOpravneni()
      {
         
      }

      public UzivOpravneni(int anID, string aPopis)
      {
         this.ID = anID;
         this.Popis = aPopis;
      }

      public UzivOpravneni(UOpravneni anID, string aPopis) : this((int)anID, aPopis)
      {
      }

   }
}
