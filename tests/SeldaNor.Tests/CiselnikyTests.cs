using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // A lookup list (colours, SelbeVanine.6.cs): all lookup lists share its Add/Exists/IsUsed/Delete pattern.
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

            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            en.AddPoziceZakazky(en.GetZakazkyList(z.Zakaznik).Single().ZakazkaID, new PoziceZakazkyStore { Oznaceni = "P1", HotSestava = new HotovaSestava { HSestavaID = z.HotovaSestava },
                Otvirani = new Otvirani { OtviraniID = z.Otvirani }, Mnozstvi = 1, Dorn = z.Dorn, Barva = zelena, TypSestavy = z.TypSestavy }, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            Assert.True(en.IsBarvaUsed(zelena));
            Assert.False(en.IsBarvaUsed(zluta));
            en.DeleteBarva(zluta);
            Assert.Equal(new[] { zelena }, en.GetBarvyList().Where(b => b.Nazev.EndsWith(z.S) && b.BarvaID != z.Barva).Select(b => b.BarvaID));
        }
    }
}
