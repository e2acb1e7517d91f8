using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DilyListAllWindow.xaml
    /// </summary>
    public partial class DilyListAllWindow : Window
    {
        /// <summary>
        /// Last search text; a repeated click with unchanged text reuses findIndex and only moves
        /// to the next match.
        /// </summary>
        protected string find { get; set; }

        /// <summary>
        /// vybraný Dil
        /// </summary>
        public Dily Dil { get; set; }

        /// <summary>
        /// List pro nalezené indexy prohledávaných dílů
        /// </summary>
        List<int> findIndex = new List<int>();
        
        /// <summary>
        /// konstruktor okna
        /// </summary>
        public DilyListAllWindow()
        {
            InitializeComponent();
            find = string.Empty;
        }

        /// <summary>
        /// nacteni dat do okna po nacteni okna
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// nacteni dat
        /// </summary>
        private void LoadData()
        {
            List<Dily> diList = (new SelbeVanine()).GetDilyList();
            // OK is enabled only when there is at least one part to return.
            okButton.IsEnabled = diList.Count >= 1;

            dgDily.DataContext = diList;

            // Sort happens before selecting index 0, so the first row of the sorted view is
            // selected.
            this.SortDataGrid(dgDily, MainWindow.tempConfig.Dily.ColumnIndex, MainWindow.tempConfig.Dily.Direction);
            dgDily.SelectedIndex = 0;
            tbHledat.Focus();
        }

        /// <summary>
        /// provede nastaveni vybraneho dilu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Dily d = (Dily)dgDily.SelectedItem;
            Dil = d;

            DialogResult = true;
            Close();
        }

        /// <summary>
        /// hledani dilu v poli dil
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btHledat_Click(object sender, RoutedEventArgs e)
        {
            // The match list is rebuilt only when the text changes; otherwise each click steps
            // through the previous matches.
            if (find != tbHledat.Text)
            {
                find = tbHledat.Text;

                List<Dily> vls = dgDily.Items.OfType<Dily>().ToList();
                // Prefix match, case-sensitive, against the grid's current (sorted) row order, so the
                // indexes are sorted row positions.
                List<Dily> ll = vls.Where(v => v.Oznaceni.StartsWith(find)).ToList();
                findIndex = new List<int>();
                ll.ForEach(d => findIndex.Add(vls.IndexOf(d)));
            }

            int si = dgDily.SelectedIndex;
            int newIndex = 0;
            bool tst = false;

            for (int i = 0; i < findIndex.Count; i++)
            {
                // Picks the first match after the current selection, e.g. matches {2,5,9} with
                // selection 5 gives 9.
                if (findIndex.ElementAt(i) > si)
                {
                    tst = true;
                    newIndex = findIndex.ElementAt(i);
                    break;
                }
            }

            // Wraps to the first match when none lies after the selection, e.g. selection 9 gives
            // 2.
            if (!tst && findIndex.Count > 0)
            {
                newIndex = findIndex.ElementAt(0);
                tst = true;
            }

            if (tst)
            {
                dgDily.SelectedIndex = newIndex;
                dgDily.ScrollIntoView(dgDily.SelectedItem);
                dgDily.Focus();
            }
            else
            {
                // No match at all: beep and leave the selection unchanged.
                SystemSounds.Exclamation.Play();
            }
        }
    }
}
