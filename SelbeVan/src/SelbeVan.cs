using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SelbeVan
{
    public partial class SelbeVanine : IDisposable
    {
        public Guid AddObjednavka(Guid ZakaznikID, String Oznaceni, int PoradoveCislo, DateTime DatumVytvoreni, DateTime? DatumDodani, Guid ObjednaciMistoID, Guid DodaciMistoID, Guid DopravaID, Guid UzivatelID, Guid TextID, String Poznamka)
        {
            Guid ret = Guid.NewGuid();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Objednavky o = new Objednavky();
                o.ObjednavkaID = ret;
                o.Zakaznik = ZakaznikID;
                o.Oznaceni = Oznaceni;
                o.PoradoveCisloZakaznika = PoradoveCislo;
                o.DatumVytvoreni = DatumVytvoreni;
                // DatumDodani must have a value here even though the parameter is nullable.
                o.TerminDodani = DatumDodani.Value;
                o.ObjednaciMisto = ObjednaciMistoID;
                o.DodaciMisto = DodaciMistoID;
                o.Doprava = DopravaID;
                o.Osoba = UzivatelID;
                o.VolitelnyText = TextID;
                o.Poznamka = Poznamka;
                entity.Objednavky.Add(o);

                entity.SaveChanges();

            }

            return ret;
        }

        public Guid EditObjednavka(Guid ObjednavkaID, Guid ZakaznikID, String Oznaceni, DateTime? DatumDodani, Guid ObjednaciMistoID, Guid DodaciMistoID, Guid DopravaID, Guid UzivatelID, Guid TextID, String Poznamka, List<DilyCeny> dlist, List<Zakazky> zlist, List<SadyDilu2Objednavky> sdolist)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                Objednavky o = entity.Objednavky.FirstOrDefault(f => f.ObjednavkaID.Equals(ObjednavkaID));
                o.Zakaznik = ZakaznikID;
                o.Oznaceni = Oznaceni;
                // DatumDodani must have a value here even though the parameter is nullable.
                o.TerminDodani = DatumDodani.Value;
                o.ObjednaciMisto = ObjednaciMistoID;
                o.DodaciMisto = DodaciMistoID;
                o.Doprava = DopravaID;
                o.Osoba = UzivatelID;
                o.VolitelnyText = TextID;
                o.Poznamka = Poznamka;
                // Order price is the sum of unit price times quantity over the given parts. Every
                // part must have Mnozstvi set, or Value throws. For example, 2 × 150 + 1 × 40
                // gives 340.
                o.Cena = dlist.Sum(dx => dx.Cena * dx.Mnozstvi.Value);
                // A zero total, including an empty part list, is stored as null rather than 0.
                if (o.Cena == 0.0M) { o.Cena = null; }
                // Job, part-set and part links are fully replaced rather than merged. Removals and
                // inserts go through one SaveChanges, so they are saved together.
                List<Zakazky2Objednavky> zlist2remove = entity.Zakazky2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<Zakazky2Objednavky>();
                entity.Zakazky2Objednavky.RemoveRange(zlist2remove);
                List<SadyDilu2Objednavky> sdolist2remove = entity.SadyDilu2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<SadyDilu2Objednavky>();
                entity.SadyDilu2Objednavky.RemoveRange(sdolist2remove);
                List<Dily2Objednavky> dolist2removea = entity.Dily2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<Dily2Objednavky>();
                entity.Dily2Objednavky.RemoveRange(dolist2removea);
                dlist.ForEach(dx => {
                    Dily2Objednavky dO = new Dily2Objednavky();
                    dO.Dily2ObjednavkyID = Guid.NewGuid();
                    dO.Dil = dx.DilID;
                    dO.Objednavka = ObjednavkaID;
                    dO.PocetDilu = dx.Mnozstvi.Value;
                    dO.CenaRabat = dx.Cena;
                    entity.Dily2Objednavky.Add(dO);
                });
                zlist.ForEach(z =>
                {
                    Zakazky2Objednavky zO = new Zakazky2Objednavky();
                    zO.Zakazky2ObjednavkyID = Guid.NewGuid();
                    zO.Zakazka = z.ZakazkaID;
                    zO.Objednavka = ObjednavkaID;
                    entity.Zakazky2Objednavky.Add(zO);
                });
                // Part-set rows are added as fresh copies of the passed ones (the caller fills in
                // their keys and order reference), so the caller's objects, saved again on each
                // save, are never tied to this context's order.
                entity.SadyDilu2Objednavky.AddRange(sdolist.Select(s => new SadyDilu2Objednavky() { SadyDilu2ObjednavkyID = s.SadyDilu2ObjednavkyID, Objednavka = s.Objednavka, SadaDilu = s.SadaDilu, Pocet = s.Pocet }));

                entity.SaveChanges();

            }

            return ObjednavkaID;
        }

        public void DeleteObjednavka(Guid ObjednavkaID)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // All rows linked to the order are queued for removal before the order itself. The
                // single SaveChanges then deletes them together.
                List<Zakazky2Objednavky> zlist2remove = entity.Zakazky2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<Zakazky2Objednavky>();
                entity.Zakazky2Objednavky.RemoveRange(zlist2remove);
                List<SadyDilu2Objednavky> sdolist2remove = entity.SadyDilu2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<SadyDilu2Objednavky>();
                entity.SadyDilu2Objednavky.RemoveRange(sdolist2remove);
                List<Dily2Objednavky> dolist2removea = entity.Dily2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<Dily2Objednavky>();
                entity.Dily2Objednavky.RemoveRange(dolist2removea);
                // The order must exist, because the row found here is passed straight to Remove.
                Objednavky o = entity.Objednavky.FirstOrDefault(f => f.ObjednavkaID.Equals(ObjednavkaID));
                entity.Objednavky.Remove(o);
                entity.SaveChanges();
            }
        }


        public List<Dily> GetDilyObjednavkyList(Guid ObjednavkaID)
        {
            List<Dily> ret = new List<Dily>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<Dily2Objednavky> dils = entity.Dily2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<Dily2Objednavky>();
                ret = new List<Dily>(dils.Count);
                dils.ForEach(d => {
                    // Quantity is written onto the loaded part entity itself. The list therefore
                    // carries per-order counts, not stock data.
                    Dily dil = d.Dily;
                    dil.Mnozstvi = d.PocetDilu;
                    ret.Add(dil);
                });

                ret = ret.OrderBy(o => o.Oznaceni).ToList<Dily>();
                
            }


            return ret;
        }

        public List<DilyCeny> GetDilyCenyObjednavkyList(Guid ObjednavkaID)
        {
            List<DilyCeny> ret = new List<DilyCeny>();

            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<Dily2Objednavky> d2olist = entity.Dily2Objednavky.Where(w => w.Objednavka.Equals(ObjednavkaID)).ToList<Dily2Objednavky>();
                ret = new List<DilyCeny>(d2olist.Count);
                List<Guid> dily = d2olist.Select(s => s.Dil).Distinct().ToList<Guid>();
                // Units are loaded once per distinct part into a dictionary, not once per order
                // line. Every part referenced by the order must exist in Dily, or the lookup
                // throws.
                var djlist = entity.Dily.Where(w => dily.Contains(w.DilID)).Select(s => new { DilID = s.DilID, Jednotky = s.Jednotky }).ToDictionary(s => s.DilID, s => s.Jednotky);
                d2olist.ForEach(d =>
                    {
                        DilyCeny item = new DilyCeny(d.Dily);
                        item.Mnozstvi = d.PocetDilu;
                        // A missing discounted price counts as zero, and the same value is used
                        // for both net and gross price.
                        item.CenaNetto = (d.CenaRabat.HasValue ? d.CenaRabat.Value : Decimal.Zero);
                        item.Cena = item.CenaNetto;
                        item.Jednotka = djlist[d.Dil].JednotkaID;
                        item.MernaJednotka = djlist[d.Dil].Zkratka;
                        ret.Add(item);

                    });
                
            }


            return ret;
        }

        public List<Dily> GetDilySadyDiluList(Guid SadaDiluID)
        {
            List<Dily> ret = new List<Dily>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                var dils = entity.Dily2SadyDilu.Where(w => w.SadaDilu.Equals(SadaDiluID)).Select(s => new { Dily = s.Dily, Pocet = s.Pocet }).ToList();
                // Each part's quantity is set to its count in the set before the parts are
                // returned.
                dils.ForEach(item => { item.Dily.Mnozstvi = item.Pocet; });
                ret = dils.Select(s => s.Dily).ToList<Dily>();
                
            }
            return ret;
        }

