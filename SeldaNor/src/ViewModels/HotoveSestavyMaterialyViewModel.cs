using SeldaNor.ViewModels.Base;
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SeldaNor.ViewModels
{
    /// <summary>
    /// Materiály hotových sestav: one row per finished assembly, one bool column per material.
    /// </summary>
    public class HotoveSestavyMaterialyViewModel : BasicViewModel
    {
        private List<HotovaSestava> hotoveSestavy;
        private List<Materialy> materialy;
        private List<HotoveSestavy2Materialy> prirazeni;
        private DataTable table;

        public void LoadData()
        {
            SelbeVanine ke = new SelbeVanine();
            hotoveSestavy = ke.GetHotoveSestavyList();
            materialy = ke.getMaterialyList();
            prirazeni = ke.GetHotoveSestavyMaterialyList();
        }

        /// <summary>
        /// Column 0 the key, 1 the name, 2 the assembly id "HSID" (hidden in the window), then one
        /// column per material named by Materialy.Material, as SaveHotoveSestavy2Materialy reads
        /// them. The window edits this same table, and SaveData saves it.
        /// </summary>
        public DataTable GetDataAsTable()
        {
            table = new DataTable();
            table.Columns.Add("Klic", typeof(string));
            table.Columns.Add("Nazev", typeof(string));
            table.Columns.Add("HSID", typeof(Guid));
            materialy.ForEach(m => table.Columns.Add(m.Material, typeof(bool)));

            foreach (HotovaSestava hs in hotoveSestavy)
            {
                DataRow row = table.NewRow();
                row["Klic"] = hs.HOznaceni;
                row["Nazev"] = hs.HNazev;
                row["HSID"] = hs.HSestavaID;
                materialy.ForEach(m => row[m.Material] = prirazeni.Any(p => p.HotovaSestava == hs.HSestavaID && p.Material == m.MaterialID && p.AssignValue));
                table.Rows.Add(row);
            }
            return table;
        }

        public void SaveData()
        {
            new SelbeVanine().SaveHotoveSestavy2Materialy(table, materialy);
        }
    }
}
