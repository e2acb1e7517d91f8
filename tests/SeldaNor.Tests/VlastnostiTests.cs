/*
 * Exercises properties end to end: creating and renaming one, its list of allowed values,
 * assigning it to a variant, and choosing a value. It also checks that an entry is reported as in
 * use before an entry is deleted. A second test fills the three native lists Zaklad leaves empty.
 * It then checks that native types 1001 to 1015 each return values from GetNativVlastnost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelbeVan;
using Xunit;

namespace SeldaNor.Tests
{
    // Properties, their list values and the values chosen for a variant (SelbeVanine.cs, .KopirovaniSkupiny.cs,
    // .SestavyATypySestav.cs, .NettoCenyAVazby.cs, .VlastnostiACiselniky.cs, .HotoveSestavy.cs).
    [Collection("db")]
    public class VlastnostiTests
    {
        [Fact]
        public void Properties_with_list_values_are_kept_chosen_and_checked_before_delete()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddVlastnost("Profil " + z.S, 3);
            en.AddVlastnost("Hloubka " + z.S, 2);
            // The name lookup ignores case, so PROFIL matches Profil.
            Assert.True(SelbeVanine.ExistsVlastnost("PROFIL " + z.S));   // the name is taken
            var profil = en.GetVlastnostiList().Single(v => v.Nazev == "Profil " + z.S).VlastnostID;
            en.EditVlastnost(profil, "Profil rámu " + z.S, 3);
            Assert.Equal(3, en.GetVlastnostTyp(profil));
            Assert.Contains(en.GetVlastnostiTypList(3), v => v.Nazev == "Profil rámu " + z.S);

            en.AddVlastnostEnum(profil, "IV 68");
            en.AddVlastnostEnum(profil, "IV 78");
            // The list-value lookup ignores case too.
            Assert.True(SelbeVanine.ExistsVlastnostEnum(profil, "iv 68"));
            var vycet = en.GetVlastnostEnumList(profil).OrderBy(v => v.Hodnota).ToList();
            Assert.Equal(new[] { "IV 68", "IV 78" }, vycet.Select(v => v.Hodnota));

            en.AddVlastnost2Varianta(profil, z.Varianta);
            Assert.DoesNotContain(en.GetVlastnostiVariantyNotAssignedList(z.Varianta), v => v.VlastnostID == profil);
            Assert.Contains(en.GetVlastnostiVariantyNotAssignedList(z.Varianta), v => v.Nazev == "Hloubka " + z.S);
            // For a list property, the chosen value is stored as the entry's id in text form, and
            // that counts as use of the entry.
            en.UpdateHodnotyPropVariant(new List<HodnotaVariant> { new HodnotaVariant(Guid.Empty, z.Varianta, Guid.Empty, profil, vycet[0].VlastnostiVycetID.ToString()) });
            Assert.True(en.IsVlastnostEnumUsed(vycet[0].VlastnostiVycetID));
            Assert.False(en.IsVlastnostEnumUsed(vycet[1].VlastnostiVycetID));
            // Only the unused entry is deleted, leaving one.
            en.DeleteVlastnostEnum(vycet[1].VlastnostiVycetID);
            Assert.Single(en.GetVlastnostEnumList(profil));

            // Type 1001 lists the colours, so the Barva row Zaklad added shows up with its name.
            Assert.Contains(en.GetNativVlastnost(1001), h => h.VlastnostID == z.Barva && h.Hodnota == "Bílá " + z.S);   // built-in: colours
        }

        [Fact]
        public void Each_shipped_native_property_lists_its_values()
        {
            var z = new Zaklad();
            var en = new SelbeVanine();
            en.AddBezpecnost("RC2 " + z.S);   // the three lists that Zaklad leaves empty
            en.AddOpracovani("Frézování " + z.S);
            en.AddPozice("Vlevo " + z.S);
            var nativni = en.GetVlastnostiList().Where(v => v.Typ > 1000).OrderBy(v => v.Typ).ToList();
            // Exactly fifteen native properties, with types 1001 through 1015 in order, are
            // expected.
            Assert.Equal(Enumerable.Range(1001, 15), nativni.Select(v => v.Typ.Value));   // each type GetNativVlastnost handles
            Assert.All(nativni, v => Assert.NotEmpty(en.GetNativVlastnost(v.Typ.Value)));
        }
    }
}
