/*
 * Checks whether a subgroup's stored conditions are met by a position's property values, leaf
 * dimensions, customer, profile system and lockability. It also reads order positions with their
 * recorded changes laid over the view data, and inserts a new position with its Kliky, Dorny and
 * per-leaf dimension rows. Every method that touches the database opens its own SeldaNorEntities
 * context in a using block and disposes it before returning, so no context or tracked entity is
 * shared between calls. ParseInterval is a static helper that needs no instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        /// <summary>
        /// Parses a two-part numeric range into vMin and vMax. It returns false and leaves both
        /// refs untouched unless exactly two non-empty parts are found: "10/20" gives 10 and 20,
        /// and "10\n20" gives the same, while "5" or "1/2/3" return false. A part that is not a
        /// number makes double.Parse throw rather than return false.
        /// </summary>
        public static bool ParseInterval(string hodnota, ref double vMin, ref double vMax)
        {
            bool ret = true;
            // A newline takes precedence over '/', so "1/2\n3" splits into "1/2" and "3", and
            // parsing "1/2" then throws.
            string[] d = hodnota.Contains('\n') ? hodnota.Split(new char[] { '\n' },StringSplitOptions.RemoveEmptyEntries) : hodnota.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (d.Count() == 2)
            {
                vMin = double.Parse(d[0]);
                vMax = double.Parse(d[1]);
            }
            else ret = false;
            return ret;
        }

        /// <summary>
        /// Returns whether the subgroup can be used for the given position and leaf. It evaluates
        /// the subgroup's condition rows one by one and stops at the first that fails. With no
        /// condition rows the result is true. A condition whose referenced value is absent leaves
        /// the result as it was, and because the loop stops on false, that is always true.
        /// </summary>
        bool CanPodskupinaUse(Guid podskupinaSkupinyID, PoziceZakazky pozice, int Kridlo, List<vw_DataPropHotoveSestavyHodnoty> hsvarlist)
        {
            bool ret = true;

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // ToList finishes this query before the loop body runs its own queries on the same
                // context in cases 4, 5, 1004 and 1015.
                foreach (var item in (from x in entity.vw_DataPropPodskupinySkupinyHodnoty
                                      where x.PodskupinaSkupiny.Equals(podskupinaSkupinyID)
                                      select x).ToList())
                {
                    switch (item.Typ.Value)
                    {
                        case 0:
                            // The value is looked up in hsvarlist by dependent group, dependent
                            // subgroup and property. The first match is compared by exact,
                            // case-sensitive equality.
                            vw_DataPropHotoveSestavyHodnoty h = hsvarlist.Where(z => z.Skupina.Equals(item.ZavisejiciSkupina) 
                                && z.Podskupina.Equals(item.ZavisejiciPodskupina) && z.Vlastnost.Equals(item.Vlastnost)).FirstOrDefault();
                            if (h != null)
                                ret = h.Hodnota.Equals(item.Hodnota) ? true : false;
                            break;
                        case 1:
                            var v = item.Vlastnost;
                            vw_DataPropHotoveSestavyHodnoty h1 = hsvarlist.Where(z => z.Skupina.Equals(item.ZavisejiciSkupina)
                                && z.Podskupina.Equals(item.ZavisejiciPodskupina) && z.Vlastnost.Equals(item.Vlastnost)).FirstOrDefault();
                            if (h1 != null)
                                ret = (h1.Hodnota == null) ? false : h1.Hodnota.ToLower().Equals((item.Hodnota == null ? "false" : item.Hodnota.ToLower()));
                            else ret = true;
                            break;
                        case 2:
                            // Trims both sides before comparing, so " A " matches "A".
                            vw_DataPropHotoveSestavyHodnoty h2 = hsvarlist.Where(z => z.Skupina.Equals(item.ZavisejiciSkupina)
                                && z.Podskupina.Equals(item.ZavisejiciPodskupina) && z.Vlastnost.Equals(item.Vlastnost)).FirstOrDefault();
                            if (h2 != null)
                                ret = h2.Hodnota.Trim().Equals(item.Hodnota.Trim()) ? true : false;
                            break;
                        case 3: //min
                            // Uses the same trimmed equality as case 2.
                            vw_DataPropHotoveSestavyHodnoty h3 = hsvarlist.Where(z => z.Skupina.Equals(item.ZavisejiciSkupina)
                                && z.Podskupina.Equals(item.ZavisejiciPodskupina) && z.Vlastnost.Equals(item.Vlastnost)).FirstOrDefault();
                            if (h3 != null)
                                ret = h3.Hodnota.Trim().Equals(item.Hodnota.Trim()) ? true : false;
                            break;
                        case 4:
                            // Finds which of the eight dimensions this property maps to for the
                            // subgroup. Without a mapping or a condition value, the condition is
                            // skipped.
                            MapaRozmeryVlastnosti rozmer = (from x in entity.MapaRozmeryVlastnosti where x.PodskupinaSkupiny.Equals(podskupinaSkupinyID) && x.Vlastnost.Equals(item.Vlastnost) select x).FirstOrDefault();
                            if (rozmer != null && item.Hodnota != null)
                            {
                                // The condition value holds the minimum and the maximum on
                                // separate lines, and both bounds are inclusive. With "500\n1200",
                                // Rozmer1 = 800 passes, 1200 passes and 1300 fails.
                                string[] m = item.Hodnota.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                double mid = double.Parse(m[0]);
                                double mxd = double.Parse(m[1]);
                                PoziceZakazkySkupina r;
                                // Kridlo is used directly as a zero-based index into
                                // pozice.Kridla.
                                r = pozice.Kridla[Kridlo];
                                switch (rozmer.Rozmer)
                                {
                                    case 0:
                                        ret = (mid <= r.Rozmer1 && r.Rozmer1 <= mxd) ? true : false;
                                        break;
                                    case 1:
                                        ret = (mid <= r.Rozmer2 && r.Rozmer2 <= mxd) ? true : false;
                                        break;
                                    case 2:
                                        ret = (mid <= r.Rozmer3 && r.Rozmer3 <= mxd) ? true : false;
                                        break;
                                    case 3:
                                        ret = (mid <= r.Rozmer4 && r.Rozmer4 <= mxd) ? true : false;
                                        break;
                                    case 4:
                                        ret = (mid <= r.Rozmer5 && r.Rozmer5 <= mxd) ? true : false;
                                        break;
                                    case 5:
                                        ret = (mid <= r.Rozmer6 && r.Rozmer6 <= mxd) ? true : false;
                                        break;
                                    case 6:
                                        ret = (mid <= r.Rozmer7 && r.Rozmer7 <= mxd) ? true : false;
                                        break;
                                    case 7:
                                        ret = (mid <= r.Rozmer8 && r.Rozmer8 <= mxd) ? true : false;
                                        break;
                                    // A mapped dimension number outside 0–7 fails the condition.
                                    default:
                                        ret = false;
                                        break;
                                }
                            }
                            break;
                        case 5:
                            // The condition value is a customer Guid. An unparseable value leaves
                            // the result unchanged.
                            Guid ZakaznikID = Guid.Empty;
                            if (Guid.TryParse(item.Hodnota, out ZakaznikID))
                            {
                                // Returns the position's customer ID only if that customer row
                                // exists, otherwise the default value. The condition therefore
                                // holds only for an existing customer equal to the parsed Guid.
                                Guid dzi = (from z in entity.Zakaznici where z.ZakaznikID.Equals(pozice.Zakaznik) select z.ZakaznikID).FirstOrDefault();
                                ret = (ZakaznikID == dzi ? true : false);
                            }
                            break;
                        case 1004:
                            Guid ProfilovySystem = Guid.Empty;
                            if (Guid.TryParse(item.Hodnota, out ProfilovySystem))
                            {
                                // Compares the parsed Guid with the Material of the position's
                                // profile system, not with the profile system ID itself.
                                Guid dzi0 = (from x in entity.ProfiloveSystemy where x.ProfilovySystemID.Equals(pozice.ProfilovySystem) select x.Material).FirstOrDefault();
                                ret = (ProfilovySystem == dzi0 ? true : false);
                            }
                            break;
                        case 1015:
                            Guid ZamykatelnostID = Guid.Empty;
                            if (Guid.TryParse(item.Hodnota, out ZamykatelnostID))
                            {
                                // The condition value names a Zamykatelnost row, and that row's
                                // Hodnota must equal the position's Zamykatelny.
                                Zamykatelnost zamykatelnost = (from f in entity.Zamykatelnost where f.ZamykatelnostID.Equals(ZamykatelnostID) select f).FirstOrDefault();
                                ret = (pozice.Zamykatelny == zamykatelnost.Hodnota);
                            }
                            break;
                        default:
                            // Unhandled condition types are only traced and do not change the
                            // result.
                            System.Diagnostics.Trace.WriteLine(string.Format("CanPodskupinaUse - neošetřen typ {0}", item.Typ));
                            break;
                    }
                    if (!ret)
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Loads an order's positions, newest first, then replays each position's
        /// PoziceZakazekDataZmeny rows onto the returned view objects. It issues one change query
        /// per position, plus one lookup per referenced assembly, opening or colour. No SaveChanges
        /// is called, so the overrides exist only in the returned list. The change rows are not
        /// ordered, so when two rows share a Vstup code, the one enumerated last wins.
        /// </summary>
        public List<vw_PoziceZakazek> GetPoziceZakazkyList(Guid ZakazkaID)
        {
            List<vw_PoziceZakazek> ret = new List<vw_PoziceZakazek>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ret = (from p in entity.vw_PoziceZakazek where p.Zakazka.Equals(ZakazkaID) == true orderby p.DatumVytvoreni descending select p).ToList();
                ret.ForEach(item =>
                {
                    (from w in entity.PoziceZakazekDataZmeny where w.PoziceZakazek.Equals(item.PoziceZakazkyID) select w).ToList().ForEach(zmena =>
                    {
                        // Each Vstup code overrides specific fields, and codes not listed here are
                        // ignored. Codes 2001, 2003, 2007 and 2012 read the Guid in Hodnota. Codes
                        // 2005, 2009, 2010 and 2011 read the text in HodnotaVal.
                        switch (zmena.Vstup)
                        {
                            case 2001:
                                // The assembly ID, key and name are copied together so the display
                                // fields stay consistent with the overriding assembly.
                                HotoveSestavy sestava = (from f in entity.HotoveSestavy where f.HotovaSestavaID.Equals(zmena.Hodnota.Value) select f).FirstOrDefault();
                                item.HotovaSestava = sestava.HotovaSestavaID;
                                item.KlicHotoveSestavy = sestava.Klic;
                                item.NazevHotoveSestavy = sestava.Nazev;
                                break;
                            case 2003:
                                Otvirani otvirani = (from f in entity.Otvirani where f.OtviraniID.Equals(zmena.Hodnota.Value) select f).FirstOrDefault();
                                item.Otvirani = otvirani.OtviraniID;
                                item.HodnotaOtvirani = otvirani.Hodnota;
                                break;
                            case 2005:
                                int mnozstvi;
                                // Quantity is only replaced when HodnotaVal parses as an int, so
                                // "3" sets 3 while "3.5" or null keeps the view value.
                                if (int.TryParse(zmena.HodnotaVal, out mnozstvi)) item.Mnozstvi = mnozstvi;
                                break;
                            case 2007:
                                Barvy barva = (from f in entity.Barvy where f.BarvaID.Equals(zmena.Hodnota.Value) select f).FirstOrDefault();
                                item.Barva = barva.BarvaID;
                                item.NazevBarvy = barva.Nazev;
                                break;
                            case 2009:
                                bool krytky;
                                // bool.TryParse accepts "True" or "false" in any letter case but
                                // not "1" or "0". Other text keeps the view value.
                                if (bool.TryParse(zmena.HodnotaVal, out krytky)) item.Krytky = krytky;
                                break;
                            case 2010:
                                bool Klika;
                                if (bool.TryParse(zmena.HodnotaVal, out Klika)) item.Klika = Klika;
                                break;
                            case 2011:
                                // The note text is copied as stored, including null.
                                item.Poznamka = zmena.HodnotaVal;
                                break;
                            case 2012:
                                item.KlikaID = zmena.Hodnota.Value;
                                break;
                        
                        }
                    });
                });
            }
            return ret;
        }

        /// <summary>
        /// Loads a single position and applies only the first 2001 change (the overriding
        /// assembly). Unlike GetPoziceZakazkyList, it does not apply opening, quantity, colour or
        /// the other change codes.
        /// </summary>
        public vw_PoziceZakazek GetPoziceZakazky(Guid PoziceZakazkyID)
        {
            // This instance is replaced by the query result on the next assignment.
            vw_PoziceZakazek ret = new vw_PoziceZakazek();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ret = (from p in entity.vw_PoziceZakazek where p.PoziceZakazkyID.Equals(PoziceZakazkyID) == true select p).FirstOrDefault();
                PoziceZakazekDataZmeny dz = (from w in entity.PoziceZakazekDataZmeny where w.PoziceZakazek.Equals(ret.PoziceZakazkyID) && w.Vstup==2001 select w).FirstOrDefault();
                if (dz != null)
                {
                    HotoveSestavy sestava = (from f in entity.HotoveSestavy where f.HotovaSestavaID.Equals(dz.Hodnota.Value) select f).FirstOrDefault();
                    ret.HotovaSestava = sestava.HotovaSestavaID;
                    ret.KlicHotoveSestavy = sestava.Klic;
                    ret.NazevHotoveSestavy = sestava.Nazev;
                }

            }
            return ret;
        }

        /// <summary>
        /// Inserts a new position under the order and returns its ID. If Pozice.HotSestava is null,
        /// nothing is written and Guid.Empty is returned. The position with its Kliky and Dorny
        /// rows is saved first, and the dimension rows in a second SaveChanges. A failure in the
        /// second save therefore leaves the first committed.
        /// </summary>
        public Guid AddPoziceZakazky(Guid ZakazkaID, PoziceZakazkyStore Pozice, List<PoziceZakazekKliky> Kliky, List<PoziceZakazekDorny> Dorny)
        {
            Guid ret = Guid.Empty;
            if (Pozice.HotSestava != null)
            {
                using (SeldaNorEntities entity = new SeldaNorEntities())
                {
                    PoziceZakazek pz = new PoziceZakazek();
                    // The ID is generated client-side so it can serve as the foreign key for the
                    // child rows before anything is saved.
                    ret = pz.PoziceZakazkyID = Guid.NewGuid();
                    pz.Zakazka = ZakazkaID;
                    pz.Oznaceni = Pozice.Oznaceni;
                    pz.Poznamka = Pozice.Poznamka;
                    pz.HotovaSestava = Pozice.HotSestava.HSestavaID;
                    pz.Otvirani = Pozice.Otvirani.OtviraniID;
                    pz.SmerOtvirani = Pozice.SmerOtvirani;
                    pz.Mnozstvi = (int)(Pozice.Mnozstvi);
                    pz.Dorn = Pozice.Dorn;
                    pz.Barva = Pozice.Barva;
                    pz.Zamykatelny = Pozice.Zamykatelny;
                    pz.Krytky = Pozice.Krytky;
                    pz.Klika = Pozice.Klika;
                    pz.KlikaID = Pozice.KlikaID;
                    // The creation time is local time. GetPoziceZakazkyList sorts positions by
                    // this value.
                    pz.DatumVytvoreni = DateTime.Now;
                    pz.TypSestavy = Pozice.TypSestavy;
                    entity.PoziceZakazek.Add(pz);

                    // Explicit handles per leaf take precedence. Otherwise a single handle is
                    // stored for the first leaf (Kridlo 0, as Vypocet reads handles), but only when
                    // a handle ID is set.
                    if (Kliky.Count > 0)
                    {
                        // Each explicit handle entry gets a fresh ID and keeps its own Kridlo.
                        Kliky.ForEach(k =>
                        {
                            entity.PoziceZakazekKliky.Add(new PoziceZakazekKliky() { PoziceZakazkyKlikaID = Guid.NewGuid(), PoziceZakazky = pz.PoziceZakazkyID, Klika = k.Klika, Kridlo = k.Kridlo });
                        });
                    }
                    else
                    {
                        if (!(Pozice.KlikaID.Equals(Guid.Empty)))
                            entity.PoziceZakazekKliky.Add(new PoziceZakazekKliky() { PoziceZakazkyKlikaID = Guid.NewGuid(), PoziceZakazky = pz.PoziceZakazkyID, Klika = Pozice.KlikaID, Kridlo = 0 });
                    }

                    if (Dorny.Count > 0)
                    {
                        // Each explicit Dorny entry gets a fresh ID and keeps its own Kridlo.
                        Dorny.ForEach(d =>
                        {
                            entity.PoziceZakazekDorny.Add(new PoziceZakazekDorny() { PoziceZakazkyDornID = Guid.NewGuid(), PoziceZakazky = pz.PoziceZakazkyID, Dorn = d.Dorn, Kridlo = d.Kridlo });
                        });
                    }
                    else
                    {
                        if (!Pozice.KlikaID.Equals(Guid.Empty))
                            entity.PoziceZakazekDorny.Add(new PoziceZakazekDorny() { PoziceZakazkyDornID = Guid.NewGuid(), PoziceZakazky = pz.PoziceZakazkyID, Dorn = Pozice.Dorn, Kridlo = 1 });
                    }

                    entity.SaveChanges();
                    // PoradiKridla is one-based in enumeration order of Pozice.Kridla, so the
                    // first leaf is stored as 1, whereas CanPodskupinaUse indexes Kridla from 0.
                    int currentKridlo = 1;
                    foreach (PoziceZakazkySkupina k in Pozice.Kridla)
                    {
                        RozmeryPoziceZakazek rpz = new RozmeryPoziceZakazek();
                        rpz.RozmerPoziceZakazkyID = Guid.NewGuid();
                        rpz.PoziceZakazky = pz.PoziceZakazkyID;
                        rpz.PoradiKridla = (short)(currentKridlo++);
                        rpz.Rozmer1 = (decimal)k.Rozmer1;
                        rpz.Rozmer2 = (decimal)k.Rozmer2;
                        rpz.Rozmer3 = (decimal)k.Rozmer3;
                        rpz.Rozmer4 = (decimal)k.Rozmer4;
                        rpz.Rozmer5 = (decimal)k.Rozmer5;
                        rpz.Rozmer6 = (decimal)k.Rozmer6;
                        rpz.Rozmer7 = (decimal)k.Rozmer7;
                        rpz.Rozmer8 = (decimal)k.Rozmer8;
                        entity.RozmeryPoziceZakazek.Add(rpz);
                    }
                    // This second save writes only the dimension rows added in the loop above.
                    entity.SaveChanges();
                }
            }
            return ret;
        }
    }

}
