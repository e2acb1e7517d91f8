using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ComputeEngine;
using SelbeVan;
using SelbeVan.SeldaNorServiceReference;
using Xunit;

namespace SeldaNor.Tests
{
    // The two jobs of the calculation server, through the program's own client (SeldaNorServiceClient)
    // against the stand-in stubs/SeldaNorService, which .ci/run starts on this test database.
    [Collection("db")]
    public class ServiceTests
    {
        // ZakazkyWindow.CalcPozice: CEngine sends the position to Calc, then resets the job's part totals.
        [Fact]
        public async Task CEngine_calculates_a_position_and_the_job_totals()
        {
            var en = new SelbeVanine();
            var (zakazkaID, poziceID) = MakeJob(en);
            var ce = new CEngine();
            var end = new TaskCompletionSource<ComputingEndEventArgs>();
            ce.ComputingEnd += (s, e) => end.TrySetResult(e);

            ce.Go(new DataParam() { Pozice = en.GetPoziceZakazkyStore(poziceID, zakazkaID), ZakazkaID = zakazkaID });
            Assert.Same(end.Task, await Task.WhenAny(end.Task, Task.Delay(TimeSpan.FromMinutes(1))));
            Assert.Empty(ce.GetQueuedPoziceZakazka());

            // Per wing part: 2 x "SVC-A" and 1 x "SVC-B" per piece, 3 pieces.
            var dily = en.GetDilyPoziceZakazkyList(poziceID);
            Assert.Equal(new[] { ("SVC-A", 6m), ("SVC-B", 3m) }, dily.Select(d => (d.Oznaceni, d.Mnozstvi)));
            Assert.Equal(12.5m * 6 + 4m * 3, en.GetVwPoziceZakazky(poziceID).Cena);
            var sumar = en.GetSumarZakazky(zakazkaID).OrderBy(s => s.Oznaceni).ToList();
            Assert.Equal(new[] { ("SVC-A", 6m, 12.5m), ("SVC-B", 3m, 4m) }, sumar.Select(s => (s.Oznaceni, s.Mnozstvi, s.Cena)));
        }

        // ObjednavkyEditWindow.AddZakazkaRemoteAsync: the job's parts come from the server as TDilyPoziceEx.
        [Fact]
        public async Task Order_adds_the_parts_of_a_job_from_the_server()
        {
            var en = new SelbeVanine();
            var (zakazkaID, poziceID) = MakeJob(en);
            SeldaNorServiceClient clinet = new SeldaNorServiceClient();
            await clinet.CalcAsync(poziceID);

            TDilyPoziceEx[] rl = await clinet.AddZakazkaAsync(zakazkaID);
            List<DilyPoziceEx> list = rl.Select(s => new DilyPoziceEx(s)).ToList();
            Assert.Equal(new[] { ("SVC-A", 6m, 75m), ("SVC-B", 3m, 12m) }, list.Select(d => (d.Oznaceni, d.Mnozstvi, d.Cena)));
            Assert.All(list, d => Assert.Equal(poziceID, d.PoziceZakazky));
            Assert.Empty(await clinet.AddZakazkaAsync(Guid.NewGuid()));
            clinet.Close();
        }

        // The server builds the position from the database: its wing's width decides a subgroup
        // whose rule (CanPodskupinaUse, a dimension range) asks for 1000..2000.
        [Fact]
        public async Task Calc_applies_the_wing_dimensions_to_the_subgroup_rules()
        {
            var en = new SelbeVanine();
            var (zakazkaID, poziceID) = MakeJob(en, 1500);
            SeldaNorServiceClient clinet = new SeldaNorServiceClient();
            await clinet.CalcAsync(poziceID);
            clinet.Close();
            Assert.Equal(new[] { "SVC-A", "SVC-B", "SVC-C" }, en.GetDilyPoziceZakazkyList(poziceID).Select(d => d.Oznaceni));
        }

        // The server builds each wing as PrepareCalcPozice does: the second wing has its own pin 40
        // and, the assembly opening "protilehlé", the opening P; the variant for pin 40 and opening P
        // ("SVC-P") is chosen for that wing only.
        [Fact]
        public async Task Calc_chooses_a_variant_by_each_wings_pin_and_opening()
        {
            var en = new SelbeVanine();
            var (zakazkaID, poziceID) = MakeJob(en, 0, 2);
            SeldaNorServiceClient clinet = new SeldaNorServiceClient();
            await clinet.CalcAsync(poziceID);
            clinet.Close();
            Assert.Equal(new[] { ("SVC-A", 0), ("SVC-B", 0), ("SVC-A", 1), ("SVC-B", 1), ("SVC-P", 1) },
                en.GetDilyPoziceZakazkyPerKridloList(poziceID).OrderBy(d => d.Kridlo).ThenBy(d => d.Oznaceni).Select(d => (d.Oznaceni, (int)d.Kridlo)));
        }

