/*
 * Collapses a position's part rows into one row per wing and part, summing both quantities for
 * each group. It then replaces all stored part rows of that position with the new rows and
 * recomputes the position's price from them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        private void SaveVypocetResult(Guid PoziceID, List<DilyPozice> odplist)
        {
            List<DilyPozice> dplist = new List<DilyPozice>(odplist.Count);

            // Wings are assumed to be numbered from zero, so wings 0 and 2 give three passes, and
            // wing 1 yields no rows. An empty input makes Max throw.
            int cntKridel = odplist.Max(m => m.Kridlo) + 1;

            for (short i = 0; i < cntKridel; i++)
            {
                var glist = odplist.Where(w => w.Kridlo == i).ToList()
                 .GroupBy(g => g.Dil)
                 .OrderBy(group => group.Key)
                 .Select(group =>
                new
                {
                    group.Key,
                    Sum1 = group.Sum(s => s.Mnozstvi),
                    Sum2 = group.Sum(s => s.MnozstviVL)
                }
                ).ToList();
                System.Diagnostics.Trace.WriteLine("glist...");
                glist.ForEach(item => {
                    System.Diagnostics.Trace.WriteLine($"{item.Key}, {item.Sum1}, {item.Sum2}");
                    // Price, names and groups come from the first row with this part anywhere in
                    // the input, whatever its wing.
                    DilyPozice dpIN = odplist.FirstOrDefault(f => f.Dil.Equals(item.Key));
                    DilyPozice dp = new DilyPozice();
                    dp.DilPoziceID = Guid.NewGuid();
                    dp.Cena = dpIN.Cena;
                    dp.CisloPodskupiny = dpIN.CisloPodskupiny;
                    dp.CisloSkupiny = dpIN.CisloSkupiny;
                    dp.Dil = dpIN.Dil;
                    dp.Kridlo = i;
                    dp.Mnozstvi = item.Sum1;
                    dp.MnozstviVL = item.Sum2;
                    dp.Nazev = dpIN.Nazev;
                    dp.Oznaceni = dpIN.Oznaceni;
                    dp.PoziceZakazky = dpIN.PoziceZakazky;
                    System.Diagnostics.Trace.WriteLine($"{dp.Oznaceni}, {dp.Mnozstvi}, {dp.MnozstviVL}");
                    dplist.Add(dp);
                });
                System.Diagnostics.Trace.WriteLine("glist end.");
            }

            using (SeldaNorEntities ctx = new SeldaNorEntities())
            {
                // Old rows are removed and saved before the new rows are added. A later failure
                // leaves the position with no part rows.
                List<DilyPozice> dpToDel = ctx.DilyPozice.Where(dp => dp.PoziceZakazky.Equals(PoziceID)).ToList();

                ctx.DilyPozice.RemoveRange(dpToDel);
                ctx.SaveChanges();

                dplist = dplist.OrderBy(o => o.Oznaceni).ToList();
                ctx.DilyPozice.AddRange(dplist);
                ctx.SaveChanges();
                PoziceZakazek PoziceQuery = ctx.PoziceZakazek.Where(w => w.PoziceZakazkyID.Equals(PoziceID)).FirstOrDefault();
                if (PoziceQuery != null)
                {
                    // The price uses Mnozstvi only, not MnozstviVL. For example, rows priced 10×3
                    // and 5×2 give 40. The price is written only when the position exists.
                    decimal price = dplist.Sum(s => s.Cena * s.Mnozstvi);
                    PoziceQuery.Cena = price;
                    ctx.SaveChanges();
                }
            }
        }
    }
}
