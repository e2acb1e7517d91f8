/*
 * Reads part rows for an order position or an order and returns them as in-memory lists. Each
 * method opens its own SeldaNorEntities context and materializes its results before the context is
 * disposed. The position methods sum amounts per part, sort by Oznaceni and scale by the caller's
 * Mnozstvi. One of them also adds each part's unit abbreviation.
 */
namespace SelbeVan
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data.Entity;
	using System.ServiceModel;
	using System.Data.SqlClient;
	using System.Data.OleDb;

	public partial class SelbeVanine : IDisposable
	{
		public List<DilyPozice> GetDilyPoziceZakazkyList2(Guid PoziceID, decimal Mnozstvi = 1)
		{
			List<DilyPozice> ret = new List<DilyPozice>();

			using (SeldaNorEntities cont = new SeldaNorEntities())
			{
				// The second GroupBy keys on DilPoziceID as well as Dil, so rows are merged only
				// when they share the same DilPoziceID and descriptive fields; Cena, Mnozstvi and
				// MnozstviVL are summed within each such group.
				var dilyquery = cont.DilyPozice.Where(w => w.PoziceZakazky.Equals(PoziceID))
					.GroupBy(g=>g.Dil)
					.SelectMany(group => group.Select(item => new { GroupKey = group.Key, Item = item }))
					.GroupBy(g => new { g.GroupKey, g.Item.DilPoziceID, g.Item.CisloPodskupiny, g.Item.CisloSkupiny, g.Item.Nazev, g.Item.Oznaceni, g.Item.PoziceZakazky})
					.Select(group => new
					{
						DilPoziceID = group.Key.DilPoziceID,
						Cena = group.Sum(x => x.Item.Cena),
						CisloPodskupiny = group.Key.CisloPodskupiny,
						CisloSkupiny = group.Key.CisloSkupiny,
						Dil = group.Key.GroupKey,
						Kridlo = 0,
						Mnozstvi = group.Sum(x => x.Item.Mnozstvi),
						MnozstviVL = group.Sum(x => x.Item.MnozstviVL),
						Nazev = group.Key.Nazev,
						Oznaceni = group.Key.Oznaceni,
						PoziceZakazky = group.Key.PoziceZakazky
					}
						).OrderBy(o => o.Oznaceni).ToList();
				
				// Price is scaled by the full decimal factor but quantity by its truncated int:
				// with Mnozstvi 2.5, Cena 10 becomes 25 while Mnozstvi 4 becomes 8. MnozstviVL is
				// left unscaled and Kridlo is 0.
				ret = dilyquery.Select(item => new DilyPozice
				{
					DilPoziceID = item.DilPoziceID,
					Cena = item.Cena * Mnozstvi,
					CisloPodskupiny = item.CisloPodskupiny,
					CisloSkupiny = item.CisloSkupiny,
					Dil = item.Dil,
					Kridlo = (short)item.Kridlo,
					Mnozstvi = item.Mnozstvi * (int)Mnozstvi,
					MnozstviVL = item.MnozstviVL,
					Nazev = item.Nazev,
					Oznaceni = item.Oznaceni,
					PoziceZakazky = item.PoziceZakazky
				}).ToList();
			}	
			return ret;
		}

		public List<DilyPoziceJednotky> GetDilyJednotkyPoziceZakazkyList(Guid PoziceID, decimal Mnozstvi = 1)
		{
			List<DilyPoziceJednotky> ret = new List<DilyPoziceJednotky>();

			using (SeldaNorEntities cont = new SeldaNorEntities())
			{

				// ToList loads the rows before grouping, so grouping runs in memory; the ID and
				// descriptive fields come from the first loaded row of each Dil group while
				// amounts are summed over all of them.
				var dilyquery = cont.DilyPozice.Where(w => w.PoziceZakazky.Equals(PoziceID) == true).ToList()
					.GroupBy(g => g.Dil)
					.Select(group => new
					{
						DilPoziceID = group.FirstOrDefault().DilPoziceID,
						Cena = group.Sum(x => x.Cena),
						CisloPodskupiny = group.FirstOrDefault().CisloPodskupiny,
						CisloSkupiny = group.FirstOrDefault().CisloSkupiny,
						Dil = group.Key,
						Kridlo = 0,
						Mnozstvi = group.Sum(x => x.Mnozstvi),
						MnozstviVL = group.Sum(x => x.MnozstviVL),
						Nazev = group.FirstOrDefault().Nazev,
						Oznaceni = group.FirstOrDefault().Oznaceni,
						PoziceZakazky = group.FirstOrDefault().PoziceZakazky
					}).OrderBy(o => o.Oznaceni).ToList();

				List<Guid> dily = dilyquery.Select(s => s.Dil).Distinct().ToList();
				// Unit data for all listed parts comes from one query; the dictionary indexer
				// below throws KeyNotFoundException if a Dil has no matching Dily row.
				var djlist = cont.Dily.Where(w => dily.Contains(w.DilID)).Select(s => new { s.DilID, s.Jednotky }).ToDictionary(s => s.DilID, s => s.Jednotky);

				ret = new List<DilyPoziceJednotky>(dilyquery.Count);
				dilyquery.ForEach(item =>
				   {
					   ret.Add(new DilyPoziceJednotky
					   {
						   DilPoziceID = item.DilPoziceID,
						   Cena = item.Cena * Mnozstvi,
						   CisloPodskupiny = item.CisloPodskupiny,
						   CisloSkupiny = item.CisloSkupiny,
						   Dil = item.Dil,
						   Kridlo = (short)item.Kridlo,
						   Mnozstvi = item.Mnozstvi * (int)Mnozstvi,
						   MnozstviVL = item.MnozstviVL,
						   Nazev = item.Nazev,
						   Oznaceni = item.Oznaceni,
						   PoziceZakazky = item.PoziceZakazky,
						   Jednotka = djlist[item.Dil].Zkratka
					   });
				   });

			}
			return ret;
		}
		
		public List<SumarDiluZakazky> GetSumarZakazky(Guid zakazkaID)
		{
			List<SumarDiluZakazky> ret = new List<SumarDiluZakazky>();

			using (SeldaNorEntities cont = new SeldaNorEntities())
			{
				// Sorted by Oznaceni; a zakazkaID with no rows yields an empty list.
				ret = cont.SumarDiluZakazky.Where(w => w.Zakazka.Equals(zakazkaID)).OrderBy(o => o.Oznaceni).ToList();
			}

			return ret;
		}

	}
}