#if HODNOTY_HOTOVYCH_SESTAV_POZICE // uncalled; HodnotaHotovychSestav of Sestava.cs is the one built
        /// <summary>
        /// Replaces all assembly values of a position with the given list. An empty list only
        /// clears them.
        /// </summary>
        public void CopyHodnotyHotovychSestav2Pozice(Guid PoziceID, List<HodnotaHotovychSestav> vlastnostiHotovychSestav)
        {
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<HodnotyVlastnosti> hvlist = new List<HodnotyVlastnosti>();
                List<VlastnostiHotoveSestavyPozice> vhsplist = new List<VlastnostiHotoveSestavyPozice>();

                // remove hodnotyvlastnosti with id in foreign key
                List<VlastnostiHotoveSestavyPozice> vlist = entity.VlastnostiHotoveSestavyPozice.Where(w => w.Pozice.Equals(PoziceID)).ToList<VlastnostiHotoveSestavyPozice>();
                // Values are removed before their property rows, and this is saved first so the
                // new rows are never mixed with the old ones in one save.
                List<HodnotyVlastnosti> hvtoremove = entity.HodnotyVlastnosti
                        .Where(w => entity.VlastnostiHotoveSestavyPozice.Where(w1 => w1.Pozice.Equals(PoziceID)).Select(s => s.Hodnota).ToList<Guid>().Contains(w.HodnotaVlastnostiID))
                        .ToList<HodnotyVlastnosti>();      
                entity.HodnotyVlastnosti.RemoveRange(hvtoremove);
                entity.VlastnostiHotoveSestavyPozice.RemoveRange(vlist);
                entity.SaveChanges();

                // copy data
                vlastnostiHotovychSestav.ForEach(item => {
                    VlastnostiHotoveSestavyPozice vhsp = new VlastnostiHotoveSestavyPozice();
                    vhsp.VlastnostiHotoveSestavyPoziceID = Guid.NewGuid();
                    vhsp.HotovaSestava = item.HotovaSestavaID;
                    vhsp.Pozice = PoziceID;
                    vhsplist.Add(vhsp);

                    HodnotyVlastnosti hv = new HodnotyVlastnosti();
                    hv.HodnotaVlastnostiID = Guid.NewGuid();
                    hv.HotovaSestava = item.HotovaSestavaID;
                    hv.Pozice = PoziceID;
                    hv.Dima = item.Sirka;
                    hv.Dimb = item.Vyska;
                    hv.Poznamka = item.Artikl;
                    hv.PracovniSirkaProfilu = item.PracovniSirkaProfilu;
                    hv.ObjemProfilu = item.ObjemProfilu;
                    hv.CelkovyObjemAluVstup = item.CelkovyObjemAluVstup;
                    hv.ObjemAluVystup = item.ObjemVystupAlu;
                    hv.TypSestavy = item.TypSestavyID;
                    // Each value points to the property row created just above, so the two lists
                    // stay paired one to one.
                    hv.Vlastnost = vhsp.VlastnostiHotoveSestavyPoziceID;
                    hv.Cena = item.Cena;
                    // Bazen is stored in the Empty column, Artikl in Poznamka, and width and
                    // height in Dima and Dimb.
                    hv.Empty = item.Bazen;
                    hvlist.Add(hv);
                });

                entity.HodnotyVlastnosti.AddRange(hvlist);
                entity.VlastnostiHotoveSestavyPozice.AddRange(vhsplist);
                entity.SaveChanges();
            }
        }
