/*
 * Carries one part line of a position for the PDF exports, copied field by field from either a
 * SelbeVan.DilyPozice or a SelbeVan.DilyPoziceEx record. Both copying constructors and the
 * parameterless one leave MernaJednotka empty and Jednotka as Guid.Empty, so the unit has to be
 * set later by whoever builds the list.
 */
using System;
using System.Windows;

namespace SeldaNor.ExportEng
{
	public class DilyPoziceExportInfo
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
		/// <summary>
		/// Sash index; the per-sash lists keep a row only when this equals the requested index.
		/// </summary>
		public short Kridlo { get; set; }
		/// <summary>
		/// Factor that GetDilyCenovyList applies to Cena; the price list footer also sums it as the
		/// part count.
		/// </summary>
		public decimal MnozstviVL { get; set; }
		public virtual SelbeVan.PoziceZakazek PoziceZakazek { get; set; }


		public string MernaJednotka { get; set; }
		public Guid Jednotka { get; set; }

		public DilyPoziceExportInfo()
		{
			this.MernaJednotka = string.Empty;
			this.Jednotka = Guid.Empty;
		}
		public DilyPoziceExportInfo(SelbeVan.DilyPozice dp)
		{
			Cena = dp.Cena;
			CisloPodskupiny = dp.CisloPodskupiny;
			CisloSkupiny = dp.CisloSkupiny;
			Dil = dp.Dil;
			DilPoziceID = dp.DilPoziceID;
			Kridlo = dp.Kridlo;
			MernaJednotka = string.Empty;
			Mnozstvi = dp.Mnozstvi;
			MnozstviVL = dp.MnozstviVL;
			Nazev = dp.Nazev;
			Oznaceni = dp.Oznaceni;
			PoziceZakazky = dp.PoziceZakazky;
			this.Jednotka = Guid.Empty;
		}
		/// <summary>
		/// Kridlo -1 matches no sash index, so these items never appear in per-sash lists.
		/// MnozstviVL 0 turns the price in GetDilyCenovyList into 0.
		/// </summary>
		public DilyPoziceExportInfo(SelbeVan.DilyPoziceEx dp)
		{
			this.Cena = dp.Cena;
			this.CisloPodskupiny = dp.CisloPodskupiny;
			this.CisloSkupiny = dp.CisloSkupiny;
			this.Dil = dp.Dil;
			this.DilPoziceID = dp.DilPoziceID;
			this.Kridlo = -1;
			this.MernaJednotka = string.Empty;
			this.Mnozstvi = dp.Mnozstvi;
			this.MnozstviVL = (decimal)0;
			this.Nazev = dp.Nazev;
			this.Oznaceni = dp.Oznaceni;
			this.PoziceZakazky = dp.PoziceZakazky;
			this.Jednotka = Guid.Empty;
		}
	}
}
