/*
 * Holds a position's header texts, its part rows and its sashes. ActKridlo picks the sash: it
 * indexes Kridla and is matched against each part's Kridlo.
 */
using System.Collections.Generic;
using System.Linq;

namespace SeldaNor.ExportEng
{
	public class EDPozice
	{
		public string Zakazka;
		public string CisloPozice;
		public string OznaceniPozice;
		public string Mnozstvi;
		public string Sestava;
		public string Skupina;
		public string Sirka;
		public string Vyska;
		public string Otvirka;
		public string Krytka;
		public string Oznaceni;
		public List<DilyPoziceExportInfo> Dily;
		public List<MelraTo.KridloEditData> Kridla;
		public int ActKridlo;
		public string Zalamovani;
		public string PoznamkaZakazky;
		public string PoznamkaPozice;
		public EDPozice()
		{
			this.Zakazka = this.CisloPozice = this.OznaceniPozice = this.Mnozstvi = this.Sestava = this.Skupina = this.Sirka = this.Vyska = this.Otvirka = this.Krytka = this.Oznaceni = this.Zalamovani = string.Empty;
			// The notes start as non-empty placeholder text, so the price list prints them unless
			// a caller overwrites them.
			this.PoznamkaZakazky = "Poznamka zakázky";
			this.PoznamkaPozice = "Poznámka pozice";
			this.Dily = new List<DilyPoziceExportInfo>();
			this.Kridla = new List<MelraTo.KridloEditData>();
			this.ActKridlo = 0;
		}
		public List<SeldaNor.ExportEng.DilyPoziceExportInfo> GetDilyVyrobniList(int actKridlo)
		{
			List<SeldaNor.ExportEng.DilyPoziceExportInfo> vyrobniDily = new List<SeldaNor.ExportEng.DilyPoziceExportInfo>();
			// Parts of one sash are merged by Oznaceni. The first row of each group is reused, and
			// its Mnozstvi becomes the group sum, e.g. rows A=2 and A=3 give one row A=5. The
			// reused row is the same object held in Dily, so Dily changes as well.
			foreach (var items in this.Dily.Where(w => w.Kridlo == actKridlo).GroupBy(g => g.Oznaceni).ToList())
			{
				
				DilyPoziceExportInfo item = items.ElementAt(0);
				item.Mnozstvi = items.ToList().Select(s => s.Mnozstvi).Sum();
				item.MernaJednotka = items.FirstOrDefault()?.MernaJednotka;
				vyrobniDily.Add(item);
			}
			return vyrobniDily;
		}
	}
}
