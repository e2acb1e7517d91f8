/*
 * Creates a set of linked master rows in its constructor. These are a customer with an address,
 * several option values, a profile system, an assembly type with an assembly and a finished
 * assembly, a variant with a handle row, transport, an order place, a text and two parts. Tests
 * reach these rows through the public Guid fields.
 */
using System;
using SelbeVan;

namespace SeldaNor.Tests
{
    /// <summary>
    /// Master data for one data test, written straight through SeldaNorEntities: each instance
    /// makes its own rows (names end in S), so tests on the shared database do not meet. Countries,
    /// units and address types are the ones the schema ships.
    /// </summary>
    public class Zaklad
    {
        /// <summary>
        /// Fixed ids for which the constructor adds no rows; the ones used below must already exist
        /// in the database.
        /// </summary>
        public static readonly Guid Admin = new Guid("a0000000-0000-0000-0000-000000000001");
        public static readonly Guid Cesko = new Guid("b0000000-0000-0000-0000-000000000001");
        public static readonly Guid Kusy = new Guid("c0000000-0000-0000-0000-000000000001");
        /// <summary>
        /// Eight hex characters cut from a new Guid. Besides names, S also ends keys such as V+S
        /// and H+S, which VariantyTests then finds taken.
        /// </summary>
        public readonly string S = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Ids are set here rather than by the database, so each field names its row before
        /// SaveChanges runs.
        /// </summary>
        public readonly Guid Zakaznik = Guid.NewGuid(), Adresa = Guid.NewGuid(), Barva = Guid.NewGuid(), Dorn = Guid.NewGuid(),
            Otvirani = Guid.NewGuid(), ProfilovySystem = Guid.NewGuid(), TypSestavy = Guid.NewGuid(), Sestava = Guid.NewGuid(),
            HotovaSestava = Guid.NewGuid(), Varianta = Guid.NewGuid(), Klika = Guid.NewGuid(), Doprava = Guid.NewGuid(),
            ObjednaciMisto = Guid.NewGuid(), Text = Guid.NewGuid(), Dil = Guid.NewGuid(), Dil2 = Guid.NewGuid();

        public Zaklad()
        {
            using (var e = new SeldaNorEntities())
            {
                e.Zakaznici.Add(new Zakaznici { ZakaznikID = Zakaznik, Nazev = "Zákazník " + S, CisloOdberatele = 1 });
                e.Adresy.Add(new Adresy { AdresaID = Adresa, Zakaznik = Zakaznik, TypAdresy = 0, Ulice = "Hlavní 1", Mesto = "Brno", PSC = "60200", Zeme = Cesko, Platne = true });
                e.Barvy.Add(new Barvy { BarvaID = Barva, Nazev = "Bílá " + S });
                e.Dorny.Add(new Dorny { DornID = Dorn, Hodnota = 35 });
                e.Otvirani.Add(new Otvirani { OtviraniID = Otvirani, Hodnota = "OS " + S });
                // The m, v, o, n and p rows get ids that are not kept in fields. They reach the
                // database only through the profile system's navigation properties.
                var m = new Materialy { MaterialID = Guid.NewGuid(), Material = "Hliník " + S };
                var v = new Vule { VuleID = Guid.NewGuid(), Hodnota = 12 };
                var o = new Osy { OsaID = Guid.NewGuid(), Hodnota = 9 };
                var n = new Nalehavky { NalehavkaID = Guid.NewGuid(), Hodnota = 4 };
                var p = new Polodrazky { PolodrazkaID = Guid.NewGuid(), Hodnota = "P " + S };
                e.ProfiloveSystemy.Add(new ProfiloveSystemy { ProfilovySystemID = ProfilovySystem, Nazev = "Systém " + S, Oznaceni = 1, Materialy = m, Vule1 = v, Osy = o, Nalehavky = n, Polodrazky = p });
                e.TypySestav.Add(new TypySestav { TypSestavyID = TypSestavy, Nazev = "Okno " + S });
                // Model and Zalamovani rows are likewise created inline, while the assembly type
                // is linked by its id.
                e.Sestavy.Add(new Sestavy { SestavaID = Sestava, Klic = "S" + S, Nazev = "Sestava " + S, PocetKridel = 1, TypSestavy = TypSestavy,
                    Modely = new Modely { ModelID = Guid.NewGuid(), Nazev = "Model " + S }, Zalamovani1 = new Zalamovani { ZalamovaniID = Guid.NewGuid(), Nazev = "Z " + S } });
                e.HotoveSestavy.Add(new HotoveSestavy { HotovaSestavaID = HotovaSestava, Klic = "H" + S, Nazev = "Hotová " + S, Sestava = Sestava });
                e.Varianty.Add(new Varianty { VariantaID = Varianta, Klic = "V" + S, Nazev = "Varianta " + S });
                e.Varianty2Kliky.Add(new Varianty2Kliky { Varianty2KlikyID = Klika, Varianta = Varianta });
                e.Doprava.Add(new Doprava { DopravaID = Doprava, Nazev = "Doprava " + S });
                e.ObjednaciMista.Add(new ObjednaciMista { ObjednaciMistoID = ObjednaciMisto, Nazev = "Místo " + S });
                e.Texty.Add(new Texty { TextyID = Text, Zkratka = "T" + S, Text = "Text " + S, Zakaznik = Zakaznik });
                // Two parts priced 150 and 40, both in Kusy; VariantyTests assigns both to the
                // variant.
                e.Dily.Add(new Dily { DilID = Dil, Oznaceni = "D1-" + S, Nazev = "Díl 1", Cena = 150m, Hmotnost = 1m, Jednotka = Kusy });
                e.Dily.Add(new Dily { DilID = Dil2, Oznaceni = "D2-" + S, Nazev = "Díl 2", Cena = 40m, Hmotnost = 2m, Jednotka = Kusy });
                // One SaveChanges writes every row added above.
                e.SaveChanges();
            }
        }
    }
}
