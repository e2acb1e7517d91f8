/*
 * Reads and updates the parts attached to an order (Zakazky), opening a short-lived
 * SeldaNorEntities context for each public call. Part summaries are returned with their unit
 * abbreviation joined in, and link rows supply per-order quantities. Three list builders gather
 * the parts of every order position through GetPoziceZakazkyList and GetDilyPoziceZakazkyList,
 * then merge rows sharing the same Oznaceni into one line with summed quantity and price. Adding a
 * part to the order summary saves first, then recomputes the order's total price from the saved
 * summary rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {

        /// <summary>
        /// Returns the order's part summary rows, sorted by Oznaceni, each wrapped with the
        /// abbreviation of its part's unit. Units for all distinct parts are fetched in one query
        /// rather than once per row.
        /// </summary>
        public List<SumarDiluZakazkyJednotky> GetSumarZakazkyJednotky(Guid zakazkaID)
        {
            List<SumarDiluZakazkyJednotky> ll = new List<SumarDiluZakazkyJednotky>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<SumarDiluZakazky> l = entity.SumarDiluZakazky.Where(w => w.Zakazka.Equals(zakazkaID)).OrderBy(o => o.Oznaceni).ToList();

                // Distinct ids are enough for the lookup; duplicates would only repeat ids in the
                // filter of the next query.
                List<Guid> dily = l.Select(s => s.Dil).Distinct().ToList();

                // Maps DilID to its Jednotky entity, so each summary row below finds its unit by a
                // dictionary lookup instead of a separate query.
                var result = entity.Dily.Where(w => dily.Contains(w.DilID)).Select(s => new { DilID = s.DilID, Jednotky = s.Jednotky }).ToDictionary(s => s.DilID, s => s.Jednotky);
                ll = l.Select(s => new SumarDiluZakazkyJednotky(s) { Jednotka = result[s.Dil].Zkratka }).ToList();
            }
            return ll;
        }

        /// <summary>
        /// Returns the part entities linked to the order, with Mnozstvi overwritten by the quantity
        /// stored on the link row. No SaveChanges is called, so that change stays in the returned
        /// objects only.
        /// </summary>
        public List<Dily> GetDilyZakazky(Guid ZakazkaID)
        {
            List<Dily> ll = new List<Dily>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Link rows are kept in memory so quantities can be matched to parts without
                // another query per part.
                List<Dily2Zakazky> pomList = entity.Dily2Zakazky.Where(w => w.Zakazka.Equals(ZakazkaID)).ToList();

                ll = entity.Dily.Where(wd => entity.Dily2Zakazky.Where(w => w.Zakazka.Equals(ZakazkaID)).Select(s => s.Dil).ToList().Contains(wd.DilID)).ToList();
                ll.ForEach(d =>
                {
                    // If a part is linked to the order more than once, the first link row found
                    // supplies the quantity.
                    Dily2Zakazky ddz = pomList.FirstOrDefault(f => f.Dil.Equals(d.DilID));
                    d.Mnozstvi = ddz.Mnozstvi;
                });
            }
            return ll;
        }

        /// <summary>
        /// Collects the parts of every position of the order and merges rows with equal Oznaceni.
        /// Returns an empty list when the order does not exist. Each phase writes a Trace line
        /// showing its own time and the total time since the start.
        /// </summary>
        public List<DilyPoziceEx> GetDilyZakazkyList(Guid zakazkaID)
        {
            DateTime st = DateTime.Now;

            List<DilyPoziceEx> retDilyPoziceExList;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Zakazky Z = entity.Zakazky.FirstOrDefault(w => w.ZakazkaID == zakazkaID);
                if (Z == null)
                {
                    return new List<DilyPoziceEx>();
                }
                Zakaznici Zak = Z.Zakaznici;

                DateTime ct1 = DateTime.Now;
                Trace.WriteLine(string.Format("Init: {0}[ms]", ct1.Subtract(st).TotalMilliseconds));

                List<vw_PoziceZakazek> pozicelist = GetPoziceZakazkyList(zakazkaID);

                DateTime ct3 = DateTime.Now;
                Trace.WriteLine(string.Format("Part1: {0}[ms] {1}", ct3.Subtract(ct1).TotalMilliseconds, ct3.Subtract(st).TotalMilliseconds));

                List<DilyPozice> dilyList = new List<DilyPozice>();
                // Positions are queried one after another, with one call per position.
                foreach (vw_PoziceZakazek pz in pozicelist)
                {
                    List<DilyPozice> dl = GetDilyPoziceZakazkyList(pz.PoziceZakazkyID, 1);
                    dilyList.AddRange(dl);
                }

                DateTime ct4 = DateTime.Now;
                Trace.WriteLine(string.Format("Part2: {0}[ms] {1}", ct4.Subtract(ct3).TotalMilliseconds, ct4.Subtract(st).TotalMilliseconds));

                // Example: three rows with Oznaceni A, Mnozstvi 2, 3 and 5, Cena 10 on the first
                // row, and CisloSkupiny 1, empty and 1 give one line with Mnozstvi 10, Cena 100
                // and CisloSkupiny 1. The unit price comes from the first row of the group only,
                // so the order in which rows were added decides it.
                retDilyPoziceExList =
                    dilyList.GroupBy(d => d.Oznaceni).Select(group => new DilyPoziceEx(group.First())
                    {
                        CisloSkupiny = String.Join(", ", group.Select(g => g.CisloSkupiny).Where(cs => !string.IsNullOrEmpty(cs)).Distinct()),
                        CisloPodskupiny = String.Join(", ", group.Select(g => g.CisloPodskupiny).Where(cp => !string.IsNullOrEmpty(cp)).Distinct()),
                        Mnozstvi = group.Sum(g => g.Mnozstvi),
                        Cena = group.First().Cena * group.Sum(g => g.Mnozstvi),
                    }).OrderBy(x => x.Oznaceni).ToList();

                DateTime ct5 = DateTime.Now;
                Trace.WriteLine(string.Format("Part3: {0}[ms] {1}", ct5.Subtract(ct4).TotalMilliseconds, ct5.Subtract(st).TotalMilliseconds));


            }

            return retDilyPoziceExList;
        }

        /// <summary>
        /// Builds the same merged list as GetDilyZakazkyList with identical queries and grouping,
        /// and additionally counts the processed positions in pocet.
        /// </summary>
        public List<DilyPoziceEx> GetDilyZakazkyList2(Guid zakazkaID)
        {
            DateTime st = DateTime.Now;

            List<DilyPoziceEx> retDilyPoziceExList;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Zakazky Z = entity.Zakazky.FirstOrDefault(w => w.ZakazkaID == zakazkaID);
                if (Z == null)
                {
                    return new List<DilyPoziceEx>();
                }
                Zakaznici Zak = Z.Zakaznici;
                
                DateTime ct1 = DateTime.Now;
                Trace.WriteLine(string.Format("Init: {0}[ms]", ct1.Subtract(st).TotalMilliseconds));

                List<vw_PoziceZakazek> pozicelist = GetPoziceZakazkyList(zakazkaID);

                DateTime ct3 = DateTime.Now;
                Trace.WriteLine(string.Format("Part1: {0}[ms] {1}", ct3.Subtract(ct1).TotalMilliseconds, ct3.Subtract(st).TotalMilliseconds));

                List<DilyPozice> dilyList = new List<DilyPozice>();

                int pocet = 0;
                foreach (vw_PoziceZakazek pz in pozicelist)
                {
                    List<DilyPozice> dl = GetDilyPoziceZakazkyList(pz.PoziceZakazkyID, 1);
                    dilyList.AddRange(dl);
                    pocet++;
                }

                DateTime ct4 = DateTime.Now;
                Trace.WriteLine(string.Format("Part2: {0}[ms] {1}", ct4.Subtract(ct3).TotalMilliseconds, ct4.Subtract(st).TotalMilliseconds));

                retDilyPoziceExList =
                    dilyList.GroupBy(d => d.Oznaceni).Select(group => new DilyPoziceEx(group.First())
                    {
                        CisloSkupiny = String.Join(", ", group.Select(g => g.CisloSkupiny).Where(cs => !string.IsNullOrEmpty(cs)).Distinct()),
                        CisloPodskupiny = String.Join(", ", group.Select(g => g.CisloPodskupiny).Where(cp => !string.IsNullOrEmpty(cp)).Distinct()),
                        Mnozstvi = group.Sum(g => g.Mnozstvi),
                        Cena = group.First().Cena * group.Sum(g => g.Mnozstvi),
                    }).OrderBy(x => x.Oznaceni).ToList();

                DateTime ct5 = DateTime.Now;
                Trace.WriteLine(string.Format("Part3: {0}[ms] {1}", ct5.Subtract(ct4).TotalMilliseconds, ct5.Subtract(st).TotalMilliseconds));


            }

            return retDilyPoziceExList;
        }

        /// <summary>
        /// Fetches each position's parts on its own thread-pool task and awaits them together.
        /// Grouping, and the empty result for an unknown order, match the synchronous builders.
        /// Trace labels end in A so these timings can be told apart.
        /// </summary>
        public async Task<List<DilyPoziceEx>> GetDilyZakazkyListAsync(Guid zakazkaID)
        {
            DateTime st = DateTime.Now;

            List<DilyPoziceEx> retDilyPoziceExList;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Zakazky Z = entity.Zakazky.FirstOrDefault(w => w.ZakazkaID == zakazkaID);
                if (Z == null)
                {
                    return new List<DilyPoziceEx>();
                }
                Zakaznici Zak = Z.Zakaznici;

                DateTime ct1 = DateTime.Now;
                Trace.WriteLine(string.Format("InitA: {0}[ms]", ct1.Subtract(st).TotalMilliseconds));

                List<vw_PoziceZakazek> pozicelist = GetPoziceZakazkyList(zakazkaID);

                DateTime ct3 = DateTime.Now;
                Trace.WriteLine(string.Format("Part1A: {0}[ms] {1}", ct3.Subtract(ct1).TotalMilliseconds, ct3.Subtract(st).TotalMilliseconds));

                List<DilyPozice> dilyList = new List<DilyPozice>();

                Task<List<DilyPozice>>[] dpTask = new Task<List<DilyPozice>>[pozicelist.Count];
                for (int i = 0; i < pozicelist.Count; i++)
                {
                    // The lambda must capture a per-iteration copy. Capturing i would let tasks
                    // read its value after the loop advanced, possibly up to pozicelist.Count,
                    // which is out of range.
                    int procIndex = i;
                    dpTask[i] = Task.Run(() =>
                    {
                        vw_PoziceZakazek pm = pozicelist[procIndex];
                        return GetDilyPoziceZakazkyList(pm.PoziceZakazkyID, 1);
                    });
                }
                // WhenAll returns results in task array order, so dilyList keeps position order
                // and First() in the grouping picks the same row as the synchronous builders.
                List<DilyPozice>[] dpListTask = await Task.WhenAll(dpTask);

                for (int i = 0; i < dpListTask.Length; i++)
                {
                    dilyList.AddRange(dpListTask[i]);
                }

                DateTime ct4 = DateTime.Now;
                Trace.WriteLine(string.Format("Part2A: {0}[ms] {1}", ct4.Subtract(ct3).TotalMilliseconds, ct4.Subtract(st).TotalMilliseconds));

                retDilyPoziceExList =
                    dilyList.GroupBy(d => d.Oznaceni).Select(group => new DilyPoziceEx(group.First())
                    {
                        CisloSkupiny = String.Join(", ", group.Select(g => g.CisloSkupiny).Where(cs => !string.IsNullOrEmpty(cs)).Distinct()),
                        CisloPodskupiny = String.Join(", ", group.Select(g => g.CisloPodskupiny).Where(cp => !string.IsNullOrEmpty(cp)).Distinct()),
                        Mnozstvi = group.Sum(g => g.Mnozstvi),
                        Cena = group.First().Cena * group.Sum(g => g.Mnozstvi),
                    }).OrderBy(x => x.Oznaceni).ToList();

                DateTime ct5 = DateTime.Now;
                Trace.WriteLine(string.Format("Part3A: {0}[ms] {1}", ct5.Subtract(ct4).TotalMilliseconds, ct5.Subtract(st).TotalMilliseconds));

            }

            return retDilyPoziceExList;
            
        }

        /// <summary>
        /// Returns the link row for this part and order, or null when none exists; the instance
        /// created first is always replaced by the query result.
        /// </summary>
        public Dily2Zakazky GetDilZakazky(Guid DilID, Guid ZakazkaID)
        {
            Dily2Zakazky dz = new Dily2Zakazky();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                dz = entity.Dily2Zakazky.Where(f => f.Dil.Equals(DilID) && f.Zakazka.Equals(ZakazkaID)).FirstOrDefault();
            }
            return dz;
        }


        /// <summary>
        /// Adds a part quantity to the order summary through the overload that takes a context,
        /// then stores the sum of CenaCelkem over the order's summary rows as the order price.
        /// </summary>
        public void AddDilSumareZakazky(Guid zakazkaID, Guid dilID, decimal count)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                AddDilSumareZakazky(zakazkaID, dilID, count, entity);
                // Saving before the sum matters, because the Sum query runs in the database and
                // would not see rows still pending in the context.
                entity.SaveChanges();

                decimal sumCena = entity.SumarDiluZakazky.Where(w => w.Zakazka.Equals(zakazkaID)).Sum(s => s.CenaCelkem);

                Zakazky zakazky = entity.Zakazky.Where(f => f.ZakazkaID.Equals(zakazkaID)).FirstOrDefault();
                zakazky.Cena = sumCena;
                // The second save persists the recalculated order price.
                entity.SaveChanges();
            }
        }
    }
}