#endif

        public List<VychoziHodnoty> GetVychoziHodnoty(Guid ZakaznikID)
        {
            List<VychoziHodnoty> ret = new List<VychoziHodnoty>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ret = entity.VychoziHodnoty.Where(w => w.Zakaznik.Equals(ZakaznikID)).ToList<VychoziHodnoty>();
                List<TypySestav> tlist = entity.TypySestav.ToList<TypySestav>();
                // Only the counts are compared. If they differ, every assembly type without a
                // saved default gets an unsaved placeholder.
                if (ret.Count != tlist.Count)
                {
                    List<Guid> gremList = tlist.Where(w => !ret.Select(s => s.TypSestavy).ToList<Guid>().Contains(w.TypSestavyID)).Select(s => s.TypSestavyID).ToList<Guid>();
                    // A placeholder takes the customer's first linked finished assembly, or
                    // Guid.Empty when there is none. Dorn and Klika are always left empty.
                    HotoveSestavy2Zakaznici hs2z = entity.HotoveSestavy2Zakaznici.FirstOrDefault(f => f.Zakaznik.Equals(ZakaznikID));
                    gremList.ForEach(item =>
                        { 
                            ret.Add(new VychoziHodnoty() 
                            { 
                                VychoziHodnotaID = Guid.NewGuid(), 
                                Zakaznik = ZakaznikID, 
                                HotovaSestava = (hs2z == null ? Guid.Empty : hs2z.HotovaSestava), 
                                TypSestavy = item,
                                Dorn = Guid.Empty,
                                Klika = Guid.Empty
                            });
                        });
                }
            }
            return ret;
        }

        public VychoziHodnoty GetVychoziHodnoty(Guid ZakaznikID, Guid HSestavaID, Guid TypSestavyID)
        {
            VychoziHodnoty ret = null;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                List<VychoziHodnoty> hlist = entity.VychoziHodnoty.Where(w => w.Zakaznik.Equals(ZakaznikID) && w.HotovaSestava.Equals(HSestavaID)).ToList<VychoziHodnoty>();
                // When exactly one default exists for the customer and assembly, it is returned
                // whatever its type. Only when there are several is the type used to choose, and
                // no match gives null.
                switch (hlist.Count)
                {
                    case 0: break;
                    case 1: ret = hlist[0];break;
                    default: ret = hlist.FirstOrDefault(f => f.TypSestavy.Equals(TypSestavyID));break;
                }
            }
            return ret;
        }

        public VychoziHodnoty GetHotovaSestavaVychoziHodnoty(Guid ZakaznikID, Guid TypSestavyID)
        {
            VychoziHodnoty ret = null;
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                // Matches on customer and type only, returning the first hit regardless of the
                // finished assembly.
                ret = entity.VychoziHodnoty.FirstOrDefault(f => f.Zakaznik.Equals(ZakaznikID) && f.TypSestavy.Equals(TypSestavyID));

            }
            return ret;
        }

        /// <summary>
        /// Works out the opening side of the sash at position idx from the first sash's side and
        /// the alternation mode.
        /// </summary>
        public static string GetOtvirani(Otvirani o, String zalam, Int16 idx)
        {
            // Sash indexes are 1-based, so index 1 is the reference sash whose side is taken as
            // stored.
            if (idx < 1) { throw new System.ArgumentOutOfRangeException("Index pozice okna je menší než 1."); }
            Trace.WriteLine(string.Format("Zalamovani {0}", zalam));
            Trace.WriteLine(string.Format("Index křídla {0}", idx.ToString()));
            string ret;
            // zalam must not be null. Matching is case-insensitive, and any value other than the
            // two named ones keeps the stored side for every sash.
            if (zalam.ToLower().Equals("protilehlé"))
            {
                Trace.WriteLine(string.Format("Hodnota {0}", o.Hodnota));
                // Opposite opening: every sash after the first gets the flipped side. A value
                // starting with "L" or "l" becomes "P", and anything else becomes "L".
                ret = (idx > 1) ? (o.Hodnota.StartsWith("L", true, null) ? "P" : "L") : o.Hodnota;
            }
            else if (zalam.ToLower().Equals("střídavé"))
            {
                Trace.WriteLine(string.Format("Hodnota {0}", o.Hodnota));
                // Alternating opening: the first sash and every odd index keep the stored side,
                // and every even index flips it. For example, with Hodnota "L", index 1 gives "L",
                // 2 gives "P" and 3 gives "L". A flip returns only the single letter "P" or "L",
                // never the full stored text.
                ret = (idx > 1) ? ((((idx + 1) % 2) == 0) ? o.Hodnota : (o.Hodnota.StartsWith("L", true, null) ? "P" : "L")) : o.Hodnota;
            }
            else
            {
                ret = o.Hodnota;
            }
            return ret;
        }

        public List<Varianty> GetVlastnostVeVariantach(Guid VlastnostID)
        {
            List<Varianty> ret = new List<Varianty>();
            using (SeldaNorEntities entity = new SeldaNorEntities())
            {
                ret = entity.Vlastnosti2Varianty.Where(w => w.Vlastnost == VlastnostID).Select(s => s.Varianty).OrderBy(o => o.Klic).ToList<Varianty>();
            }
            return ret;
        }

    }

#if HODNOTY_HOTOVYCH_SESTAV_POZICE
    /// <summary>
    /// Carries one assembly's values for CopyHodnotyHotovychSestav2Pozice. Null values are copied
    /// through as null.
    /// </summary>
    public class HodnotaHotovychSestav
    {
        public Guid TypSestavyID { set; get; }
        public Guid? HotovaSestavaID { set; get; }
        public decimal? Sirka { set; get; }
        public decimal? Vyska { set; get; }
        public decimal? PracovniSirkaProfilu { set; get; }
        public decimal? CelkovyObjemAluVstup { set; get; }
        public decimal? ObjemVystupAlu { set; get; }
        public decimal? ObjemProfilu { set; get; }
        public decimal? Cena { set; get; }
        public String Artikl { set; get; }
        public bool? Bazen { set; get; }
    }
#endif
}
