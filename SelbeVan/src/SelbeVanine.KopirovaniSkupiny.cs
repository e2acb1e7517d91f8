/*
 * Reads lookup data (variants, properties, units, parts) and copies one group's data into another
 * group. Each read helper opens its own SeldaNorEntities context, runs its query to a list or a
 * single entity while the context is open, and returns the result after the context is disposed.
 * CopySkupina uses a single context for the whole copy. It first creates the target group when
 * none is given, or clears target rows that are to be overwritten. It then copies structure,
 * handle variants and closures according to the modes in KopirovatSkupinu, saving after each
 * section.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        // Seznam variant klik    
        public List<Varianty> GetVariantyList()
        {
            List<Varianty> vl = new List<Varianty>();

            using (var entity = new SeldaNorEntities())
            {
                // ToList runs the query inside the using block, so the variants are loaded before
                // the context is disposed; they are ordered by Klic.
                vl = entity.Varianty.OrderBy(v => v.Klic).ToList();
            }

            return vl;
        }
        // Detail varianty klik
        public Varianty GetVarianty(Guid VariantaID)
        {
            Varianty v = new Varianty();

            using (var entity = new SeldaNorEntities())
            {
                // FirstOrDefault yields null when no variant has this ID, so the caller then gets
                // null, not the Varianty created above.
                v = entity.Varianty.FirstOrDefault(f => f.VariantaID.Equals(VariantaID));
            }

            return v;
        }
        // Varianta klik pro danou kliku
        public Varianty GetVarianty2Kliky(Guid KlikaID)
        {
            Varianty v = new Varianty();

            using (var entity = new SeldaNorEntities())
            {
                // The link row is matched by its own Varianty2KlikyID against KlikaID, and its
                // Varianta column then selects the variant; both steps form one query expression.
                v = entity.Varianty.FirstOrDefault(f => f.VariantaID.Equals(entity.Varianty2Kliky.Where(w => w.Varianty2KlikyID == KlikaID).FirstOrDefault().Varianta));
            }

            return v;
        }
        // Seznam vlastnosti dle požadované varianty v menu
        public List<Vlastnosti> GetVlastnostiList(Guid VariantaID)
        {
            List<Vlastnosti> vl = new List<Vlastnosti>();

            using (var entity = new SeldaNorEntities())
            {
                // CompareTo(...) == 0 keeps only link rows for this variant; the result is their
                // Vlastnosti navigation, in no set order.
                vl = entity.Vlastnosti2Varianty.Where(v => v.Varianta.CompareTo(VariantaID) == 0).Select(va => va.Vlastnosti).ToList();
            }

            return vl;
        }
        /// <summary>
        /// Returns the complement of GetVlastnostiList: every property not linked to the given
        /// variant, sorted by Nazev.
        /// </summary>
        public List<Vlastnosti> GetVlastnostiVariantyNotAssignedList(Guid VariantaID)
        {
            List<Vlastnosti> vl = new List<Vlastnosti>();

            using (var entity = new SeldaNorEntities())
            {
                // Except takes all properties minus those linked to the variant, and the sort
                // happens after the set difference.
                vl = entity.Vlastnosti.Except(entity.Vlastnosti2Varianty.Where(v => v.Varianta.CompareTo(VariantaID) == 0).Select(va => va.Vlastnosti)).OrderBy(vx => vx.Nazev).ToList(); 
            }

            return vl;
        }
        // Seznam jednotek
        public List<Jednotky> GetJednotky()
        {
            List<Jednotky> jednotky = new List<Jednotky>();

            using (var entity = new SeldaNorEntities())
            {
                // Units are ordered by their Zkratka abbreviation.
                jednotky = entity.Jednotky.OrderBy(o => o.Zkratka).ToList();
            }

            return jednotky;
        }
        // Jednotka daného dílu
        public Jednotky GetJednotky(Guid DilID)
        {
            Jednotky jednotky = new Jednotky();

            using (var entity = new SeldaNorEntities())
            {
                // Assumes a part with this DilID exists; its unit comes from the part's Jednotky
                // navigation, read before the context is disposed.
                jednotky = entity.Dily.FirstOrDefault(f => f.DilID == DilID).Jednotky;
            }

            return jednotky;
        }
        // Seznam dílů
        public List<Dily> GetDilyList()
        {
            List<Dily> dily = new List<Dily>();

            using (var entity = new SeldaNorEntities())
            {
                // Parts are ordered by Oznaceni.
                dily = entity.Dily.OrderBy(d => d.Oznaceni).ToList();
            }

            return dily;
        }
        public List<Dily> GetDilyList(List<Guid> DilyIDList)
        {
            List<Dily> dily = new List<Dily>();

            using (var entity = new SeldaNorEntities())
            {
                // Contains on the local ID list restricts the query to those parts; an empty list
                // gives an empty result.
                dily = entity.Dily.Where(w => DilyIDList.Contains(w.DilID)).OrderBy(d => d.Oznaceni).ToList();
            }

            return dily;
        }
        // Kopírování skupiny
        public void CopySkupina(KopirovatSkupinu ks)
        {
            // One context serves every section below, and each section ends with its own
            // SaveChanges, so earlier sections are already stored when later ones run.
            using (var entity = new SeldaNorEntities())
            {

                // An empty TargetID means there is no target group yet, so a new one is built from
                // the source group.
                if (ks.TargetID.Equals(Guid.Empty))
                {
                    Skupiny Skupina = new Skupiny();
                    // The source group supplies the handle, shape, opening type, handle placement
                    // and message, while key, name and note come from ks.
                    Skupiny s = entity.Skupiny.FirstOrDefault(f => f.SkupinaID.Equals(ks.OriginalID));
                    Skupina.SkupinaID = Guid.NewGuid();
                    Skupina.Klic = ks.TargetKey;
                    Skupina.Nazev = ks.TargetName;
                    Skupina.Poznamka = ks.TargetPoznamka;
                    Skupina.Klika = s.Klika;
                    Skupina.Tvar = s.Tvar;
                    Skupina.TypOtvirky = s.TypOtvirky;
                    Skupina.UmisteniKliky = s.UmisteniKliky;
                    Skupina.Hlaseni = s.Hlaseni;
                    entity.Skupiny.Add(Skupina);

                    // The source group's dimension limits are cloned with new IDs and pointed at
                    // the new group; the Rozmer ordering only sets the order in which they are
                    // added.
                    List<TvaryLimitRozmery> lst = entity.TvaryLimitRozmery.Where(w => w.Skupina.Equals(s.SkupinaID) == true).OrderBy(o => o.Rozmer).ToList();
                    List<TvaryLimitRozmery> tlrlist = new List<TvaryLimitRozmery>(lst.Count);
                    lst.ForEach(r =>
                    {
                        TvaryLimitRozmery tlr = new TvaryLimitRozmery();
                        tlr.TvarLimitRozmerID = Guid.NewGuid();
                        tlr.Skupina = Skupina.SkupinaID;
                        tlr.Rozmer = r.Rozmer;
                        tlr.MinHodnota = r.MinHodnota;
                        tlr.MaxHodnota = r.MaxHodnota;
                        tlrlist.Add(tlr);
                    });

                    entity.TvaryLimitRozmery.AddRange(tlrlist);
                    
                    // The new group and its limits are saved first. Then TargetID is set so that
                    // every later section writes into the new group.
                    entity.SaveChanges();
                    ks.TargetID = Skupina.SkupinaID;
                }
                else
                {
                    // Smazani existujich variant klik pokud chce uzivatel prepsat data ve skupine
                    if (ks.KopieKlik == ZpusobKopirovani.Kopirovat_Prepsat)
                    {
                        List<VariantyKliky2Skupiny> lst = entity.VariantyKliky2Skupiny.Where(w => w.Skupina.Equals(ks.TargetID)).ToList();
                        entity.VariantyKliky2Skupiny.RemoveRange(lst);
                    }

                    // Smazani existujich zaveru pokud chce uzivatel prepsat data ve skupine
                    if (ks.KopieZaveru == ZpusobKopirovani.Kopirovat_Prepsat)
                    {
                        List<Zavery> lst = entity.Zavery.Where(w => w.Skupina.Equals(ks.TargetID)).ToList();
                        entity.Zavery.RemoveRange(lst);
                    }
                    // Deletions are saved before the copy sections add rows for the same group.
                    entity.SaveChanges();
                }

                // Zalozeni nove skupiny - pocatek
                if (ks.KopieStruktury == ZpusobKopirovani.Kopirovat_Prepsat)
                {
                    List<PodskupinySkupin> lst = entity.PodskupinySkupin.Where(w => w.Skupina.Equals(ks.OriginalID)).ToList();
                    List<PodskupinySkupin> npslist = new List<PodskupinySkupin>(lst.Count);
                    List<HodnotyVlastnosti> hlist = new List<HodnotyVlastnosti>();
                    List<Vlastnosti2PodskupinySkupin> vpslist = new List<Vlastnosti2PodskupinySkupin>();
                    List<MapaRozmeryVlastnosti> mrvlist = new List<MapaRozmeryVlastnosti>();
                    List<VariantyPodskupinySkupin> vlist = new List<VariantyPodskupinySkupin>();

                    // Each source subgroup row gets a clone with a new ID. Its property values,
                    // auxiliary points and variants are cloned to point at that new ID, collected
                    // in the lists, and added to the context after the loop.
                    lst.ForEach(p =>
                    {
                        PodskupinySkupin ps = new PodskupinySkupin();
                        ps.PodskupinySkupinID = Guid.NewGuid();
                        ps.Skupina = ks.TargetID;
                        ps.Podskupina = p.Podskupina;
                        ps.Poznamka = p.Poznamka;
                        ps.TimeStmp = p.TimeStmp;
                        npslist.Add(ps);

                        //*** Hodnoty a vlastnosti - pocatek
                        List<vw_DataPropPodskupinySkupinyHodnoty> props = entity.vw_DataPropPodskupinySkupinyHodnoty.Where(d => d.PodskupinaSkupiny.Equals(p.PodskupinySkupinID)).ToList();
                        props.ForEach(prop =>
                        {
                            // Only properties that have a value are copied. Each one gets a new
                            // HodnotyVlastnosti row plus a link row, so the copy never shares
                            // value rows with the source.
                            if (prop.Hodnota != null)
                            {
                                HodnotyVlastnosti h = new HodnotyVlastnosti();
                                h.HodnotaVlastnostiID = Guid.NewGuid();
                                h.Vlastnost = prop.Vlastnost;
                                h.Hodnota = prop.Hodnota;
                                hlist.Add(h);

                                Vlastnosti2PodskupinySkupin vps = new Vlastnosti2PodskupinySkupin();
                                vps.Vlastnosti2PodskupinySkupinID = Guid.NewGuid();
                                vps.PodskupinaSkupiny = ps.PodskupinySkupinID;
                                vps.Vlastnost = prop.Vlastnost;
                                vps.HodnotaVlastnosti = h.HodnotaVlastnostiID;
                                vpslist.Add(vps);
                            }
                        });
                        //*** Hodnoty a vlastnosti - konec

                        //*** Pomocne body - pocatek
                        List<MapaRozmeryVlastnosti> lstmrv = entity.MapaRozmeryVlastnosti.Where(w => w.PodskupinaSkupiny.Equals(p.PodskupinySkupinID)).ToList();
                        lstmrv.ForEach(m =>
                        {
                            MapaRozmeryVlastnosti mrv = new MapaRozmeryVlastnosti();
                            mrv.MapaRozmeryVlastnostiID = Guid.NewGuid();
                            mrv.PodskupinaSkupiny = ps.PodskupinySkupinID;
                            mrv.Vlastnost = m.Vlastnost;
                            mrv.Rozmer = m.Rozmer;
                            mrvlist.Add(mrv);
                        });
                        //*** Pomocne body - konec

                        //*** Varianty vlastnosti PodskupinySkupina - pocatek
                        List<VariantyPodskupinySkupin> lstvps = entity.VariantyPodskupinySkupin.Where(w => w.PodskupinaSkupinID.Equals(p.PodskupinySkupinID)).ToList();
                        lstvps.ForEach(vps =>
                        {
                            VariantyPodskupinySkupin vlps = new VariantyPodskupinySkupin();
                            vlps.VariantyPodskupinySkupinID = Guid.NewGuid();
                            vlps.PodskupinaSkupinID = ps.PodskupinySkupinID;
                            vlps.Varianta = vps.Varianta;
                            vlps.Zakaznik = vps.Zakaznik;
                            vlps.Aktivni = vps.Aktivni;
                            vlist.Add(vlps);
                        });
                        //*** Varianty vlastnosti PodskupinySkupina - konec
                    });

                    // All structure rows are added together and stored by one SaveChanges.
                    entity.PodskupinySkupin.AddRange(npslist);
                    entity.HodnotyVlastnosti.AddRange(hlist);
                    entity.Vlastnosti2PodskupinySkupin.AddRange(vpslist);
                    entity.MapaRozmeryVlastnosti.AddRange(mrvlist);
                    entity.VariantyPodskupinySkupin.AddRange(vlist);
                    entity.SaveChanges();

                }
                // Zalozeni nove skupiny - konec

                // Kopie existujicich variant klik - pocatek
                if (ks.KopieKlik != ZpusobKopirovani.Nekopirovat)
                {
                    // Handle variant links are read from the source group, and each is re-created
                    // for the target with the same handle variant and customer.
                    List<VariantyKliky2Skupiny> lst = entity.VariantyKliky2Skupiny.Where(w => w.Skupina.Equals(ks.OriginalID)).ToList();
                    List<VariantyKliky2Skupiny> vkslist = new List<VariantyKliky2Skupiny>(lst.Count);

                    lst.ForEach(k =>
                    {
                        VariantyKliky2Skupiny vks = new VariantyKliky2Skupiny();
                        vks.VariantyKliky2SkupinyID = Guid.NewGuid();
                        vks.Skupina = ks.TargetID;
                        vks.VariantaKliky = k.VariantaKliky;
                        vks.Zakaznik = k.Zakaznik;
                        // Pokud je kopie sloučení variant klik, defaultní kliku u původní skupiny nenastavuji
                        vks.Vychozi = (ks.KopieKlik != ZpusobKopirovani.Sloucit && k.Vychozi) ? true : false;
                        vkslist.Add(vks);
                    });

                    entity.VariantyKliky2Skupiny.AddRange(vkslist);
                    entity.SaveChanges();
                }
                // Kopie existujicich variant klik - konec

                // Kopie existujicich zaveru - pocatek
                if (ks.KopieZaveru != ZpusobKopirovani.Nekopirovat)
                {
                    // Closures of the source group are cloned for the target with the same part,
                    // subgroup, quantity and variant, each with a new ZaveryID.
                    List<Zavery> lst = entity.Zavery.Where(w => w.Skupina.Equals(ks.OriginalID)).ToList();
                    List<Zavery> zvlist = new List<Zavery>(lst.Count);

                    lst.ForEach(k =>
                    {
                        Zavery z = new Zavery();
                        z.ZaveryID = Guid.NewGuid();
                        z.Skupina = ks.TargetID;
                        z.Dil = k.Dil;
                        z.Podskupina = k.Podskupina;
                        z.Mnozstvi = k.Mnozstvi;
                        z.Varianta = k.Varianta;
                        zvlist.Add(z);
                    });

                    // Like the handle section, closures are stored with their own SaveChanges
                    // after the structure and handle variants.
                    entity.Zavery.AddRange(zvlist);
                    entity.SaveChanges();
                }
                // Kopie existujicich zaveru - konec
            }
        }
    }
}
