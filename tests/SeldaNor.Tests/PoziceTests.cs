using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // A position as PoziceZakazkyEditWindow saves and reloads it (SelbeVanine.PodminkyAPridaniPozic.cs, .UpravaPoziceZakazky.cs, .ZmenyPoziceZakazky.cs,
    // .UpravaDiluZakazky.cs, selbeVanine_kliky.cs, SelbeVanine_PoziceZakazek.cs), and each wing's opening (SelbeVan.cs).
    [Collection("db")]
    public class PoziceTests
    {
        [Fact]
        public void A_two_wing_position_is_added_reloaded_and_changed_by_the_technician()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            var zakazka = en.GetZakazkyList(z.Zakaznik).Single().ZakazkaID;
            var pz = new PoziceZakazkyStore { Oznaceni = "1", Poznamka = "", HotSestava = en.GetHotovaSestava(z.HotovaSestava), Otvirani = en.GetOtvirani(z.Otvirani),
                Mnozstvi = 2, Dorn = z.Dorn, Barva = z.Barva, Klika = true, KlikaID = z.Klika, TypSestavy = z.TypSestavy };
            pz.Kridla[0].Rozmer1 = 800; pz.Kridla[0].Rozmer2 = 1200;
            pz.Kridla[1].Rozmer1 = 600; pz.Kridla[1].Rozmer2 = 1200;
            // Per wing, as KlikyKridlaWindow (wings from 0) and DornyKridlaWindow (wings from 1) return them.
            var kliky = new List<PoziceZakazekKliky> { new PoziceZakazekKliky { Klika = z.Klika, Kridlo = 0 }, new PoziceZakazekKliky { Klika = z.Klika, Kridlo = 1 } };
            var dorny = new List<PoziceZakazekDorny> { new PoziceZakazekDorny { Dorn = z.Dorn, Kridlo = 1 }, new PoziceZakazekDorny { Dorn = z.Dorn, Kridlo = 2 } };
            var id = en.AddPoziceZakazky(zakazka, pz, kliky, dorny);

            // Reloaded as the window reloads it for editing.
            var ulozena = en.GetPoziceZakazkyStore(id, zakazka);
            Assert.Equal((id, z.HotovaSestava, z.Otvirani, 2m), (ulozena.PoziceID, ulozena.HotSestava.HSestavaID, ulozena.Otvirani.OtviraniID, ulozena.Mnozstvi));
            Assert.Equal((800.0, 600.0), (ulozena.Kridla[0].Rozmer1, ulozena.Kridla[1].Rozmer1));
            Assert.Equal(new[] { 600.0, 1200, 0, 0, 0, 0, 0, 0 }, en.RozmeryPoziceZakazekToList(en.GetRozmeryPoziceZakazek(id)[1]));
            Assert.Equal(new[] { 0L, 1L }, en.GetPoziceZakazekKlikyList(id).Select(k => k.Kridlo));
            Assert.Equal(new[] { 1L, 2L }, en.GetPoziceZakazekDornyList(id).Select(d => (long)d.Kridlo));

            // The technician's edit is logged against the stored position, which keeps its values;
            // the calculation then reads the technician's dimension.
            var tech = en.GetPoziceZakazkyStore(id, zakazka);
            tech.Mnozstvi = 5;
            tech.Kridla[1].Rozmer1 = 650;
            en.EditPoziceZakazkyTech(tech, ulozena, kliky, dorny);
            Assert.Equal(5, (int)en.GetPoziceZakazkyTech(id)[2005]);
            Assert.Equal(650.0, en.GetPoziceZakazkyRozmeryTech(id)[20201]);
            Assert.Equal(600m, en.GetRozmeryPoziceZakazek(id)[1].Rozmer1);
            Assert.Equal(650.0, en.GetPoziceZakazkyStore(id, zakazka).Kridla[1].Rozmer1);

            // A later edit replaces the log: it holds only what differs from the stored position now.
            tech.Mnozstvi = 2;
            en.EditPoziceZakazkyTech(tech, ulozena, kliky, dorny);
            Assert.False(en.GetPoziceZakazkyTech(id).ContainsKey(2005));
            Assert.Equal(new[] { 20201 }, en.GetPoziceZakazkyRozmeryTech(id).Keys);

            // Without per-wing handles the position's handle goes to the first wing, Kridlo 0, the
            // number Vypocet reads for it (PoradiKridla 1 - 1).
            en.EditPoziceZakazky(tech, new List<PoziceZakazekKliky>(), dorny);
            Assert.Equal(new[] { (0L, z.Klika) }, en.GetPoziceZakazekKlikyList(id).Select(k => (k.Kridlo, k.Klika)));
        }

        // PoziceZakazkyEditWindow offers a customer with allowed assemblies (as the customer window
        // saves them) those that have the job's material ticked in Materiály hotových sestav.
        [Fact]
        public void The_editor_offers_the_allowed_assemblies_with_the_jobs_material()
        {
            var z = new Zaklad();
            var z2 = new Zaklad();
            var en = new SelbeVanine();
            en.AddZakaznik(new Zakaznik { Nazev = "Okna " + z.S, CisloOdberatele = 7 }, new List<ProfiloveSystemy> { new ProfiloveSystemy { ProfilovySystemID = z.ProfilovySystem } },
                new List<HotovaSestava> { new HotovaSestava { HSestavaID = z.HotovaSestava }, new HotovaSestava { HSestavaID = z2.HotovaSestava } }, new List<Barvy>(), new List<Dorny>());
            var zakaznik = en.GetZakazniciList().Single(c => c.Nazev == "Okna " + z.S).ZakaznikID;
            var vm = new SeldaNor.ViewModels.HotoveSestavyMaterialyViewModel();
            vm.LoadData();
            vm.GetDataAsTable().Rows.Cast<System.Data.DataRow>().Single(r => (Guid)r["HSID"] == z.HotovaSestava)["Hliník " + z.S] = true;
            vm.SaveData();
            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, zakaznik, Zaklad.Admin);

            Assert.True(en.ExistPovoleneHotoveSestavy(zakaznik));
            Assert.Equal(new[] { z.HotovaSestava }, en.GetPovoleneHotoveSestavyList(zakaznik, en.GetZakazkyList(zakaznik).Single().ZakazkaID).Select(h => h.HSestavaID));
        }

        // A user (not a technician) edits a position without a handle: it keeps no handle row.
        [Fact]
        public void A_position_without_a_handle_is_edited()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddZakazka("Z-" + z.S, DateTime.Today, DateTime.Now, "", z.ProfilovySystem, z.Zakaznik, Zaklad.Admin);
            var zakazka = en.GetZakazkyList(z.Zakaznik).Single().ZakazkaID;
            var pz = new PoziceZakazkyStore { Oznaceni = "1", HotSestava = en.GetHotovaSestava(z.HotovaSestava), Otvirani = en.GetOtvirani(z.Otvirani),
                Mnozstvi = 1, Dorn = z.Dorn, Barva = z.Barva, TypSestavy = z.TypSestavy };
            var id = en.AddPoziceZakazky(zakazka, pz, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());

            var upr = en.GetPoziceZakazkyStore(id, zakazka);
            upr.Mnozstvi = 4;
            en.EditPoziceZakazky(upr, new List<PoziceZakazekKliky>(), new List<PoziceZakazekDorny>());
            Assert.Equal(4, en.GetVwPoziceZakazky(id).Mnozstvi);
            Assert.Empty(en.GetPoziceZakazekKlikyList(id));
        }

        // A wing's opening follows from the position's opening and the assembly's Zalamovani.
        [Fact]
        public void Each_wing_opens_by_the_assemblys_alternation()
        {
            var l = new Otvirani { Hodnota = "L" };
            var p = new Otvirani { Hodnota = "P" };
            string Kridla(Otvirani o, string zalamovani) => string.Concat(Enumerable.Range(1, 4).Select(i => SelbeVanine.GetOtvirani(o, zalamovani, (short)i)));
            Assert.Equal("LPPP", Kridla(l, "Protilehlé"));
            Assert.Equal("PLLL", Kridla(p, "protilehlé"));
            Assert.Equal("LPLP", Kridla(l, "Střídavé"));
            Assert.Equal("PLPL", Kridla(p, "střídavé"));
            Assert.Equal("LLLL", Kridla(l, "Bez zalamování"));
            Assert.Throws<ArgumentOutOfRangeException>(() => SelbeVanine.GetOtvirani(l, "Střídavé", 0));
        }
    }
}
