/*
 * Modal list of part sets that can be searched by name prefix and returns the chosen set. Before
 * showing, the caller sets ZakaznikID and, through the internal ShowAll, whether to load the full
 * list or the filtered one. LoadData fetches the sets, binds and sorts them and selects the first
 * row. The search button rebuilds a cache of matching row positions whenever the text changes,
 * then jumps to the next match after the current selection, wrapping to the first one or beeping
 * if there is none. OK returns the selected set and its id.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for SadyDiluListWindow.xaml
    /// </summary>
    public partial class SadyDiluListWindow : Window
    {
        public Guid ZakaznikID { get; set; }

        public Guid SadaDiluID
        {
            get; private set;
        }
        public SadyDilu SadaDilu
        {
            get; private set;
        }

        /// <summary>
        /// Last searched text; comparing against it lets repeated clicks with the same text cycle
        /// through the cached matches.
        /// </summary>
        protected string find
        {
            get; set;
        }
        public bool ShowAll
        {
            get;
            internal set;
        }
        /// <summary>
        /// Grid positions of rows whose Nazev starts with find, in row order.
        /// </summary>
        List<int> findIndex = new List<int>();
        
        public SadyDiluListWindow()
        {
            InitializeComponent();

            find = string.Empty;

            ShowAll = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Načti náležité sady dílů (všechny | podle zákaznika) do datagridu
        /// </summary>
        private void LoadData()
        {
            SelbeVanine engine = new SelbeVanine();
            // Both engine calls take ZakaznikID; ShowAll selects GetSadyDiluAllList instead of
            // GetSadyDiluList.
            List<SadyDilu> sady = ShowAll ? engine.GetSadyDiluAllList(ZakaznikID) : engine.GetSadyDiluList(ZakaznikID);

            //Pokud není alespoň 1 zvolenou sadu, tlačítko ok se neaktivuje
            okButton.IsEnabled = (sady.Count >= 1);

            dgSadyDilu.DataContext = sady;

            // Sorting changes the row order; search positions are read from dgSadyDilu.Items, so
            // they follow the sorted view.
            Extensions.SortDataGrid(this, dgSadyDilu);

            dgSadyDilu.SelectedIndex = 0;

            tbHledat.Focus();
        }
        /// <summary>
        /// Po kliknutí na ok potvrď výber a opusť okno
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // OK is enabled only when at least one set was loaded, so a row is selected here.
            SadaDiluID = ((SadyDilu)dgSadyDilu.SelectedItem).SadaDiluID;
            SadaDilu = (SadyDilu)dgSadyDilu.SelectedItem;
            DialogResult = true;
            Close();
        }
        /// <summary>
        /// Najdi řádek v datagridu podle hledaného textu
        /// </summary>
        private void btHledat_Click(object sender, RoutedEventArgs e)
        {
            if (find != tbHledat.Text)
            {
                find = tbHledat.Text;
                List<SadyDilu> vls = dgSadyDilu.Items.OfType<SadyDilu>().ToList();
                // StartsWith(string) compares case-sensitively under the current culture: "Sa"
                // matches "Sada A" but not "sada a".
                List<SadyDilu> objs = vls.Where(v => v.Nazev.StartsWith(find)).ToList();
                findIndex = new List<int>();
                objs.ForEach(d => {findIndex.Add(vls.IndexOf(d)); });
            }

            int selectedIndex = dgSadyDilu.SelectedIndex;

            bool pass = false; ;
            int index = 0;

            // Example: matches at 2, 5 and 9 with the selection at 5 pick 9; with the selection at
            // 9 nothing is greater, so the search wraps to 2.
            for (int i = 0; i < findIndex.Count; i++)
            {
                //vyber všechny další než je aktuální
                if (findIndex.ElementAt(i) > selectedIndex)
                {
                    pass = true;
                    index = findIndex.ElementAt(i);
                    break;
                }
            }

            // Wraps to the first match when no match lies after the current selection.
            if ((!pass) & (findIndex.Count > 0))
            {
                index = findIndex.ElementAt(0); ;
                pass = true;
            }

            //nastav výsledky
            if (pass)
            {
                dgSadyDilu.SelectedIndex = index;
                dgSadyDilu.ScrollIntoView(dgSadyDilu.SelectedItem);
                dgSadyDilu.Focus();
            }
            else
            {
                // With no match the selection stays unchanged and only a sound plays.
                SystemSounds.Exclamation.Play();
            }
        }
    }
}
