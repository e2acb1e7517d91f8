/*
 * Builds Sestava models from Sestavy entities, turning linked records into names and the owning
 * customer into a label. HotovaSestava adds its own H-prefixed id, key and name on top of these.
 * HodnotaHotovychSestav holds one VlastnostID value for a HotovaSestava, optionally tied to a
 * Zakaznik. Sestava(Sestavy) needs the entity's Zalamovani1, TypySestav and Modely loaded, since
 * it reads their Nazev directly.
 */
using System;
using System.Diagnostics;

namespace SelbeVan
{
	public class Sestava
	{
		
   public Guid SestavaID { get; set; }

   public string Oznaceni { get; set; }

   public string Nazev { get; set; }

   public string PocetKridel { get; set; }

   public string Zalamovani { get; set; }

   public string TypSestavy { get; set; }

   public string Komentar { get; set; }

   public string Model { get; set; }

   public string Zakaznik { get; set; }

   public bool Sablona { get; set; }

   /// <summary>
   /// Parses the trimmed Oznaceni, so " 42 " gives 42; non-numeric text throws FormatException, and
   /// a null Oznaceni throws before parsing.
   /// </summary>
   public int OznaceniInt
   {
    get
    {
     return Int32.Parse(this.Oznaceni.Trim());
    }
   }

   public Sestava()
   {
   }

      public Sestava(Sestavy s)
      {
          this.SestavaID = s.SestavaID;
          this.Oznaceni = s.Klic;
          this.Nazev = s.Nazev;
          // PocetKridel is kept as text through ToString.
          this.PocetKridel = s.PocetKridel.ToString();
          this.Zalamovani = s.Zalamovani1.Nazev;
          this.TypSestavy = s.TypySestav.Nazev;
          this.Komentar = s.Komentar;
          this.Model = s.Modely.Nazev;

	  // Guid.Empty marks an entry with no customer and gives the label "Obecná položka". Otherwise
	  // the customer is looked up through a new SelbeVanine and shown as "Nazev
	  // [CisloOdberatele]", e.g. "N [1024]".
	  if(!s.Zakaznik.Equals(Guid.Empty))
	  {
		 SelbeVanine KovoEngine = new SelbeVanine();

		 Zakaznici Zakaznik = KovoEngine.GetZakaznik(s.Zakaznik);

		 this.Zakaznik = Zakaznik.Nazev + " [" + Zakaznik.CisloOdberatele.ToString() + "]";
	  }
	  else
		 this.Zakaznik = "Obecná položka";

	  this.Sablona = s.Sablona;
      }
	}

	[DebuggerDisplay("HOznaceni: {HOznaceni,nq}")]
	public class HotovaSestava : Sestava
   {

	  public Guid HSestavaID { get; set; }

	  public string HOznaceni { get; set; }

	  public string HNazev { get; set; }

	  public Guid TypSestavyID { get; set; }

	  /// <summary>
	  /// Parses the trimmed HOznaceni the same way as OznaceniInt; it throws when HOznaceni was
	  /// never set, as after the Sestavy constructor.
	  /// </summary>
	  public int HOznaceniInt
	  {
		 get
		 {
			return Int32.Parse(this.HOznaceni.Trim());
		 }
	  }


	  public HotovaSestava()
	  {

	  }

	  /// <summary>
	  /// Copies the Sestava fields and the H fields from another instance; TypSestavyID is not
	  /// copied and stays Guid.Empty.
	  /// </summary>
	  public HotovaSestava(HotovaSestava hs)
	  {
		 this.HSestavaID = hs.HSestavaID;
		 this.HOznaceni =hs.HOznaceni;
		 this.HNazev = hs.HNazev;

            this.SestavaID = hs.SestavaID;
            this.Oznaceni = hs.Oznaceni;
            this.Nazev = hs.Nazev;
            this.PocetKridel = hs.PocetKridel.ToString();
            this.Zalamovani = hs.Zalamovani;
            this.TypSestavy = hs.TypSestavy;
            this.Komentar = hs.Komentar;
            this.Model = hs.Model;
            this.Zakaznik = hs.Zakaznik;
            this.Sablona = hs.Sablona;
	  }

	  /// <summary>
	  /// The base constructor fills the Sestava fields and this one adds TypSestavyID; HSestavaID,
	  /// HOznaceni and HNazev stay at their defaults.
	  /// </summary>
	  public HotovaSestava(Sestavy s) : base(s)
	  {
      this.TypSestavyID = s.TypSestavy;
	  }

	}


	public class HodnotaHotovychSestav
	{
		public Guid Vlastnosti2HotoveSestavyID { get; set; }
		public Guid HotovaSestavaID { get; set; }
		public Guid VlastnostID { get; set; }
		public string Hodnota { get; set; }
		public Guid Zakaznik { get; set; }

		public HodnotaHotovychSestav()
		{
			this.Zakaznik = Guid.Empty;
		}

		/// <summary>
		/// Leaves Zakaznik at Guid.Empty, the same state the parameterless constructor sets.
		/// </summary>
		public HodnotaHotovychSestav(Guid aVlastnosti2HotoveSestavyID, Guid aHotovaSestavaID, Guid aVlastnostID, string aHodnota)
		{
			this.Vlastnosti2HotoveSestavyID = aVlastnosti2HotoveSestavyID;
			this.HotovaSestavaID = aHotovaSestavaID;
			this.VlastnostID = aVlastnostID;
			this.Hodnota = aHodnota;
		}

		public HodnotaHotovychSestav(Guid aVlastnosti2HotoveSestavyID, Guid aHotovaSestavaID, Guid aVlastnostID, string aHodnota, Guid aZakaznik)
		{
			this.Vlastnosti2HotoveSestavyID = aVlastnosti2HotoveSestavyID;
			this.HotovaSestavaID = aHotovaSestavaID;
			this.VlastnostID = aVlastnostID;
			this.Hodnota = aHodnota;
			this.Zakaznik = aZakaznik;
		}

		/// <summary>
		/// The first line carries both ids, then Vlastnost, Hodnota and Zakaznik each follow on a
		/// line of their own.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder("Hotova sestava = ");
            s.Append(this.HotovaSestavaID.ToString());
			s.AppendLine(" Vlastnosti2HotoveSestavy = " + this.Vlastnosti2HotoveSestavyID.ToString());
			s.AppendLine(" Vlastnost = " + this.VlastnostID.ToString());
			s.AppendLine(" Hodnota = " + this.Hodnota);
			s.AppendLine(" Zakaznik = " + this.Zakaznik.ToString());

			return s.ToString();
		}

	}//class HodnotaHotovychSestav
}//namespace SelbeVan
