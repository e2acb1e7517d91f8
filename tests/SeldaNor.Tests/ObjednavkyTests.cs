/*
 * Drives SelbeVanine's order methods against the test database. Two orders are added for one
 * customer, and the first is saved twice with part lines, a job and a part set. Its stored price,
 * lines and job link are then read back. Deleting it leaves the second order and clears the job's
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Orders (SelbeVan.cs, SelbeVanine.Objednavky.cs), as the order window adds, saves and deletes them.
    [Collection("db")]
    public class ObjednavkyTests
    {
        [Fact]
        public void Orders_are_added_priced_linked_to_jobs_and_deleted()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var dnes = DateTime.Now;
            // Each call reads the customer's next sequence number first, so the second order gets
            // 2.
            Guid Pridej(string oznaceni) => en.AddObjednavka(z.Zakaznik, oznaceni, en.GetObjednavkaPoradoveCislo(z.Zakaznik), dnes, dnes.AddDays(14),
                z.ObjednaciMisto, z.Adresa, z.Doprava, Zaklad.Admin, z.Text, "poznámka");
            var o1 = Pridej("OBJ-1");
            var o2 = Pridej("OBJ-2");
            Assert.Equal(2, en.GetObjednavka(o2).PoradoveCisloZakaznika);
            Assert.True(SelbeVanine.ExistsObjednavkaOznaceni(z.Zakaznik, "obj-1"));   // the label is taken
            // Passing o1 excludes that order, so its own label is not reported as taken.
            Assert.False(SelbeVanine.ExistsObjednavkaOznaceni(z.Zakaznik, "obj-1", o1));

            en.AddZakazka("Z-" + z.S, dnes.AddDays(30), dnes, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            var zakazka = en.GetZakazkyList(z.Zakaznik).Single().AsZakazky();
            // the second line as the window makes it from a job's part, 1.5 m of it
            var dily = new List<DilyCeny> { new DilyCeny { DilID = z.Dil, Cena = 150m, Mnozstvi = 2 }, new DilyCeny(new DilyPoziceEx { Dil = z.Dil2, Cena = 40m, Mnozstvi = 1.5m }) };
            // the window passes its same sdolist to every save (add of a set, then OK)
            var sady = new List<SadyDilu2Objednavky> { new SadyDilu2Objednavky { SadyDilu2ObjednavkyID = Guid.NewGuid(), Objednavka = o1, SadaDilu = en.AddSadyDilu("Sada " + z.S, z.Zakaznik), Pocet = 3 } };
            // Saving twice with the same set list must not duplicate the set row: one row with
            // count 3 is read back.
            for (int i = 0; i < 2; i++)
                en.EditObjednavka(o1, z.Zakaznik, "OBJ-1", dnes.AddDays(21), z.ObjednaciMisto, z.Adresa, z.Doprava, Zaklad.Admin, z.Text, "", dily,
                    new List<Zakazky> { zakazka }, sady);
            Assert.Equal(3, en.GetSadyDiluObjednavkyList(o1).Single().Pocet);
            Assert.Equal(360m, en.GetObjednavka(o1).Cena);   // 2 × 150 + 1.5 × 40
            // Sorted by price descending, 150 then 40, the quantities come out as 2 and 1.5, with
            // the fraction kept.
            Assert.Equal(new[] { 2m, 1.5m }, en.GetDilyCenyObjednavkyList(o1).OrderByDescending(d => d.Cena).Select(d => d.Mnozstvi.Value));
            Assert.Equal(o1, en.GetObjednavkyZakazkyList(zakazka.ZakazkaID).Single().ObjednavkaID);
            Assert.True(en.GetZakazkyList(z.Zakaznik).Single().IsInObjednavky);
            // Both orders fall in the day range from today to today.
            Assert.Equal(2, en.GetObjednavkyList(new[] { z.Zakaznik }, dnes, dnes).Count);

            en.DeleteObjednavka(o1);
            Assert.Equal(o2, en.GetObjednavkyList(new[] { z.Zakaznik }, dnes, dnes).Single().ObjednavkaID);
            // Deleting the order also drops the job link, so the flag goes back to false.
            Assert.False(en.GetZakazkyList(z.Zakaznik).Single().IsInObjednavky);
        }
    }
}
