using System;

namespace SelbeVan
{
	/// <summary>
	/// Order line for a part; the total price is worked out when read, not stored.
	/// </summary>
	public class DilyObjednavky
	{
    public Guid DilID {get;set;}

		public Guid ObjednavkaID {get;set;}

    public string Oznaceni {get;set;}
  
    public string Nazev {get;set;}
    
    /// <summary>
    /// Mnozstvi dilu v predanem systemu
    /// </summary>
    public decimal Mnozstvi {get;set;}

		/// <summary>
    /// Cena dilu za mernou jednotku v CZK
    /// </summary>
    public decimal Cena {get;set;}

		public decimal CenaCelkem
		{
			get
			{
				// For example, 3 × 12.50 = 37.50; CenaNetto is separate and is not involved.
				return this.Mnozstvi * this.Cena;
			}
		}

    public decimal CenaNetto { get; set; }

    public DilyObjednavky()
    {
      
    }

    public DilyObjednavky(Dily d)
    {
      this.DilID = d.DilID;
      this.Oznaceni = d.Oznaceni;
      this.Nazev = d.Nazev;
      this.Cena = d.Cena;

      // Starts at one piece when created from a part.
      this.Mnozstvi = decimal.One;
    }
	}
}
