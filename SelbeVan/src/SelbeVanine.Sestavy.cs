/*
 * Builds the list of property definitions for one assembly and returns it sorted by name. It walks
 * the assembly's groups, then each group's subgroups, and from each subgroup takes its linked
 * properties and the properties of its variants. It builds a per-dimension map from the group's
 * shape to decide which properties go into a separate reference list. Fixed properties listed in
 * the method are then removed, along with dimension-type properties that are not in that reference
 * list. Trace output logs each stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Data.Entity;
using System.Data;
using System.Linq.Expressions;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        public List<Vlastnosti> GetHotovaSestavaDefVlastnostiList(Guid SestavaID)
        {
            List<Vlastnosti> data = new List<Vlastnosti>();
            List<Vlastnosti> proplist = new List<Vlastnosti>();
            using (SeldaNorEntities kovoRegEntities = new SeldaNorEntities())
            {
                // SestavaID must match an existing assembly, because the result of FirstOrDefault
                // is dereferenced directly.
                var skups = (from s in kovoRegEntities.Sestavy
                             where s.SestavaID.CompareTo(SestavaID) == 0
                             select s).FirstOrDefault().Skupiny2Sestavy.Select(ss => ss.Skupiny).ToList();
                foreach (var skup in skups)
                {
                    Trace.WriteLine(string.Format("*** Skupina {0} {1} - {2}", skup.Klic, skup.Nazev, skup.SkupinaID));
                    foreach (var pskup in skup.PodskupinySkupin.Select(sk => sk.PodskupinySkupinID).ToList())
                    {
                        // The subgroup link row is loaded by ID to reach its Podskupina, which is
                        // then used to fetch the subgroup itself for tracing.
                        PodskupinySkupin ps = GetPodskupinySkupin(pskup);

                        Podskupiny pd = (from p in kovoRegEntities.Podskupiny where p.PodskupinaID.Equals(ps.Podskupina) select p).FirstOrDefault();
                        Trace.WriteLine(string.Format("*** Podskupina {0} {1} - {2}", pd.Klic, pd.Nazev, pd.PodskupinaID));
                        var vlist = (from vps in kovoRegEntities.Vlastnosti2PodskupinySkupin
                                     where vps.PodskupinaSkupiny == pskup
                                     select vps.Vlastnosti).ToList();
                        vlist.ForEach(v => { Trace.WriteLine(string.Format("Vlastnost : {0} {1} {2}", v.Nazev, v.Typ, v.VlastnostID)); });
                        var pxlist = GetPropDataPodskupinySkupiny(pskup).Where(px => px.PodskupinaSkupiny.CompareTo(pskup) == 0 && px.Typ == 4).ToList();
                        var mlist = GetMapaRozmeryVlastnostiEx(pskup);

                        // Each group is expected to have a shape (Tvar); the shape's pocetRozmeru
                        // sets how many dimension slots the map gets.
                        Guid tvarid = skup.Tvar.Value;
                        SeldaNor.DataEng.Tvar t = SeldaNor.DataEng.InternalDataEng.GetTvaryList().Where(tl => tl.ID.CompareTo(tvarid) == 0).FirstOrDefault();
                        var ta = GetTvarAlias(t.ID);
                        int MaxPocetRozmeru = t.pocetRozmeru;
                        // rmap holds one entry per dimension index, with that index's alias from
                        // the shape alias row and the property mapped to it. For example, with
                        // pocetRozmeru 3, entries 0 to 2 take R1alias to R3alias. An index with no
                        // mapping in mlist gets Guid.Empty.
                        List<MapaRozmerVlastnost> rmap = new List<MapaRozmerVlastnost>(MaxPocetRozmeru);
                        for (int i = 0; i < MaxPocetRozmeru; i++)
                        {
                            var a = String.Empty;
                            switch (i)
                            {
                                case 0:
                                    a = ta.R1alias; break;
                                case 1:
                                    a = ta.R2alias; break;
                                case 2:
                                    a = ta.R3alias; break;
                                case 3:
                                    a = ta.R4alias; break;
                                case 4:
                                    a = ta.R5alias; break;
                                case 5:
                                    a = ta.R6alias; break;
                                case 6:
                                    a = ta.R7alias; break;
                                case 7:
                                    a = ta.R8alias; break;
                            }
                            MapaRozmerVlastnost r = mlist.Where(m => m.Rozmer == i).FirstOrDefault();
                            Guid VlastnostID = r == null ? Guid.Empty : r.Vlastnost;
                            MapaRozmerVlastnost m1 = new MapaRozmerVlastnost(i, a, VlastnostID, Guid.Empty);
                            rmap.Add(m1);
                        }
                        // When the subgroup has linked properties, those of Typ 4 that are not
                        // bound to any dimension slot go into proplist. When it has none, only the
                        // property bound to dimension 0, if there is one, is added.
                        if (vlist.Count > 0)
                        {
                            var pr = (from vps in vlist
                                      where vps.Typ == 4
                                      select vps).ToList().Where(pv => !rmap.Select(m => m.Vlastnost).ToList().Contains(pv.VlastnostID)).ToList();
                            proplist.AddRange(pr);
                        }
                        else if (!rmap[0].Vlastnost.Equals(Guid.Empty))
                        {
                            Guid vlid = rmap[0].Vlastnost;
                            Vlastnosti vlastnost = kovoRegEntities.Vlastnosti.Where(v => v.VlastnostID.Equals(vlid)).FirstOrDefault();
                            proplist.Add(vlastnost);
                        }

                        data.AddRange(vlist);

                        // Properties attached to each variant of the subgroup are added to data as
                        // well, so a property can appear several times before the de-duplication
                        // below.
                        foreach (var vpsk in (from vps in kovoRegEntities.VariantyPodskupinySkupin where vps.PodskupinaSkupinID == pskup select vps).ToList())
                        {
                            var vallv = vpsk.Varianty.Vlastnosti2Varianty.Select(vx => vx.Vlastnosti).ToList();
                            data.AddRange(vallv);
                        }
                    }
                }
            }
            // VlastnostiComparer sets which entries count as duplicates. Distinct keeps the first
            // occurrence, and the list is sorted by name again afterwards.
            proplist = proplist.Distinct(new VlastnostiComparer()).ToList();
            data = data.OrderBy(q => q.Nazev).ToList();
            data.ForEach(q => { Trace.WriteLine(string.Format("{0} - {1}", q.Typ, q.Nazev)); });
            
            data = data.Distinct(new VlastnostiComparer()).ToList();
            Trace.WriteLine("*** Distict ***");
            data = data.OrderBy(q => q.Nazev).ToList();
            data.ForEach(q => { Trace.WriteLine(string.Format("{0} - {1}", q.Typ, q.Nazev)); });
            Trace.WriteLine(data.Count);
            // These objects are not loaded from the database; they only serve as name/type
            // patterns for removing matching entries from data.
            List<Vlastnosti> vv = new List<Vlastnosti>()
            {
                new Vlastnosti() { Nazev = "Barva", Typ = (int)PropertiesSet.VLASTNOST_ENUM },
                 new Vlastnosti() { Nazev = "Dorn", Typ = (int)PropertiesSet.VLASTNOST_CISELNA_OSA },
                new Vlastnosti() { Nazev = "Klika", Typ = (int)PropertiesSet.VLASTNOST_BOOLEAN },
                new Vlastnosti() { Nazev = "Krytky", Typ = (int)PropertiesSet.VLASTNOST_BOOLEAN },
                 new Vlastnosti() { Nazev = "Otvírání", Typ = (int)PropertiesSet.VLASTNOST_CISELNA_VLEVO_VPRAVO },
                 new Vlastnosti() { Nazev = "Profilový systém", Typ = (int)PropertiesSet.VLASTNOST_PROFILOVYSYSTEM },
                 new Vlastnosti() { Nazev = "Směr otvírání", Typ = (int)PropertiesSet.VLASTNOST_BOOLEAN },
                 new Vlastnosti() { Nazev = "Zákazník", Typ = (int)PropertiesSet.VLASTNOST_ZAKAZNIK },
                 new Vlastnosti() { Nazev = "Zamykatelný", Typ = (int)PropertiesSet.VLASTNOST_ACCESS_MODE },
                 new Vlastnosti() { Nazev = "Materiály", Typ = (int)PropertiesSet.VLASTNOST_MATERIAL },
                 new Vlastnosti() { Nazev = "Vůle", Typ = (int)PropertiesSet.VLASTNOST_VULE },
                 new Vlastnosti() { Nazev = "Osy", Typ = (int)PropertiesSet.VLASTNOST_OSA },
                 new Vlastnosti() { Nazev = "Naléhávky", Typ = (int)PropertiesSet.VLASTNOST_NALEHAVKYZATEPLOVACELISTY },
                 new Vlastnosti() { Nazev = "Polodrážky", Typ = (int)PropertiesSet.VLASTNOST_POLODRAZKY }
            };
            foreach (var item in vv)
            {
                // Patterns whose Typ is below VLASTNOST_ENUM must match on both name and type; the
                // rest match on type alone. Only the first match is removed for each pattern. When
                // nothing matches, FirstOrDefault yields null, IndexOf returns -1 and nothing is
                // removed.
                var dx = item.Typ < (int)PropertiesSet.VLASTNOST_ENUM ? data.IndexOf(data.Where(v => v.Nazev.Equals(item.Nazev) && v.Typ == item.Typ).FirstOrDefault())
                    : data.IndexOf(data.Where(v => v.Typ == item.Typ).FirstOrDefault());
                if (dx > -1)
                    data.RemoveAt(dx);
            }
            // Dimension-type properties (VLASTNOST_CISELNA_ROZMER) are dropped unless their ID was
            // collected into proplist above. All other types are kept.
            var props = data.Where(v => !proplist.Select(p => p.VlastnostID).ToList().Contains(v.VlastnostID) && v.Typ == (int)PropertiesSet.VLASTNOST_CISELNA_ROZMER).ToList();
            data = data.Except(props).ToList();
            
            Trace.WriteLine("*** Subtract ***");
            data = data.OrderBy(q => q.Nazev).ToList();
            data.ForEach(q => { Trace.WriteLine(string.Format("{0} - {1}", q.Typ, q.Nazev)); });
            return data;
        }
    }
}
