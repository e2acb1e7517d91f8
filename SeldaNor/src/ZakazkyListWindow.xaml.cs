/*
 * Window that lists the orders of customer ZakaznikID, or all of them when ShowAll is set.
 * LoadData fetches ZakazkyEx rows from SelbeVanine, binds them as DataContext, sorts them and
 * selects the first row. OK is enabled only when there are rows. btHledat_Click runs a wrapping
 * prefix search on Oznaceni, and the check box handlers toggle ShowAll and reload. OK turns every
 * selected row into a Zakazky and closes with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WPFUtils;
using SelbeVan;
using System.Linq;
using System.ComponentModel;
using System.Media;

namespace SeldaNor
{
    public partial class ZakazkyListWindow : Window
    {
        public Guid ZakaznikID { get; set; }
        /// <summary>
        /// Last searched text. LoadData sets it to null, so the next search always rebuilds
        /// findIndex, because null never equals the box text.
        /// </summary>
        protected string find { get; set; }
        /// <summary>
        /// Positions in the grid view of rows whose Oznaceni starts with the current find text, in
        /// ascending order.
        /// </summary>
        private List<int> findIndex = new List<int>();
        public bool ShowAll { get; internal set; }

        public List<Zakazky> Zakazky { get; private set; }
        public ZakazkyListWindow()
        {
            InitializeComponent();
            find = string.Empty;
            ShowAll = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            var eng = new SelbeVanine();
            List<ZakazkyEx> data = eng.GetZakazkyList(ZakaznikID, ShowAll);
            okButton.IsEnabled = data.Count >= 1;

            dgZakazky.DataContext = data;
            find = null;
            if (data.Count > 0)
            {
                // Sorts descending by the column at index 1 before selecting index 0, so the
                // selected row is the top row after sorting.
                this.SortDataGrid(dgZakazky, 1, ListSortDirection.Descending);
                dgZakazky.SelectedIndex = 0;
                dgZakazky.Focus();
            }
            // Focus ends in the search box because this call comes after the grid's.
            tbHledat.Focus();
        }


        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns all selected rows in SelectedItems order, each converted with AsZakazky.
            this.Zakazky = dgZakazky.
                SelectedItems.
                Cast<ZakazkyEx>().
                Select(s => s.AsZakazky()).
                ToList();
            this.DialogResult = true;
            Close();
        }

        private void btHledat_Click(object sender, RoutedEventArgs e)
        {
            // my find
            if (find != tbHledat.Text)
            {
                find = tbHledat.Text;
                var vls = dgZakazky.Items.OfType<ZakazkyEx>().ToList();
                // StartsWith(string) compares case-sensitively under the current culture.
                var txt = from v in vls where v.Oznaceni.StartsWith(find) select v;
                findIndex = new List<int>();
                // The rows are enumerated in view order, so the indexes are added in ascending
                // order, which the scan below relies on.
                txt.ToList().ForEach(d => { findIndex.Add(dgZakazky.Items.IndexOf(d)); });
            }

            int sel = dgZakazky.SelectedIndex;
            int n = 0;
            bool found = false;
            // Takes the first match after the current selection. Example: with findIndex [2, 5, 9]
            // and row 5 selected, the search moves to 9.
            for (int i = 0; i < findIndex.Count; i++)
            {
                if (findIndex.ElementAt(i) > sel)
                {
                    found = true;
                    n = findIndex.ElementAt(i);
                    break;
                }
            }
            // Wraps around: with row 9 selected in the example above, no index is larger, so the
            // search goes to 2.
            if (!found && findIndex.Count > 0)
            {
                n = findIndex.ElementAt(0);
                found = true;
            }
            if (found)
            {
                dgZakazky.SelectedIndex = n;
                dgZakazky.ScrollIntoView(dgZakazky.SelectedItem);
                dgZakazky.Focus();
            }
            else
            {
                // No row starts with the search text.
                SystemSounds.Exclamation.Play();
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var hg = new HourGlass();
            hg.Show(true);
            // ShowAll is set before LoadData because LoadData passes it to the engine.
            ShowAll = true;
            LoadData();
            hg.Show(false);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            var hg = new HourGlass();
            hg.Show(true);
            ShowAll = false;
            LoadData();
            hg.Show(false);
        }
    }
}
