/*
 * Walks lookup entries through their life cycle, using colours and profile systems: adding, the
 * duplicate checks on name and code, editing, the in-use checks once a job or position refers to
 * an entry, and deleting an unused one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // A lookup list (colours, SelbeVanine.Barvy.cs): all lookup lists share its Add/Exists/IsUsed/Delete pattern.
    [Collection("db")]
    public class CiselnikyTests
    {
        [Fact]
        public void Colours_are_added_renamed_checked_for_use_and_deleted()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddBarva("Zelená " + z.S);
            en.AddBarva("Žlutá " + z.S);
            Assert.True(SelbeVanine.ExistsBarvaNazev("ZELENÁ " + z.S));   // the name is taken, in any case
            var zelena = en.GetBarvyList().Single(b => b.Nazev == "Zelená " + z.S).BarvaID;
            var zluta = en.GetBarvyList().Single(b => b.Nazev == "Žlutá " + z.S).BarvaID;
            en.EditBarva(zluta, "Okrová " + z.S);
            Assert.Equal("Okrová " + z.S, en.GetBarvaName(zluta));

            // A job with one position in green makes green used, while yellow, renamed ochre, is
            // referred to by nothing.
            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            en.AddPoziceZakazky(en.GetZakazkyList(z.Zakaznik).Single().ZakazkaID, new PoziceZakazkyStore { Oznaceni = "P1", HotSestava = new HotovaSestava { HSestavaID = z.HotovaSestava },
                Otvirani = new Otvirani { OtviraniID = z.Otvirani }, Mnozstvi = 1, Dorn = z.Dorn, Barva = zelena, TypSestavy = z.TypSestavy }, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            Assert.True(en.IsBarvaUsed(zelena));
            Assert.False(en.IsBarvaUsed(zluta));
            en.DeleteBarva(zluta);
            // Apart from Zaklad's own colour, only green is left among this test's colours, so
            // DeleteBarva removed ochre.
            Assert.Equal(new[] { zelena }, en.GetBarvyList().Where(b => b.Nazev.EndsWith(z.S) && b.BarvaID != z.Barva).Select(b => b.BarvaID));
        }

        // ProfiloveSystemyWindow with ProfilovySystemEditWindow
        [Fact]
        public void Profile_systems_take_the_lookup_values_and_stay_while_a_job_uses_them()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            var vzor = en.getProfiloveSystemyList().Single(p => p.ProfilovySystemID == z.ProfilovySystem);
            int oznaceni = Convert.ToInt32(z.S.Substring(0, 6), 16) + 2;   // Zaklad's systems all have 1
            // The new system takes material, Vule, Osa, Nalehavka and Polodrazka from Zaklad's
            // system.
            en.AddProfilovySystem("Systém B " + z.S, oznaceni, vzor.Material, vzor.Vule, vzor.Osa, vzor.Nalehavka, vzor.Polodrazka);
            var ps = en.getProfiloveSystemyList().Single(p => p.Nazev == "Systém B " + z.S).ProfilovySystemID;
            // The name check ignores case and with Guid.Empty looks at every system. Passing a
            // system's own ID leaves that system out, so an edit may keep its name.
            Assert.True(SelbeVanine.ExistsProfilovySystemNazev("systém b " + z.S, Guid.Empty));
            Assert.False(SelbeVanine.ExistsProfilovySystemNazev("Systém B " + z.S, ps));   // its own name when edited
            // Code 1 is taken by Zaklad's systems, while the new code is used by no system other
            // than ps itself.
            Assert.True(SelbeVanine.ExistsProfilovySystemOznaceni(1, ps));
            Assert.False(SelbeVanine.ExistsProfilovySystemOznaceni(oznaceni, ps));
            en.EditProfilovySystem(ps, "Systém C " + z.S, oznaceni, vzor.Material, vzor.Vule, vzor.Osa, vzor.Nalehavka, vzor.Polodrazka);
            Assert.Equal("Systém C " + z.S, en.getProfiloveSystemyList().Single(p => p.ProfilovySystemID == ps).Nazev);
            // The Nalehavka and Polodrazka values that both systems share count as used.
            Assert.True(en.IsNalehavkyUsed(vzor.Nalehavka));
            Assert.True(en.IsPolodrazkaUsed(vzor.Polodrazka));

            // A job on Zaklad's system makes that system used; ps has no job, so it can be
            // deleted.
            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            Assert.True(en.IsProfilovySystemUsed(z.ProfilovySystem));
            Assert.False(en.IsProfilovySystemUsed(ps));
            en.DeleteProfilovySystem(ps);
            Assert.DoesNotContain(en.getProfiloveSystemyList(), p => p.ProfilovySystemID == ps);
        }
    }
}
