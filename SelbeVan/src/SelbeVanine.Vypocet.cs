
/*
 * Works out the parts list for one order position. It loads the position's finished assembly,
 * walks the assembly's groups wing by wing, picks the usable subgroups and their active variants,
 * and has ProcessVarianta collect the parts of each variant. A handle variant stored for each wing
 * is processed on top of the subgroup variants. Each group's parts are stamped with the wing index
 * and scaled by the position quantity, then mapped to DilyPozice records and passed to
 * SaveVypocetResult. All queries share one SeldaNorEntities context that is open for the whole
 * calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Data.Entity;
using System.Diagnostics;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Reads pozice.HotSestava.HSestavaID, so pozice.HotSestava must not be null. The computed
        /// parts are written out through SaveVypocetResult before the method returns.
        /// </summary>
        public List<Dily> Vypocet(PoziceZakazky pozice)
        {
            var ret = new List<Dily>();
            // dplist holds the parts from the current group's subgroup variants, dpalllist adds
            // the handle variant's parts to them, and dpglobollist collects the wing-stamped
            // copies for every group.
            var dplist = new List<DilyPoziceExtInfo>();
            var dpalllist = new List<DilyPoziceExtInfo>();
            var dpglobollist = new List<DilyPoziceExtInfo>();
            var log = new List<string>();
            // The one context serves every query here and is also passed to ProcessVarianta.
            using (var entity = new SeldaNorEntities())
            {
                // If no finished assembly matches, hs is null and reading hs.Sestavy throws a
                // NullReferenceException.
                var hs = entity.HotoveSestavy.FirstOrDefault(x => x.HotovaSestavaID.Equals(pozice.HotSestava.HSestavaID));
                Sestavy ses;
                int pocetKridel;
                ses = hs.Sestavy;
                pocetKridel = ses.PocetKridel;

                List<vw_SkupinySestav> skupinysets = new List<vw_SkupinySestav>();
                // Ordering by PoradiKridla makes the groups, and so the parts, come out wing by
                // wing.
                var skupinysestavy = entity.vw_SkupinySestav.Where(x => x.Sestava.Equals(ses.SestavaID)).OrderBy(o => o.PoradiKridla).ToList();
                var psy = entity.ProfiloveSystemy.FirstOrDefault(ps => ps.ProfilovySystemID.Equals(pozice.ProfilovySystem) == true);
                // Groups with PoradiKridla values 1, 1 and 2 give two buckets, with keys 1 and 2,
                // in that order.
                var poradikridel = skupinysestavy.GroupBy(g => g.PoradiKridla).OrderBy(o => o.Key).ToList();
                // These property values of the assembly are passed to CanPodskupinaUse and
                // ProcessVarianta and are also written to log.
                var hsvarlist = entity.vw_DataPropHotoveSestavyHodnoty.Where(x => x.HotovaSestava.Equals(hs.HotovaSestavaID) == true).ToList();
                hsvarlist.ForEach(hsh => log.Add($"hsvarlist:\t{hsh.HotovaSestava}\t{hsh.HodnotaVlastnosti}\t"));

                skupinysets.Clear();
                for (int k = 0; k < poradikridel.Count; k++)
                {
                    // Each wing's bucket is resolved for the customer, and the results are
                    // appended in wing order.
                    skupinysets.AddRange(GetSkupinaSestavyHodnotyEx(poradikridel[k].ToList(), pozice.Zakaznik));
                }

                // KridloIdx counts processed groups, not wings. With two groups on wing 1, the
                // second gets KridloIdx 1 while its stamped Kridlo stays 0.
                var KridloIdx = 0;
                foreach (var skupinaSestavy in skupinysets)
                {
                    // Reset for each group, so each group's parts reach dpglobollist only once.
                    dplist.Clear();
                    dpalllist.Clear();
                    var podskupiny = entity.vw_PodskupinySkupiny.Where(x => x.Skupina.Equals(skupinaSestavy.Skupina)).OrderBy(o => o.Klic).ToList();
                    foreach (var podskupina in podskupiny)
                    {
                        Trace.WriteLine($"Podskupina: {podskupina.Klic} {podskupina.Nazev} ({podskupina.Poznamka}) - {podskupina.PodskupinySkupinID}");
                        // A subgroup that CanPodskupinaUse rejects contributes no parts.
                        if (CanPodskupinaUse(podskupina.PodskupinySkupinID, pozice, KridloIdx, hsvarlist))
                        {
                            // Customer-specific active variants are looked up first.
                            var vl = new { varIDlist = new List<Guid>(entity.VariantyPodskupinySkupin.Where(x => x.Aktivni == true && x.PodskupinaSkupinID.Equals(podskupina.PodskupinySkupinID) && x.Zakaznik.Equals(pozice.Zakaznik)).Select(xs => xs.Varianta).ToList()) };
                            List<Varianty> varlist = new List<Varianty>(entity.Varianty.Where(y => vl.varIDlist.Contains(y.VariantaID)).ToList());
                            // Only when the customer has no active variants for this subgroup are
                            // the ones registered under Guid.Empty used. Customer variants, when
                            // present, replace them entirely.
                            if (varlist.Count == 0)
                            {
                                vl = new { varIDlist = new List<Guid>(entity.VariantyPodskupinySkupin.Where(x => x.Aktivni == true && x.PodskupinaSkupinID.Equals(podskupina.PodskupinySkupinID) && x.Zakaznik.Equals(Guid.Empty)).Select(xs => xs.Varianta).ToList()) };
                                varlist = new List<Varianty>(entity.Varianty.Where(y => vl.varIDlist.Contains(y.VariantaID)).ToList());
                            }
                            foreach (var varianta in varlist)
                            {
                                Trace.WriteLine($"Varianta : {varianta.Klic} {varianta.Nazev} - {varianta.VariantaID}");
                                // ProcessVarianta receives dplist and returns the list to keep, so
                                // parts accumulate across all subgroups and variants of the group.
                                dplist = ProcessVarianta(pozice, dplist, log, entity, psy, hsvarlist, skupinaSestavy, KridloIdx, podskupina, varianta, 1);
                            }
                        }
                    }
                    dpalllist.AddRange(dplist);
                    var sdplist = new List<DilyPoziceExtInfo>(dplist);
                    var pomdplist = new List<DilyPoziceExtInfo>();
                    var pomps = new Podskupiny();
                    // The wing index is PoradiKridla - 1, so wing order 1 asks for index 0.
                    // Guid.Empty means no handle is stored for that wing.
                    Guid guidpoms = GetPoziceZakazekKlikyEx(pozice.PoziceID, skupinaSestavy.PoradiKridla - 1);
                    if (!guidpoms.Equals(Guid.Empty))
                    {
                        Varianty pomv = GetVariantaKlikyEx(guidpoms);
                        var split = pomv.Klic.Split('.');
                        var pomdp = new vw_PodskupinySkupiny();
                        // Only a key with exactly one dot, such as "A.B", yields the prefix "A".
                        // Keys like "A" or "A.B.C" take the else branch, which uses an empty key
                        // and subgroup.
                        if (split.Count() == 2)
                        {
                            string poms = split[0];
                            // A prefix that names no subgroup keeps the empty one, and the entry
                            // below then gets an empty subgroup.
                            pomps = entity.Podskupiny.FirstOrDefault(f => f.Klic == poms) ?? pomps;
                            pomdp = entity.vw_PodskupinySkupiny.FirstOrDefault(f => f.Klic == poms && f.Podskupina.Equals(pomps.PodskupinaID));
                            // When no view row matches the prefix within that subgroup, a
                            // placeholder carries the prefix with an empty subgroup.
                            if (pomdp == null)
                            {
                                pomdp = new vw_PodskupinySkupiny();
                                pomdp.Podskupina = Guid.Empty;
                                pomdp.Klic = poms;
                            }
                        }
                        else
                        {
                            pomdp.Podskupina = Guid.Empty;
                            pomdp.Klic = string.Empty;
                        }
                        // pomdplist starts empty here, so it receives only the handle's parts.
                        // These go into dpalllist but not into dplist.
                        pomdplist = ProcessVarianta(pozice, pomdplist, log, entity, psy, hsvarlist, skupinaSestavy, KridloIdx, pomdp, pomv, 1);
                        dpalllist.AddRange(pomdplist);
                        sdplist.AddRange(pomdplist);
                    }

                    pomdplist = new List<DilyPoziceExtInfo>();
                    dplist.ForEach(item => pomdplist.Add(new DilyPoziceExtInfo(item)));
                    sdplist.Clear();
                    dplist.ForEach(item => sdplist.Add(new DilyPoziceExtInfo(item)));

                    // Advanced after the handle step, so the next group gets the next index.
                    KridloIdx++;

                    // The trace output only lists quantities before and after stamping and changes
                    // no data.
                    Trace.WriteLine($"dpalllist start");
                    dpalllist.ForEach(item => Trace.WriteLine($"{item.Oznaceni} - {item.Mnozstvi}, {item.MnozstviVL}"));
                    Trace.WriteLine($"dpalllist -----");
                    var cislkridla = new List<DilyPoziceExtInfo>(dpalllist.Count);
                    for (int j = 0; j < dpalllist.Count; j++)
                    {
                        Trace.WriteLine($"{j}. {dpalllist[j].Oznaceni} - {dpalllist[j].Mnozstvi}, {dpalllist[j].MnozstviVL}");
                        // A part with Mnozstvi 2 on a position of quantity 3 becomes MnozstviVL 2
                        // and Mnozstvi 6. Kridlo comes from PoradiKridla - 1, not from KridloIdx.
                        var dpitemkridla = new DilyPoziceExtInfo()
                        {
                            Cena = dpalllist[j].Cena,
                            CisloPodskupiny = dpalllist[j].CisloPodskupiny,
                            CisloSkupiny = dpalllist[j].CisloSkupiny,
                            CisloPodskupinyID = dpalllist[j].CisloPodskupinyID,
                            Dil = dpalllist[j].Dil,
                            DilPoziceID = dpalllist[j].DilPoziceID,
                            Nazev = dpalllist[j].Nazev,
                            Oznaceni = dpalllist[j].Oznaceni,
                            Kridlo = (short)(skupinaSestavy.PoradiKridla - 1),
                            MnozstviVL = dpalllist[j].Mnozstvi,
                            Mnozstvi = dpalllist[j].Mnozstvi * pozice.Mnozstvi,
                            PoziceZakazky = dpalllist[j].PoziceZakazky
                        };
                        cislkridla.Add(dpitemkridla);
                        Trace.WriteLine($"{cislkridla[j].Oznaceni} - {cislkridla[j].Mnozstvi}, {cislkridla[j].MnozstviVL}");
                    }
                    Trace.WriteLine($"Souhrn");
                    cislkridla.ForEach(item => Trace.WriteLine($"{item.Oznaceni} - {item.Mnozstvi}, {item.MnozstviVL}"));
                    Trace.WriteLine($"dpalllist end");
                    // The stamped copies for each group are appended after those of earlier
                    // groups, keeping wing order.
                    dpglobollist.AddRange(cislkridla);
                }
                var ZakaznikID = pozice.Zakaznik;
                var globrzklist = new List<DilyPozice>();
                // ToDictionary throws ArgumentException if the customer has two discount rows
                // whose groups share the same Oznaceni.
                var zrabat = new Dictionary<string, decimal>(entity.RabatoveSkupiny2Zakaznici.Where(w => w.Zakaznik.Equals(ZakaznikID)).Select(s => new { Oznaceni = s.RabatoveSkupiny.Oznaceni, Rabat = s.Rabat }).ToDictionary(dix => dix.Oznaceni, dix => dix.Rabat));
                Trace.WriteLine($"dpgloballist");
                dpglobollist.ForEach(item =>
                    {
                        Trace.WriteLine($"{item.Oznaceni} {item.Nazev} {item.Mnozstvi} {item.Cena} {item.Kridlo}");
                    });
                Trace.WriteLine($"------------------");

                // Maps each collected part to a DilyPozice record. CisloPodskupinyID has no
                // counterpart here and is dropped.
                var dpglobsavelist = new List<DilyPozice>(dpglobollist.Select(s => new DilyPozice()
                {
                    Cena = s.Cena,
                    CisloPodskupiny = s.CisloPodskupiny,
                    CisloSkupiny = s.CisloSkupiny,
                    Dil = s.Dil,
                    DilPoziceID = s.DilPoziceID,
                    Kridlo = s.Kridlo,
                    Mnozstvi = s.Mnozstvi,
                    MnozstviVL = s.MnozstviVL,
                    Nazev = s.Nazev,
                    Oznaceni = s.Oznaceni,
                    PoziceZakazky = s.PoziceZakazky
                }));
                Trace.WriteLine($"dpsavelist");
                dpglobsavelist.ForEach(item => Trace.WriteLine($"{item.Oznaceni} {item.Nazev} {item.Mnozstvi} {item.Cena} {item.Kridlo}"));
                Trace.WriteLine($"------------------");



                Trace.WriteLine($"ret");
                globrzklist.ForEach(item => Trace.WriteLine($"{item.Oznaceni} {item.Nazev} {item.Mnozstvi} {item.Cena}"));
                Trace.WriteLine($"------------------");

                // The list saved for the position's ID holds the stamped and scaled parts of every
                // group and handle.
                SaveVypocetResult(pozice.PoziceID, dpglobsavelist);
            }
            return ret;
        }
    }
}
