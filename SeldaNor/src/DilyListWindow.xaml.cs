/*
 * Lets the user pick a part that is not yet assigned and attach it to the variant given by
 * VariantaID. The parts load off the UI thread and are shown in a grid sorted as last saved in
 * MainWindow.tempConfig.Dily. OK saves the current sort back there. Search steps through rows
 * whose marking starts with the typed text.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DilyListWindow.xaml
    /// </summary>
    public partial class DilyListWindow : Window
    {
        public Guid VariantaID { get; set; }

        protected string find { get; set; }
        /// <summary>
        /// Grid row positions of the current search's matches, rebuilt only when the search text
        /// changes.
        /// </summary>
        private List<int> findIndex = new List<int>();
        public DilyListWindow()
        {
            InitializeComponent();
            find = string.Empty;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await LoadData();
        }

        private async Task LoadData()
        {
            SelbeVanine ke = new SelbeVanine();
            // The query runs on a worker thread and is turned into a list there, so the UI stays
            // responsive.
            List<DilySimple> dily = await Task.Run(() => ke.GetDilyNotAssignedList().ToList());
            // OK is enabled only when at least one part can be picked.
            okButton.IsEnabled = dily.Count >= 1;
            dgDily.DataContext = dily;

            Extensions.SortDataGrid(this, dgDily, MainWindow.tempConfig.Dily.ColumnIndex, MainWindow.tempConfig.Dily.Direction);
            dgDily.SelectedIndex = 0;
            tbHledat.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            var dil = (DilySimple)dgDily.SelectedItem;
                new SelbeVanine().AddDil2Varianta(dil.DilID, VariantaID);

            // The sorted column and its direction are stored so the next opening restores the same
            // order.
            var col = dgDily.Columns.IndexOf(dgDily.Columns.Where(c => c.SortDirection.HasValue).FirstOrDefault());
            MainWindow.tempConfig.Dily.ColumnIndex = col;
            MainWindow.tempConfig.Dily.Direction = dgDily.Columns[col].SortDirection.Value;

            Close();
        }

        private void btHledat_Click(object sender, RoutedEventArgs e)
        {
            if (find != tbHledat.Text)
            {
                find = tbHledat.Text;
                var lst = dgDily.Items.OfType<DilySimple>().ToList();
                // The match is a case-sensitive prefix match on the marking.
                var items = lst.Where(v => v.Oznaceni.StartsWith(find)).ToList();
                findIndex = new List<int>();
                // Positions refer to the grid's sorted view, so they follow row order.
                items.ForEach(d => findIndex.Add(lst.IndexOf(d)));
            }
            var current = dgDily.SelectedIndex;
            int index = 0;
            bool found = false;
            // Takes the first match after the selected row. For example, with matches [2, 5, 9]
            // and row 5 selected, row 9 is chosen.
            for (int i = 0; i < findIndex.Count; i++)
            {
                if (findIndex.ElementAt(i) > current)
                {
                    found = true;
                    index = findIndex.ElementAt(i);
                    break;
                }
            }
            // Wraps around, so from row 9 in that example the search goes back to row 2.
            if (!found && findIndex.Count > 0)
            {
                index = findIndex.ElementAt(0);
                found = true;
            }
            if (found)
            {
                dgDily.SelectedIndex = index;
                dgDily.ScrollIntoView(dgDily.SelectedItem);
                dgDily.Focus();
            }
            else
            {
                // No match at all only plays a sound, and the selection stays as it was.
                SystemSounds.Exclamation.Play();
                return;
            }
        }
    }
}
