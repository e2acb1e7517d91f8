using System;
using System.Data;
using System.Linq;
using SeldaNor.ViewModels;
using Xunit;

namespace SeldaNor.Tests
{
    // Materiály hotových sestav (HotoveSestavyMaterialyWindow): the window edits the view model's
    // table, one row per finished assembly and one check column per material, and saves it.
    [Collection("db")]
    public class HotoveSestavyMaterialyTests
    {
        [Fact]
        public void Ticked_material_is_saved_and_read_back()
        {
            var z = new Zaklad();
            var vm = new HotoveSestavyMaterialyViewModel();
            vm.LoadData();
            DataRow Radek(DataTable t) => t.Rows.Cast<DataRow>().Single(r => (Guid)r["HSID"] == z.HotovaSestava);
            DataRow row = Radek(vm.GetDataAsTable());
            Assert.Equal(new object[] { "H" + z.S, "Hotová " + z.S }, new[] { row[0], row[1] });
            Assert.False((bool)row["Hliník " + z.S]);

            row["Hliník " + z.S] = true;
            vm.SaveData();

            vm.LoadData();
            Assert.True((bool)Radek(vm.GetDataAsTable())["Hliník " + z.S]);
        }
    }
}
