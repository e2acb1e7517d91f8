/*
 * Picks the parts that belong to one variant of a window position's wing and appends the chosen
 * ones to a parts list. ProcessVarianta reads the variant's part links from the entity context.
 * For each linked part it tests the part's property values against several sources: the position
 * (customer, colour, profile system, lockability), the wing at KridloIdx (dimensions, Dorn,
 * Otvirani), the profilsys object, and the assembly property values in hsvarlist. A part is
 * rejected by the first property that fails, and properties of skipped or unknown types are
 * ignored. Each accepted part is logged and added to dplist Mnozstvi times, and the list is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    /// <summary>
    /// Hlavní výpočetní engin
    /// </summary>
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Metoda zpracuje jedno křídlo pro předepsanou variantu okna.
        /// metoda není thread safe!!!
        /// </summary>
        /// <param name="pozice"></param>
        /// <param name="dplist"></param>
        /// <param name="log"></param>
        /// <param name="entity"></param>
        /// <param name="profilsys"></param>
        /// <param name="hsvarlist">Data variantnich vlastnosti sestav.</param>
        /// <param name="skupinaSestavy"></param>
        /// <param name="KridloIdx"></param>
        /// <param name="podskupina"></param>
        /// <param name="varianta"></param>
        /// <returns></returns>
        private static List<DilyPoziceExtInfo> ProcessVarianta(PoziceZakazky pozice, List<DilyPoziceExtInfo> dplist, List<string> log, SeldaNorEntities entity, ProfiloveSystemy profilsys, List<vw_DataPropHotoveSestavyHodnoty> hsvarlist, vw_SkupinySestav skupinaSestavy, int KridloIdx, vw_PodskupinySkupiny podskupina, Varianty varianta, int Mnozstvi = 1)
        {
            // A null list is replaced by a new one, so a caller that passes null must use the
            // returned list to see the added parts.
            if (dplist == null)
            {
                dplist = new List<DilyPoziceExtInfo>();
            }
            // The variant's part links are loaded once. Each link gives the part, its quantity and
            // the Dily2VariantyID that keys that part's property value rows below.
            List<Dily2Varianty> d2v = entity.Dily2Varianty.Where(dv => dv.Varianta.Equals(varianta.VariantaID)).ToList();
            
            //Připraví se dotaz pro vlastnosti typu zákazník.
            var vladLstQueryable = entity.Vlastnosti.Where(w => w.Typ == (int)Tridy.Vlastnost.TypVlastnosti.Zakaznik);

            //Vytvoří se dotaz pro získání hodnot vlastností dílů varianty
            var dilVladQueryable = entity.vw_DataVariantyHodnoty.Where(x => x.Varianta.Equals(varianta.VariantaID)
                && entity.Dily2Varianty.Where(dv => dv.Varianta.Equals(varianta.VariantaID)).Select(s => s.Dil).Contains(x.Dil)
                && entity.Dily2Varianty.Where(dv => dv.Varianta.Equals(varianta.VariantaID)).Select(s => s.Dily2VariantyID).Contains(x.Dily2VariantyID));
            // Joins the customer-type properties with the variant's value rows, limited to this
            // variant's parts and link IDs. This stays a query until ZakaznikVarianty runs Any on
            // it. ZakaznikVarianty is true when some customer-type value equals pozice.Zakaznik as
            // a string, meaning the variant has rows made for this customer.
            var xxx = vladLstQueryable.Join(dilVladQueryable, v => v.VlastnostID, dil => dil.Vlastnost, (vl, dil) => new { Vx = vl, Dx = dil });

            //Výběr skutečných dilů dle typu varianty a dalších voleb, různé a rozdílně databázově pojaté typy vyžadují vnořené cykly, 
            //pokud všechny začínaly MECHANICKY, bylo by to jednodušší, ale nejsou...
            bool ZakaznikVarianty = (from a in xxx
                                     where (a.Dx).Hodnota == pozice.Zakaznik.ToString()
                                     select a).Any();

            //Vyhledá se pomocná tabulka, pokud existuje, že je varianta na dílu
            foreach (Dily2Varianty d2vdil in d2v)
            {
                // Each part is judged on its own, and its value rows are loaded again by variant,
                // part and link ID.
                Dily dil = d2vdil.Dily;
                //DataVarianty objekt obsahuje informaci o typu kontrolovaných rozměrů
                List<vw_DataVariantyHodnoty> DataVariant = entity.vw_DataVariantyHodnoty.Where(x => x.Varianta.Equals(varianta.VariantaID) && x.Dil.Equals(dil.DilID) && x.Dily2VariantyID.Equals(d2vdil.Dily2VariantyID)).ToList();
                System.Diagnostics.Trace.WriteLine(String.Format("Dil {0}", dil.Oznaceni));
                // Selected starts true, so a part with no value rows, or with only skipped rows,
                // is taken.
                bool Selected = true;
                if (ZakaznikVarianty)
                {
                    // This test looks at the values of every property of the part, not only
                    // customer-type ones. Emptying DataVariant skips the property loop, so
                    // Selected stays false and the part is left out.
                    if (!DataVariant.Exists(x => x.Hodnota == pozice.Zakaznik.ToString()))
                    {
                        Selected = false;
                        DataVariant = new List<vw_DataVariantyHodnoty>();
                    }
                }
                // Selected is true at the start of every pass, because a false result breaks out
                // of the loop at its end.
                foreach (vw_DataVariantyHodnoty vlastnost in DataVariant)
                {
                    // A value row whose property is not in Vlastnosti gets a null type and is
                    // skipped.
                    int? VlastostTyp = entity.Vlastnosti.Where(v => v.VlastnostID.CompareTo(vlastnost.Vlastnost) == 0).Select(t => t.Typ).FirstOrDefault();
                    if (!VlastostTyp.HasValue)
                        continue;
                    switch (VlastostTyp)
                    {
                        // These four types are not tested here. Inside a switch, continue moves to
                        // the next value row of the enclosing foreach and also skips the rejection
                        // check.
                        case 1005:  //Kvality
                        case 1007:  //Zasklivení
                        case 1011:  //Perlička
                        case 1013:  //Zavírání      
                            continue;
                        // The assembly's value for the same property must parse as a Guid,
                        // otherwise the row is ignored. new Guid throws if the part's own value is
                        // null or is not a Guid.
                        case (int)Tridy.Vlastnost.TypVlastnosti.VycetHodnot:
                            System.Diagnostics.Trace.WriteLine("Výčty");
                            string sid = (from s in hsvarlist where s.Vlastnost == vlastnost.Vlastnost select s.Hodnota).FirstOrDefault();
                            Guid hid = Guid.Empty;
                            if (!Guid.TryParse(sid, out hid))
                            {
                                continue;
                            }
                            Selected = new Guid(vlastnost.Hodnota).Equals(hid);
                            break;
                        case (int)Tridy.Vlastnost.TypVlastnosti.Interval:
                            System.Diagnostics.Trace.WriteLine("Intervaly");
                            // The mapping for this subgroup and property says which wing dimension
                            // the interval applies to. Without a mapping, the assembly's value in
                            // hsvarlist is checked instead.
                            MapaRozmeryVlastnosti MapaVlastnost = (from x in entity.MapaRozmeryVlastnosti
                                                                   where x.PodskupinaSkupiny.Equals(podskupina.PodskupinySkupinID)
                                                                      && x.Vlastnost.Equals(vlastnost.Vlastnost)
                                                                   select x).FirstOrDefault();
                            if (MapaVlastnost != null)
                            {
                                string pomstr = vlastnost.Hodnota;
                                bool pomres = true;
                                // A null interval text leaves pomres true, so the part passes.
                                if (pomstr != null)
                                {
                                    double dol = 0, hor = 0;
                                    // When ParseInterval returns true, dol and hor serve as
                                    // inclusive bounds. A false return rejects the part.
                                    pomres = ParseInterval(pomstr, ref dol, ref hor);
                                    if (pomres == true)
                                    {
                                        // KridloIdx must be a valid index into pozice.Kridla.
                                        PoziceZakazkySkupina pz_extinfo = pozice.Kridla[KridloIdx];
                                        // For example, with bounds 600 and 1400 and Rozmer2
                                        // mapped: a wing Rozmer2 of 1400 passes and 1401 fails. A
                                        // mapped dimension outside Rozmer1–Rozmer8 falls to
                                        // default and fails.
                                        switch (MapaVlastnost.Rozmer)
                                        {
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer1:
                                                pomres = (dol <= pz_extinfo.Rozmer1 && pz_extinfo.Rozmer1 <= hor) ? true : false;
                                                break;
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer2:
                                                pomres = (dol <= pz_extinfo.Rozmer2 && pz_extinfo.Rozmer2 <= hor) ? true : false;
                                                break;
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer3:
                                                pomres = (dol <= pz_extinfo.Rozmer3 && pz_extinfo.Rozmer3 <= hor) ? true : false;
                                                break;
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer4:
                                                pomres = (dol <= pz_extinfo.Rozmer4 && pz_extinfo.Rozmer4 <= hor) ? true : false;
                                                break;
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer5:
                                                pomres = (dol <= pz_extinfo.Rozmer5 && pz_extinfo.Rozmer5 <= hor) ? true : false;
                                                break;
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer6:
                                                pomres = (dol <= pz_extinfo.Rozmer6 && pz_extinfo.Rozmer6 <= hor) ? true : false;
                                                break;
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer7:
                                                pomres = (dol <= pz_extinfo.Rozmer7 && pz_extinfo.Rozmer7 <= hor) ? true : false;
                                                break;
                                            case (int)MapaRozmeryVlastnosti.Rozmery.Rozmer8:
                                                pomres = (dol <= pz_extinfo.Rozmer8 && pz_extinfo.Rozmer8 <= hor) ? true : false;
                                                break;
                                            default:
                                                pomres = false;
                                                break;
                                        }
                                    }
                                }
                                // The break leaves the switch here, so the else branch below only
                                // runs when no mapping was found.
                                Selected = pomres;
                                break;
                            }
                            else
                            {
                                string pomstr = vlastnost.Hodnota;
                                // Only the first assembly row for this property is used.
                                vw_DataPropHotoveSestavyHodnoty dphsh = (from p in hsvarlist where p.Vlastnost.Equals(vlastnost.Vlastnost) select p).FirstOrDefault();
                                // The test is true only when that row exists and its Typ equals
                                // this type. A missing row gives a null Typ, which never equals
                                // the non-null VlastostTyp, so the part passes.
                                if ((dphsh?.Typ).Equals(VlastostTyp))
                                {
                                    if (pomstr != null)
                                    {
                                        double dol = 0, hor = 0;
                                        bool pomres = true;
                                        pomres = ParseInterval(pomstr, ref dol, ref hor);
                                        if (pomres == true)
                                        {
                                            double chkval = 0;
                                            // double.TryParse uses the current culture. Text that
                                            // cannot be parsed rejects the part. Example: "750"
                                            // with bounds 500 and 1000 passes, and "1200" fails.
                                            pomres = double.TryParse(dphsh?.Hodnota, out chkval);
                                            if (pomres == true)
                                            {
                                                pomres = (dol <= chkval && chkval <= hor) ? true : false;
                                            }
                                        }
                                        Selected = pomres;
                                    }
                                    else
                                    {
                                        Selected = true;
                                    }
                                }
                                else
                                {
                                    Selected = true;
                                }
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.Zakaznik:
                            //selectovat podle zákazníka - pozice.Zakaznik
                            //Pokud není v pomocné tabulce nebo je prázdný soucstí každý zákazník LORVELIX
                            {
                                // A null value counts as Guid.Empty. Example: an empty row passes
                                // every customer when the variant has no rows for this customer,
                                // but fails when ZakaznikVarianty is true. A row equal to the
                                // customer's ID passes in both cases.
                                System.Guid dbfgd = vlastnost.Hodnota == null ? Guid.Empty : new Guid(vlastnost.Hodnota);
                                Selected = dbfgd.Equals(pozice.Zakaznik) || (dbfgd.Equals(Guid.Empty) && !ZakaznikVarianty) ? true : false;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.Barva:
                            {
                                System.Guid barvaId = vlastnost.Hodnota == null ? Guid.Empty : new Guid(vlastnost.Hodnota);
                                // An empty or null colour matches any position colour. Otherwise
                                // the row must equal pozice.Barva.
                                Selected = barvaId.Equals(pozice.Barva) || barvaId.Equals(Guid.Empty) ? true : false;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.UzivatelskaBarva:
                            // Takes the first assembly value of type UzivatelskaBarva whatever its
                            // property. If none parses as a Guid, the row is ignored.
                            string katidu = (from s in hsvarlist where s.Typ.Equals((int)Tridy.Vlastnost.TypVlastnosti.UzivatelskaBarva) select s.Hodnota).FirstOrDefault();
                            Guid kid = Guid.Empty;
                            if (!Guid.TryParse(katidu, out kid))
                            {
                                continue;
                            }
                            // new Guid throws if the part's value is null or malformed, since only
                            // the assembly value was checked with TryParse.
                            Selected = new Guid(vlastnost.Hodnota).Equals(kid) ? true : false;
                            break;
                        case (int)Tridy.Vlastnost.TypVlastnosti.DurezKridel:
                            {
                                Guid guiDorn;
                                guiDorn = Guid.Empty;
                                if (!Guid.TryParse(vlastnost.Hodnota, out guiDorn))
                                {
                                    continue;
                                }
                                // The Dorny row found by the part's Guid gives the value compared
                                // with the wing's Dorn. An unknown Guid yields the default value
                                // from FirstOrDefault.
                                Selected = (from xd in entity.Dorny where xd.DornID.Equals(guiDorn) select xd.Hodnota).FirstOrDefault() == pozice.Kridla[KridloIdx].Dorn;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.ZpusobVyroby:
                            {
                                Guid guiMat;
                                System.Diagnostics.Trace.WriteLine(String.Format("{0}", VlastostTyp.Value));
                                guiMat = Guid.Empty;
                                if (!Guid.TryParse(vlastnost.Hodnota, out guiMat))
                                {
                                    continue;
                                }
                                // An empty Guid matches any material. Otherwise the material name
                                // found by that ID must equal the name of the profile system's
                                // material.
                                if (guiMat != Guid.Empty)
                                {
                                    string mat = (from s in entity.Materialy where s.MaterialID.Equals(guiMat) select s.Material).FirstOrDefault();
                                    Selected = profilsys.Materialy.Material == mat ? true : false;
                                    break;
                                }
                                else
                                {
                                    Selected = true;
                                }
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.Nalehavka1:
                            {
                                Guid gui2Naleh;
                                System.Diagnostics.Trace.WriteLine(String.Format("{0}", VlastostTyp.Value));
                                gui2Naleh = Guid.Empty;
                                if (!Guid.TryParse(vlastnost.Hodnota, out gui2Naleh))
                                {
                                    continue;
                                }
                                //Property hodnota musí být vždy vyplněno, jinak blbne!rozměr se bere od zpUntegerku pokud je NULL, nebo 0-chyba!
                                var nalevNaleh = (from s in entity.Nalehavky where s.NalehavkaID.Equals(gui2Naleh) select s.Hodnota).FirstOrDefault();
                                // The approach value found by the part's Guid must equal the one
                                // on the profile system. An unknown Guid yields the default value.
                                Selected = profilsys.Nalehavky.Hodnota == nalevNaleh ? true : false;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.Nalehavka2:
                            {
                                Guid gui2Osy;
                                System.Diagnostics.Trace.WriteLine(String.Format("{0}", VlastostTyp.Value));
                                gui2Osy = Guid.Empty;
                                if (!Guid.TryParse(vlastnost.Hodnota, out gui2Osy))
                                {
                                    continue;
                                }
                                //Property hodnota musí být vždy vyplněno, jinak blbne!rozměr se bere od zpUntegerku pokud je NULL, nebo 0-chyba!
                                var nalevOsy = (from s in entity.Osy where s.OsaID.Equals(gui2Osy) select s.Hodnota).FirstOrDefault();
                                // Same scheme as Nalehavka1, but it compares the Osy value with
                                // profilsys.Osy.
                                Selected = profilsys.Osy.Hodnota == nalevOsy ? true : false;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.ZplusobPritvrzeni:
                            {
                                Guid guiOt;
                                guiOt = Guid.Empty;
                                if (!Guid.TryParse(vlastnost.Hodnota, out guiOt))
                                {
                                    continue;
                                }
                                //Property hodnota musí být vždy vyplněno, jinak blbne!rozměr se bere od zpUntegerku pokud je NULL, nebo 0-chyba!
                                string otevr = (from s in entity.Otvirani where s.OtviraniID.Equals(guiOt) select s.Hodnota).FirstOrDefault();
                                // This one compares with the opening of the chosen wing, not with
                                // the profile system.
                                Selected = pozice.Kridla[KridloIdx].Otvirani == otevr ? true : false;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.Polodrazky3:
                            {
                                Guid guiPolo;
                                System.Diagnostics.Trace.WriteLine(String.Format("{0}", VlastostTyp.Value));
                                guiPolo = Guid.Empty;
                                if (!Guid.TryParse(vlastnost.Hodnota, out guiPolo))
                                {
                                    continue;
                                }
                                //Property hodnota musí být vždy vyplněno, jinak blbne!rozměr se bere od zpUntegerku pokud je NULL, nebo 0-chyba!
                                var poloZpolo = (from s in entity.Polodrazky where s.PolodrazkaID.Equals(guiPolo) select s.Hodnota).FirstOrDefault();
                                // The Polodrazky value found by the part's Guid must equal
                                // profilsys.Polodrazky.Hodnota.
                                Selected = profilsys.Polodrazky.Hodnota == poloZpolo ? true : false;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.VyztuhyNaRozmer:
                            {
                                Guid guiVule;
                                System.Diagnostics.Trace.WriteLine(String.Format("{0}", VlastostTyp.Value));
                                guiVule = Guid.Empty;
                                if (!Guid.TryParse(vlastnost.Hodnota, out guiVule))
                                {
                                    continue;
                                }
                                //Property hodnota musí být vždy vyplněno, jinak blbne!rozměr se bere od zpUntegerku pokud je NULL, nebo 0-chyba!
                                var guiVul = (from s in entity.Vule where s.VuleID.Equals(guiVule) select s.Hodnota).FirstOrDefault();
                                // The Vule value found by the part's Guid must equal
                                // profilsys.Vule1.Hodnota.
                                Selected = profilsys.Vule1.Hodnota == guiVul ? true : false;
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.ProfilovySystem:
                            {
                                // A null value puts no limit on the profile system.
                                if (vlastnost.Hodnota == null)
                                {
                                    //Zaslito do pomocné tabulky není
                                    Selected = true;
                                    break;
                                }
                                else
                                {
                                    // Guid.Parse throws on malformed text, unlike the TryParse
                                    // cases that just skip the row. An empty Guid matches any
                                    // profile system.
                                    Guid PSy = Guid.Parse(vlastnost.Hodnota);
                                    Selected = PSy.Equals(Guid.Empty) || pozice.ProfilovySystem.Equals(PSy);
                                }
                                break;
                            }
                        case (int)Tridy.Vlastnost.TypVlastnosti.Zamykatelnost:
                            {
                                Guid guiZakm;
                                if (!Guid.TryParse(vlastnost.Hodnota, out guiZakm))
                                {
                                    continue;
                                }
                                // The lockability value found by the part's Guid must equal
                                // pozice.Zamykatelny. An unknown Guid yields the default value.
                                var zK = (from z in entity.Zamykatelnost where z.ZamykatelnostID.Equals(guiZakm) select z.Hodnota).FirstOrDefault();
                                Selected = (pozice.Zamykatelny == zK);
                                break;
                            }
                        default:
                            // Types with no case are traced and ignored, so they never reject a
                            // part.
                            System.Diagnostics.Trace.WriteLine(String.Format("Chybi typ {0}", VlastostTyp.Value));
                            continue;
                    }
                    // The first property that fails ends the checks for this part, and later rows
                    // are not evaluated.
                    if (!Selected)
                    {
                        break;
                    }
                }

                if (Selected)
                {
                    // Each accepted part is logged with the group, subgroup and variant keys.
                    log.Add(String.Format("Vybrany dil {0} ({1}, {2}, {3})", dil.Oznaceni, skupinaSestavy.Klic, podskupina.Klic, varianta.Klic));
                    DilyPoziceExtInfo dpinfo = new DilyPoziceExtInfo();
                    // Each accepted part gets a fresh DilPoziceID.
                    dpinfo.DilPoziceID = Guid.NewGuid();
                    dpinfo.Dil = dil.DilID;
                    dpinfo.Cena = dil.Cena;
                    dpinfo.CisloSkupiny = skupinaSestavy.Klic;
                    dpinfo.CisloPodskupinyID = podskupina.PodskupinySkupinID;
                    dpinfo.CisloPodskupiny = podskupina.Klic;
                    // The per-link quantity is stored in the entry. The Mnozstvi parameter only
                    // controls how many times the entry is added.
                    dpinfo.Mnozstvi = d2vdil.Mnozstvi;
                    dpinfo.Nazev = dil.Nazev;
                    dpinfo.Oznaceni = dil.Oznaceni;
                    dpinfo.PoziceZakazky = pozice.PoziceID;
                    dpinfo.Kridlo = (short)KridloIdx;
                    // The same object is added each time. Example: Mnozstvi = 2 adds two
                    // references to one entry, so changing one changes both. Mnozstvi of 0 or less
                    // adds nothing.
                    for (int i = 0; i < Mnozstvi; i++)
                        dplist.Add(dpinfo);
                }

            }
            // The list passed in is returned with the accepted parts of this variant appended, or
            // a new list if null was passed.
            return dplist;
        }
    }
}
