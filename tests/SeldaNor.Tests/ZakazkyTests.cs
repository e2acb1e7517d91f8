/*
 * Two tests drive SelbeVanine against the shared database. Each builds a fresh Zaklad for its
 * reference rows, opens a job for that customer through NovaZakazka, and adds positions built by
 * Pozice. The first test checks the position list, its handles, dimensions and mandrels. It then
 * compares an ordinary edit, which rewrites the stored position, with the technician's edit, which
 * only the list shows. The second test writes a discount group, a net price and part rows straight
 * through SeldaNorEntities, then follows the job price through ResetSumarZakazky and the summary
 * edits. The db collection runs these tests one at a time with the customer tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Jobs, their positions with the technician's change log, and the job's part totals
    // (SelbeVanine.PovoleneHotoveSestavy.cs, .PodminkyAPridaniPozic.cs, .UpravaPoziceZakazky.cs, .DilyZakazky.cs, .UpravaDiluZakazky.cs, SelbeVanineMain.cs).
    [Collection("db")]
    public class ZakazkyTests
    {
        /// <summary>
        /// Opens a job due in 30 days for the customer of z and returns its id. Single() throws
        /// unless that customer has exactly one job, so a second call with the same Zaklad fails.
        /// </summary>
        static Guid NovaZakazka(SelbeVanine en, Zaklad z)
        {
            en.AddZakazka("Z-" + z.S, DateTime.Today.AddDays(30), DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            return en.GetZakazkyList(z.Zakaznik).Single().ZakazkaID;
        }

        /// <summary>
        /// Builds a position of quantity 2 from the reference rows of z. Klika is true only for a
        /// non-empty klika, so Guid.Empty means no handle. Every wing the store already holds gets
        /// the width sirka and a height of 1200.
        /// </summary>
        static PoziceZakazkyStore Pozice(Zaklad z, string oznaceni, Guid klika, double sirka)
        {
            var p = new PoziceZakazkyStore { Oznaceni = oznaceni, Poznamka = "", HotSestava = new HotovaSestava { HSestavaID = z.HotovaSestava }, Otvirani = new Otvirani { OtviraniID = z.Otvirani },
                Mnozstvi = 2, Dorn = z.Dorn, Barva = z.Barva, Klika = klika != Guid.Empty, KlikaID = klika, TypSestavy = z.TypSestavy };
            p.Kridla.ForEach(k => { k.Rozmer1 = sirka; k.Rozmer2 = 1200; });
            return p;
        }

        [Fact]
        public void Positions_are_added_listed_edited_and_logged()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var zakazka = NovaZakazka(en, z);
            var p1 = en.AddPoziceZakazky(zakazka, Pozice(z, "P1", z.Klika, 800), new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            var p2 = en.AddPoziceZakazky(zakazka, Pozice(z, "P2", Guid.Empty, 600), new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            var bez = Pozice(z, "bez sestavy", Guid.Empty, 600);
            bez.HotSestava = null;
            // A position with no finished assembly is refused with Guid.Empty, and the list below
            // shows it was not stored.
            Assert.Equal(Guid.Empty, en.AddPoziceZakazky(zakazka, bez, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>()));

            var list = en.GetPoziceZakazkyList(zakazka);
            Assert.Equal(new[] { "P2", "P1" }, list.Select(p => p.Oznaceni));   // newest first
            // Each listed row carries the assembly key and the colour name taken from the
            // reference rows, not only their ids.
            Assert.All(list, p => Assert.Equal("H" + z.S, p.KlicHotoveSestavy));
            Assert.All(list, p => Assert.Equal("Bílá " + z.S, p.NazevBarvy));
            Assert.Equal(z.Klika, en.GetPoziceZakazekKliky(p1));
            // P2 was added with Guid.Empty as its handle, so it has no handle rows.
            Assert.Empty(en.GetPoziceZakazekKlikyList(p2));
            Assert.Equal(8, en.GetRozmeryPoziceZakazek(p1).Count);

            var upr = Pozice(z, "P1a", z.Klika, 900);
            upr.PoziceID = p1;
            // The ordinary edit rewrites the stored rows. Every dimension of P1 becomes 900, and
            // one mandrel row remains even though empty handle and mandrel lists were passed.
            en.EditPoziceZakazky(upr, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            Assert.All(en.GetRozmeryPoziceZakazek(p1), r => Assert.Equal(900m, r.Rozmer1));
            Assert.Single(en.GetPoziceZakazekDornyList(p1));

            // The technician's edit leaves the position and logs the changes, which the list applies.
            en.AddBarva("Modrá " + z.S);
            var modra = en.GetBarvyList().Single(b => b.Nazev == "Modrá " + z.S).BarvaID;
            var tech = Pozice(z, "P2t", Guid.Empty, 650);
            tech.PoziceID = p2; tech.Barva = modra; tech.Mnozstvi = 5;
            var puvodni = Pozice(z, "P2", Guid.Empty, 600);
            puvodni.PoziceID = p2;
            // The technician's edit gets the new values and puvodni, which holds the values P2 was
            // added with. The list then shows the new name, colour and quantity.
            en.EditPoziceZakazkyTech(tech, puvodni, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            var p2v = en.GetPoziceZakazkyList(zakazka).Single(p => p.PoziceZakazkyID == p2);
            Assert.Equal(("P2t", "Modrá " + z.S, 5), (p2v.Oznaceni, p2v.NazevBarvy, p2v.Mnozstvi));
            Assert.Equal(2, en.GetVwPoziceZakazky(p2).Mnozstvi);   // the stored position keeps its values
            Assert.Equal(600m, en.GetRozmeryPoziceZakazek(p2)[0].Rozmer1);
        }

        [Fact]
        public void The_jobs_part_totals_follow_positions_prices_and_edits()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            // The discount group carries 10 % and the customer's own discount on it is 20 %. Part
            // Dil is put in that group, and part D2 gets a net price of 33 for this customer.
            en.AddRabatovaSkupina("R" + z.S, 10m);
            var rabat = en.GetRabatoveSkupinyList().Single(r => r.Oznaceni == "R" + z.S).RabatovaSkupinaID;
            en.AddRabatovaSkupinaZakaznik(z.Zakaznik, rabat, 20m);
            using (var e = new SeldaNorEntities())
            {
                e.Dily.Find(z.Dil).RabatovaSkupina = rabat;
                e.NettoCeny.Add(new NettoCeny { NettoCenyID = Guid.NewGuid(), Zakaznik = z.Zakaznik, OznaceniDilu = "D2-" + z.S, Cena = 33m });
                e.SaveChanges();
            }
            var zakazka = NovaZakazka(en, z);
            var p1 = en.AddPoziceZakazky(zakazka, Pozice(z, "P1", Guid.Empty, 800), new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            var p2 = en.AddPoziceZakazky(zakazka, Pozice(z, "P2", Guid.Empty, 800), new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            using (var e = new SeldaNorEntities())   // the parts the calculation left on the positions
            {
                // P1 takes 2 of D1, while P2 takes 3 of D1 and 1 of D2. So D1 sums to 5 × 10 = 50
                // and D2 to 1 × 4 = 4, as the next assertion expects.
                e.DilyPozice.Add(new DilyPozice { DilPoziceID = Guid.NewGuid(), PoziceZakazky = p1, Dil = z.Dil, Oznaceni = "D1-" + z.S, Nazev = "Díl 1", Mnozstvi = 2, Cena = 10m });
                e.DilyPozice.Add(new DilyPozice { DilPoziceID = Guid.NewGuid(), PoziceZakazky = p2, Dil = z.Dil, Oznaceni = "D1-" + z.S, Nazev = "Díl 1", Mnozstvi = 3, Cena = 10m });
                e.DilyPozice.Add(new DilyPozice { DilPoziceID = Guid.NewGuid(), PoziceZakazky = p2, Dil = z.Dil2, Oznaceni = "D2-" + z.S, Nazev = "Díl 2", Mnozstvi = 1, Cena = 4m, CisloSkupiny = "S1", CisloPodskupiny = "P1" });
                e.SaveChanges();
            }
            Assert.Equal(new[] { 50m, 4m }, en.GetDilyZakazkyList(zakazka).Select(d => d.Cena));

            // After the reset the job price equals the summary total, and the summary holds one
            // row per part, with quantities 5 and 1.
            en.ResetSumarZakazky(zakazka);
            Assert.Equal(54m, en.GetZakazka(zakazka).Cena);   // 5 × 10 + 1 × 4
            Assert.Equal(new[] { 5m, 1m }, en.GetSumarZakazkyJednotky(zakazka).Select(s => s.Mnozstvi));
            var d2 = en.GetSumarZakazky(zakazka).Single(s => s.Dil == z.Dil2);
            Assert.Equal(("S1", "P1"), (d2.CisloSkupiny, d2.CisloPodskupiny));   // the summary keeps the part's group numbers
            // Raising D2 to 2 recomputes the job price: 5 × 10 + 2 × 4 = 58.
            en.EditDilSumareZakazky(d2.DilZakazkyID, 2);
            Assert.Equal(58m, en.GetZakazka(zakazka).Cena);

            // A second reset drops that edit. Adding 3 of D2 and 1 of Dil then gives quantities 4
            // and 6.
            en.ResetSumarZakazky(zakazka);
            en.AddDilSumareZakazky(zakazka, z.Dil2, 3);   // net price 33 replaces the stored 4
            en.AddDilSumareZakazky(zakazka, z.Dil, 1);    // 150 with the customer's 20 % on its group
            var sumar = en.GetSumarZakazky(zakazka);
            Assert.Equal((6m, 180m), (sumar.Single(s => s.Dil == z.Dil).Mnozstvi, sumar.Single(s => s.Dil == z.Dil).Cena));
            // The job price is quantity times row price, summed: 6 × 180 + 4 × 33 = 1080 + 132 =
            // 1212. Deleting the Dil row leaves 4 × 33 = 132.
            Assert.Equal(6 * 180m + 4 * 33m, en.GetZakazka(zakazka).Cena);
            en.DeleteDilSumareZakazky(sumar.Single(s => s.Dil == z.Dil).DilZakazkyID);
            Assert.Equal(132m, en.GetZakazka(zakazka).Cena);
        }
    }
}
