/*
 * Builds priced part lists for one order position from the DilyPozice rows in SeldaNorEntities.
 * Both methods filter by position, group rows by Dil, sum Cena, Mnozstvi and MnozstviVL, take the
 * other fields from the group's first row, order by Oznaceni and scale the sums by the Mnozstvi
 * argument. One method keeps sashes apart and the other merges them. Each call opens and disposes
 * its own context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Returns one entry per part per sash, in sash order and then by Oznaceni within each
        /// sash, so the same Dil can appear once for each sash.
        /// </summary>
        public List<DilyPozice> GetDilyPoziceZakazkyPerKridloListEx(Guid PoziceID, decimal Mnozstvi = 1)
        {
            var ret = new List<DilyPozice>();
            using (SeldaNorEntities db = new SeldaNorEntities())
            {
                // Sashes are assumed numbered from zero, so the loop runs from 0 to the highest
                // number; sash numbers with no rows add nothing. A position with no rows at all
                // yields an empty list.
                int maxKridla = (db.DilyPozice.Where(w => w.PoziceZakazky.Equals(PoziceID) == true).Select(s => (int?)s.Kridlo).Distinct().Max() ?? -1) + 1;
                // Each pass runs a separate grouped query for that sash alone. Cena is scaled by
                // the full Mnozstvi, but Mnozstvi only by its integer part. With Mnozstvi 2.5, a
                // summed Cena of 10 becomes 25 and a summed Mnozstvi of 3 becomes 6.
                for (int idx = 0; idx < maxKridla; idx++)
                    db.DilyPozice.Where(w => w.PoziceZakazky.Equals(PoziceID) == true && w.Kridlo == idx).GroupBy(g => g.Dil).Select(group => new { DilPoziceID = group.FirstOrDefault().DilPoziceID, Cena = group.Sum(x => x.Cena), CisloPodskupiny = group.FirstOrDefault().CisloPodskupiny, CisloSkupiny = group.FirstOrDefault().CisloSkupiny, Dil = group.Key, Kridlo = idx, Mnozstvi = group.Sum(x => x.Mnozstvi), MnozstviVL = group.Sum(x => x.MnozstviVL), Nazev = group.FirstOrDefault().Nazev, Oznaceni = group.FirstOrDefault().Oznaceni, PoziceZakazky = group.FirstOrDefault().PoziceZakazky }).OrderBy(o => o.Oznaceni).ToList().ForEach(ass => ret.Add(new DilyPozice() { DilPoziceID = ass.DilPoziceID, Cena = ass.Cena * Mnozstvi, CisloPodskupiny = ass.CisloPodskupiny, CisloSkupiny = ass.CisloSkupiny, Dil = ass.Dil, Kridlo = (short)ass.Kridlo, Mnozstvi = ass.Mnozstvi * (decimal)(int)Mnozstvi, MnozstviVL = ass.MnozstviVL, Nazev = ass.Nazev, Oznaceni = ass.Oznaceni, PoziceZakazky = ass.PoziceZakazky }));
            }
            return ret;
        }
        /// <summary>
        /// Merges all sashes into one entry per Dil and reports each entry with Kridlo 0. Scaling
        /// works as in the per-sash method.
        /// </summary>
        public List<DilyPozice> GetDilyPoziceZakazkyList(Guid PoziceID, decimal Mnozstvi = 1)
        {
            List<DilyPozice> ret = new List<DilyPozice>();
            // ToList loads the rows before GroupBy, so grouping, summing and ordering run in
            // memory.
            using (SeldaNorEntities db = new SeldaNorEntities())
                ret = db.DilyPozice.Where(w => w.PoziceZakazky.Equals(PoziceID) == true).ToList().GroupBy(g => g.Dil).Select(group => new { DilPoziceID = group.FirstOrDefault().DilPoziceID, Cena = group.Sum(x => x.Cena), CisloPodskupiny = group.FirstOrDefault().CisloPodskupiny, CisloSkupiny = group.FirstOrDefault().CisloSkupiny, Dil = group.Key, Kridlo = 0, Mnozstvi = group.Sum(x => x.Mnozstvi), MnozstviVL = group.Sum(x => x.MnozstviVL), Nazev = group.FirstOrDefault().Nazev, Oznaceni = group.FirstOrDefault().Oznaceni, PoziceZakazky = group.FirstOrDefault().PoziceZakazky }).ToList().OrderBy(o => o.Oznaceni).ToList().Select(item => new DilyPozice() { DilPoziceID = item.DilPoziceID, Cena = item.Cena * Mnozstvi, CisloPodskupiny = item.CisloPodskupiny, CisloSkupiny = item.CisloSkupiny, Dil = item.Dil, Kridlo = (short)item.Kridlo, Mnozstvi = item.Mnozstvi * (decimal)(int)Mnozstvi, MnozstviVL = item.MnozstviVL, Nazev = item.Nazev, Oznaceni = item.Oznaceni, PoziceZakazky = item.PoziceZakazky }).ToList();
            return ret;
        }
    }
}