        // A handle variant whose key "X.1" names no subgroup is calculated with an empty one.
        [Fact]
        public async Task Calc_takes_a_handle_whose_key_names_no_subgroup()
        {
            var en = new SelbeVanine();
            var (zakazkaID, poziceID) = MakeJob(en, 0, 1, "X.1");
            SeldaNorServiceClient clinet = new SeldaNorServiceClient();
            await clinet.CalcAsync(poziceID);
            clinet.Close();
            Assert.Equal(new[] { "SVC-A", "SVC-B" }, en.GetDilyPoziceZakazkyList(poziceID).Select(d => d.Oznaceni));
        }

        // A job with one position (3 pieces, opening L, pin 35, the second wing's pin 40) of an
        // assembly of `kridel` wings of one group (opening "protilehlé"); the group has a subgroup
        // with one active variant of two parts, a subgroup (part "SVC-C") for wings 1000..2000 wide,
        // and a subgroup whose variant's part "SVC-P" is for pin 40 and opening P. The customer is
        // allowed both pins. The catalogue rows are written as the catalogue windows store them; with
        // `klikaKlic` the first wing has a handle variant of that key.
        private static (Guid, Guid) MakeJob(SelbeVanine en, double sirka = 0, int kridel = 1, string klikaKlic = null)
        {
            string k = Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid N() => Guid.NewGuid();
            Guid hsID = N(), psID = N(), otvID = N(), barvaID = N(), typID = N(), otvP = N(), dorn35 = N(), dorn40 = N(), d2vP = Guid.Empty, klikaID = N();
            using (var e = new SeldaNorEntities())
            {
                var ps = new ProfiloveSystemy() { ProfilovySystemID = psID, Nazev = "PS " + k, Material = N(), Vule = N(), Osa = N(), Nalehavka = N(), Polodrazka = N() };
                e.Materialy.Add(new Materialy() { MaterialID = ps.Material, Material = "M " + k });   // MaterialEditWindow stores no material without its name
                e.Vule.Add(new Vule() { VuleID = ps.Vule });
                e.Osy.Add(new Osy() { OsaID = ps.Osa });
                e.Nalehavky.Add(new Nalehavky() { NalehavkaID = ps.Nalehavka });
                e.Polodrazky.Add(new Polodrazky() { PolodrazkaID = ps.Polodrazka });
                e.ProfiloveSystemy.Add(ps);
                var ses = new Sestavy() { SestavaID = N(), Klic = k, PocetKridel = kridel, TypSestavy = typID, Zalamovani = N(), Model = N() };
                e.TypySestav.Add(new TypySestav() { TypSestavyID = typID });
                e.Zalamovani.Add(new Zalamovani() { ZalamovaniID = ses.Zalamovani, Nazev = "Protilehlé" });
                e.Modely.Add(new Modely() { ModelID = ses.Model });
                e.Sestavy.Add(ses);
                e.HotoveSestavy.Add(new HotoveSestavy() { HotovaSestavaID = hsID, Klic = k, Sestava = ses.SestavaID });
                var sk = new Skupiny() { SkupinaID = N(), Klic = "S" + k };
                e.Skupiny.Add(sk);
                for (byte i = 1; i <= kridel; i++)
                    e.Skupiny2Sestavy.Add(new Skupiny2Sestavy() { Skupina2SestavaID = N(), Skupina = sk.SkupinaID, Sestava = ses.SestavaID, PoradiKridla = i });
                var j = new Jednotky() { JednotkaID = N(), Zkratka = "ks" };
                e.Jednotky.Add(j);
                var pssID = new List<Guid>();
                foreach (var dily in new[] { new[] { ("SVC-A", 12.5m, 2m), ("SVC-B", 4m, 1m) }, new[] { ("SVC-C", 7m, 1m) }, new[] { ("SVC-P", 9m, 1m) } })
                {
                    var psk = new Podskupiny() { PodskupinaID = N(), Klic = "P" + dily[0].Item1 + k };
                    e.Podskupiny.Add(psk);
                    var pss = new PodskupinySkupin() { PodskupinySkupinID = N(), Skupina = sk.SkupinaID, Podskupina = psk.PodskupinaID, TimeStmp = DateTime.Now };
                    e.PodskupinySkupin.Add(pss);
                    pssID.Add(pss.PodskupinySkupinID);
                    var v = new Varianty() { VariantaID = N(), Klic = "V" + dily[0].Item1 + k };
                    e.Varianty.Add(v);
                    e.VariantyPodskupinySkupin.Add(new VariantyPodskupinySkupin() { VariantyPodskupinySkupinID = N(), PodskupinaSkupinID = pss.PodskupinySkupinID, Varianta = v.VariantaID, Aktivni = true });
                    foreach (var (ozn, cena, mn) in dily)
                    {
                        var d = new Dily() { DilID = N(), Oznaceni = ozn, Nazev = ozn + " " + k, Cena = cena, Jednotka = j.JednotkaID };
                        e.Dily.Add(d);
                        e.Dily2Varianty.Add(new Dily2Varianty() { Dily2VariantyID = d2vP = N(), Varianta = v.VariantaID, Dil = d.DilID, Mnozstvi = mn, TimeStmp = DateTime.Now });
                    }
                }
                // Rule of the second subgroup: property of type 4 (a dimension), mapped to Rozmer1.
                var vl = new Vlastnosti() { VlastnostID = N(), Nazev = "Šířka " + k, Typ = 4 };
                var hv = new HodnotyVlastnosti() { HodnotaVlastnostiID = N(), Vlastnost = vl.VlastnostID, Hodnota = "1000\n2000" };
                e.Vlastnosti.Add(vl);
                e.HodnotyVlastnosti.Add(hv);
                e.Vlastnosti2PodskupinySkupin.Add(new Vlastnosti2PodskupinySkupin() { Vlastnosti2PodskupinySkupinID = N(), PodskupinaSkupiny = pssID[1], Vlastnost = vl.VlastnostID, HodnotaVlastnosti = hv.HodnotaVlastnostiID });
                e.MapaRozmeryVlastnosti.Add(new MapaRozmeryVlastnosti() { MapaRozmeryVlastnostiID = N(), PodskupinaSkupiny = pssID[1], Vlastnost = vl.VlastnostID, Rozmer = 0 });
                // Conditions of the last part, SVC-P: pin (type 1003) 40 and opening (type 1009) P.
                foreach (var (typ, hodnota) in new[] { (1003, dorn40), (1009, otvP) })
                {
                    var vp = new Vlastnosti() { VlastnostID = N(), Nazev = typ + " " + k, Typ = typ };
                    var hp = new HodnotyVlastnosti() { HodnotaVlastnostiID = N(), Hodnota = hodnota.ToString() };
                    e.Vlastnosti.Add(vp);
                    e.HodnotyVlastnosti.Add(hp);
                    e.DataVarianty.Add(new DataVarianty() { DataVariantyID = N(), DilVarianty = d2vP, Vlastnost = vp.VlastnostID, HodnotaVlastnosti = hp.HodnotaVlastnostiID });
                }
                e.Dorny.Add(new Dorny() { DornID = dorn35, Hodnota = 35 });
                e.Dorny.Add(new Dorny() { DornID = dorn40, Hodnota = 40 });
                e.Otvirani.Add(new Otvirani() { OtviraniID = otvID, Hodnota = "L" });
                e.Otvirani.Add(new Otvirani() { OtviraniID = otvP, Hodnota = "P" });
                e.Barvy.Add(new Barvy() { BarvaID = barvaID, Nazev = "B " + k });
                if (klikaKlic != null)
                {
                    var kv = new Varianty() { VariantaID = N(), Klic = klikaKlic };
                    e.Varianty.Add(kv);
                    e.Varianty2Kliky.Add(new Varianty2Kliky() { Varianty2KlikyID = klikaID, Varianta = kv.VariantaID });
                }
                e.SaveChanges();
            }
            en.AddZakaznik(new Zakaznik() { Nazev = "Zákazník " + k, CisloOdberatele = 1 }, new List<ProfiloveSystemy>(), new List<HotovaSestava>(), new List<Barvy>(),
                new List<Dorny>() { new Dorny() { DornID = dorn35 }, new Dorny() { DornID = dorn40 } });
            Guid zakaznikID = en.GetZakazniciList().Single(z => z.Nazev == "Zákazník " + k).ZakaznikID;
            en.AddZakazka("Z" + k, DateTime.Today, DateTime.Today, null, psID, zakaznikID, Guid.Empty);
            Guid zakazkaID;
            using (var e = new SeldaNorEntities())
                zakazkaID = e.Zakazky.Single(z => z.Oznaceni == "Z" + k).ZakazkaID;
            var pozice = new PoziceZakazkyStore() { Oznaceni = "1", HotSestava = en.GetHotovaSestava(hsID), Otvirani = new Otvirani() { OtviraniID = otvID }, Dorn = dorn35, Barva = barvaID, Mnozstvi = 3, TypSestavy = typID, Klika = klikaKlic != null };
            pozice.Kridla[0].Rozmer1 = sirka;
            // Per-wing pins as DornyKridlaWindow returns them (wings from 1).
            var dorny = new List<PoziceZakazekDorny>() { new PoziceZakazekDorny() { Dorn = dorn35, Kridlo = 1 }, new PoziceZakazekDorny() { Dorn = dorn40, Kridlo = 2 } };
            var kliky = klikaKlic == null ? new List<PoziceZakazekKliky>() : new List<PoziceZakazekKliky>() { new PoziceZakazekKliky() { Klika = klikaID, Kridlo = 0 } };
            Guid poziceID = en.AddPoziceZakazky(zakazkaID, pozice, kliky, dorny);
            return (zakazkaID, poziceID);
        }
    }
}
