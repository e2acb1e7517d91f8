/*
 * Gives one shape to a position part whether it comes from the DilyPozice entity or from the
 * TDilyPoziceEx type of SeldaNorServiceReference; both constructors copy the same nine fields, so
 * either source is handled alike.
 */
using System;

namespace SelbeVan
{
	public class DilyPoziceEx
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

    public DilyPoziceEx()
    {

    }

	public DilyPoziceEx(DilyPozice dp)
	{
		DilPoziceID = dp.DilPoziceID;
		PoziceZakazky = dp.PoziceZakazky;
		Dil = dp.Dil;
		Oznaceni = dp.Oznaceni;
		Nazev = dp.Nazev;
		Mnozstvi = dp.Mnozstvi;
		Cena = dp.Cena;
		CisloSkupiny = dp.CisloSkupiny;
		CisloPodskupiny = dp.CisloPodskupiny;
	}


	/// <summary>
	/// Field-for-field copy of the service type; keep it in step with the DilyPozice constructor
	/// above.
	/// </summary>
	public DilyPoziceEx(SelbeVan.SeldaNorServiceReference.TDilyPoziceEx other)
	{
		DilPoziceID = other.DilPoziceID;
		PoziceZakazky = other.PoziceZakazky;
		Dil = other.Dil;
		Oznaceni = other.Oznaceni;
		Nazev = other.Nazev;
		Mnozstvi = other.Mnozstvi;
		Cena = other.Cena;
		CisloSkupiny = other.CisloSkupiny;
		CisloPodskupiny = other.CisloPodskupiny;
	}

	}
}
