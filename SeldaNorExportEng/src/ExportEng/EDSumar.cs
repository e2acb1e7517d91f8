/*
 * Summary data for a whole order. Both classes keep a flat list of parts and merge it by Oznaceni,
 * summing Mnozstvi into the first row of each group. EDSumar works on export rows, and EDSumarEx
 * works on SelbeVan.Dily together with order, delivery and customer details.
 */
using System.Collections.Generic;
using System.Linq;

namespace SeldaNor.ExportEng
{
	public class EDSumar
	{
		public string Zakazka;
		public List<SeldaNor.ExportEng.DilyPoziceExportInfo> Dily;
		public string PoznamkaZakazky;
		public EDSumar()
		{
			this.Zakazka = this.PoznamkaZakazky = string.Empty;
			this.Dily = new List<DilyPoziceExportInfo>();
		}
		public List<SeldaNor.ExportEng.DilyPoziceExportInfo> GetDilyVyrobniList()
		{
			List<SeldaNor.ExportEng.DilyPoziceExportInfo> vyrobniDily = new List<SeldaNor.ExportEng.DilyPoziceExportInfo>();
			// Unlike the per-position list, there is no sash filter here, so rows of every sash
			// with the same Oznaceni become one.
			foreach (var items in this.Dily.GroupBy(g => g.Oznaceni).ToList())
			{
				// The kept row is the object from Dily, so its Mnozstvi in Dily is overwritten
				// with the total.
				DilyPoziceExportInfo item = items.ElementAt(0);
				item.Mnozstvi = items.ToList().Select(s => s.Mnozstvi).Sum();

				vyrobniDily.Add(item);
			}
			return vyrobniDily;
		}
	}
	public class EDSumarEx
	{
		public string Objednavka;
		public string DatumObjednavky;
		public string TerminDodani;
		public string Doprava;
		public SelbeVan.Adresy DodaciMisto;
		public SelbeVan.Zakaznici Zakaznik;
		public string PoznamkaObjednavky;
		public SelbeVan.ObjednaciMista ObjednaciMisto;
		public List<SelbeVan.Dily> Dily;
		public EDSumarEx()
		{
			this.Objednavka = this.PoznamkaObjednavky = string.Empty;
			this.Dily = new List<SelbeVan.Dily>();
		}
		public List<SelbeVan.Dily> GetDilyVyrobniList()
		{
			List<SelbeVan.Dily> vyrobniDily = new List<SelbeVan.Dily>();
			// Same merge as above; the first SelbeVan.Dily of each group carries the summed
			// quantity and is changed in place.
			foreach (var items in this.Dily.GroupBy(g => g.Oznaceni).ToList())
			{
				var item = items.ElementAt(0);
				item.Mnozstvi = items.ToList().Select(s => s.Mnozstvi).Sum();

				vyrobniDily.Add(item);
			}
			return vyrobniDily;
		}
	}
}
