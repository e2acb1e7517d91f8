/*
 * Shows a dialog for picking a part and a quantity from one of two grids: on tab 0 the list from
 * GetDilyNotAssignedList, on tab 1 the customer's favourites from GetOblibenePolozkySimpleList.
 * Both lists are loaded in parallel on background threads when the window loads, and an hourglass
 * is shown meanwhile. OK either adds the chosen part to the order ZakazkaID through the engine, or
 * stores it in Dil, Pocet and dlist for the caller when GetValueOnlyMode is set. In
 * MultipleSelectMode, Next appends picks to dlist without closing. The two search buttons cycle
 * through rows whose Oznaceni starts with the typed text, and ResetFocus decides which button
 * answers Enter.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WPFUtils;

namespace SeldaNor
{
    /// <summary>
    /// Interakční logika pro DilyListPocetWindow.xaml
    /// </summary>
    public partial class DilyListPocetWindow
    {
        //variabilní kolekce uchovávající položky výrobkového stromu podle potřeby uživatele
        public List<(DilySimple, decimal)> dlist;

        /// <summary>
        /// Vlastnost identifikátoru varianty pro výběr
        /// </summary>
        public Guid VariantaID { get; set; }

        /// <summary>
        /// hledaný výraz u seznamu vyráběných
        /// </summary>
        protected string find { get; set; }

        /// <summary>
        /// hledaný výraz u seznamu oblíbených
        /// </summary>
        protected string findO { get; set; }

        /// <summary>
        /// identifikátor zpracovávané zakzky
        /// </summary>
        public Guid ZakazkaID { get; internal set; }

        /// <summary>
        /// identifikátor zakazníka pro výběr
        /// </summary>
        public Guid ZakaznikID { get; set; }

        /// <summary>
        /// pokud true, pouze se zjišťují položky nikoli je přiřadit k zakázce - reakce na button okButton
        /// </summary>
        public bool GetValueOnlyMode { get; set; }

        /// <summary>
        /// Vlastnost designu vybraného dílu, pokud je GetValueOnlyMode = true
        /// </summary>
        public DilySimple Dil { get; protected set; }

        /// <summary>
        /// Vlastnost počátečního stavu vybraného počtu materiálu, pokud je GetValueOnlyMode = true
        /// </summary>
        public decimal Pocet { get; protected set; }

        /// <summary>
        /// Vlastnost pro provoz ve skupinovém režimu
        /// </summary>
        public bool MultipleSelectMode { get; set; }

        /// <summary>
        /// seznam nalezených položek v seznamu vyráběných
        /// </summary>
        private List<int> findIndex = new List<int>();
        /// <summary>
        /// seznam nalezených položek v seznamu oblíbených
        /// </summary>
        private List<int> findOIndex = new List<int>();

        /// <summary>
        /// konstruktor okna
        /// </summary>
        public DilyListPocetWindow()
        {
            InitializeComponent();
            find = string.Empty;
            findO = string.Empty;
            // These defaults are only a starting point. Callers switch the modes and set
            // ZakaznikID after construction and before showing the window, because LoadData reads
            // MultipleSelectMode and ZakaznikID.
            GetValueOnlyMode = false;
            MultipleSelectMode = false;
            dlist = new List<(DilySimple, decimal)>();
        }

        /// <summary>
        /// The handler is async void because it is a WPF event handler. ResetFocus runs only after
        /// both grids are filled and have taken focus, so the search box of the first tab ends up
        /// focused.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await LoadData();
            ResetFocus(0);
        }

        private async Task LoadData()
        {
            // Visibility is decided once, at load. Changing MultipleSelectMode later does not show
            // or hide Next.
            nextButton.Visibility = MultipleSelectMode ? Visibility.Visible : Visibility.Collapsed;

            var wait = new HourGlass();
            wait.Show(true);
            // Both tasks are started before the single await so they run concurrently. Position 0
            // holds the unassigned parts and position 1 the favourites, and the results are read
            // back by those positions.
            var TasksList = new List<Task<List<DilySimple>>>();
            TasksList.Add(GetDilyNotAssignedListAsync());
            TasksList.Add(GetOblibeneDilyListAsync());

            await Task.WhenAll(TasksList);

            // Reading Result does not block here, because WhenAll has already completed both
            // tasks.
            var res1 = TasksList[0].Result;
            var res3 = TasksList[1].Result;
            wait.Show(false);

            // OK is enabled only by the first list. When that list is empty, OK stays disabled
            // even if favourites exist.
            okButton.IsEnabled = res1.Count >= 1;
            dgDily.DataContext = res1;
            dgDily.Focus();
            // Selecting row 0 raises dgDily_SelectionChanged, which fills the detail boxes and
            // sets the quantity to 1.
            dgDily.SelectedIndex = 0;

            dgODily.DataContext = res3;
            dgODily.Focus();
            // The favourites list may be empty, so a first row is selected only when one exists.
            if (res3.Count > 0)
                dgODily.SelectedIndex = 0;
        }

        private async Task<List<DilySimple>> GetDilyNotAssignedListAsync()
        {
            // Each loader creates its own engine instance. ToList runs inside Task.Run, so the
            // list is fully built on the background thread before it returns.
            var engine = new SelbeVanine();
            return await Task.Run(() => engine.GetDilyNotAssignedList().ToList());
        }

        private async Task<List<DilySimple>> GetOblibeneDilyListAsync()
        {
            var engine = new SelbeVanine();
            // The favourites are limited to ZakaznikID, so that value must be set before the
            // window loads.
            return await Task.Run(() => engine.GetOblibenePolozkySimpleList(ZakaznikID).ToList());
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The active tab chooses the grid: index 0 is the unassigned parts, and any other
            // index means the favourites grid.
            var proD = tcDruhDilu.SelectedIndex == 0 ? (DilySimple)dgDily.SelectedItem : (DilySimple)dgODily.SelectedItem;
            // With no row selected, the dialog beeps and stays open.
            if (proD == null)
            {
                SystemSounds.Exclamation.Play();
                return;
            }
            if (!GetValueOnlyMode)
            {
                var engine = new SelbeVanine();
                // An empty quantity field falls back to 1 piece.
                if (tcDruhDilu.SelectedIndex == 0)
                    engine.AddDil2Zakazka(proD.DilID, iudPocetKusu.Value ?? 1, ZakazkaID);
                else
                    engine.AddDil2Zakazka(proD.DilID, iudOPocetKusu.Value ?? 1, ZakazkaID);
            }
            else
            {
                // The pick is also appended to dlist. In multiple mode, the final OK pick
                // therefore joins the pairs already collected by Next.
                Dil = proD;
                if (tcDruhDilu.SelectedIndex == 0)
                    Pocet = iudPocetKusu.Value ?? 1;
                else
                    Pocet = iudOPocetKusu.Value ?? 1;

                dlist.Add((Dil, Pocet));
            }

            // DialogResult is true in both modes. The caller tells the two outcomes apart by its
            // own GetValueOnlyMode setting.
            DialogResult = true;
            Close();
        }

        private void btHledat_Click(object sender, RoutedEventArgs e)
        {
            // Matches are recomputed only when the text changed. Clicking again with the same text
            // moves to the next match. Example: matches [2,5,9] with row 5 selected go to 9, and
            // with row 9 selected, no larger index exists, so the search wraps to 2.
            if (find != tbHledat.Text)
            {
                find = tbHledat.Text;
                // The prefix test is string.StartsWith, which is case-sensitive. Each index comes
                // from IndexOf, so the match indices come out in ascending list order, which the
                // loop below relies on.
                var cl = dgDily.ItemsSource.Cast<DilySimple>().ToList().Where(v => v.Oznaceni.StartsWith(find)).ToList();
                findIndex = new List<int>();
                cl.ForEach(d => findIndex.Add(dgDily.ItemsSource.Cast<DilySimple>().ToList().IndexOf(d)));
            }

            var postFind = dgDily.SelectedIndex;
            var newIndex = 0;
            bool isSelected = false;
            for (int i = 0; i < findIndex.Count; i++)
            {
                if (findIndex.ElementAt(i) > postFind)
                {
                    isSelected = true;
                    newIndex = findIndex.ElementAt(i);
                    break;
                }
            }
            // If no match lies after the current row, the search wraps to the first match.
            if (!isSelected && findIndex.Count > 0)
            {
                newIndex = findIndex.ElementAt(0);
                isSelected = true;
            }

            // After a hit, OK becomes the default button so Enter confirms the found row. When
            // nothing matches, only a beep is given.
            if (isSelected)
            {
                btHledat.IsDefault = false;
                btOHledat.IsDefault = false;
                okButton.IsDefault = true;
                okButton.Focus();

                dgDily.SelectedIndex = newIndex;
                dgDily.ScrollIntoView(dgDily.SelectedItem);
                dgDily.Focus();
            }
            else
                SystemSounds.Exclamation.Play();
        }

        /// <summary>
        /// Works the same as btHledat_Click, but on the favourites grid, with its own findO and
        /// findOIndex state.
        /// </summary>
        private void btOHledat_Click(object sender, RoutedEventArgs e)
        {
            if (findO != tbOHledat.Text)
            {
                findO = tbOHledat.Text;
                var cl = dgODily.ItemsSource.Cast<DilySimple>().ToList().Where(v => v.Oznaceni.StartsWith(findO)).ToList();
                findOIndex = new List<int>();
                cl.ForEach(d => findOIndex.Add(dgODily.ItemsSource.Cast<DilySimple>().ToList().IndexOf(d)));
            }

            var postFind = dgODily.SelectedIndex;
            var newIndex = 0;
            bool isSelected = false;
            for (int i = 0; i < findOIndex.Count; i++)
            {
                if (findOIndex.ElementAt(i) > postFind)
                {
                    isSelected = true;
                    newIndex = findOIndex.ElementAt(i);
                    break;
                }
            }

            // reset search
            if (!isSelected && findOIndex.Count > 0)
            {
                newIndex = findOIndex.ElementAt(0);
                isSelected = true;
            }

            if (isSelected)
            {
                btHledat.IsDefault = false;
                btOHledat.IsDefault = false;
                okButton.IsDefault = true;
                okButton.Focus();

                dgODily.SelectedIndex = newIndex;
                dgODily.ScrollIntoView(dgODily.SelectedItem);
                dgODily.Focus();
            }
            else
                SystemSounds.Exclamation.Play();
        }

        /// <summary>
        /// reakce na změnu položky v datagridu vyráběných dílů
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every selection change resets the quantity to 1. The number format follows IntType:
            // whole numbers for integer parts, decimals otherwise.
            var res = (DilySimple)dgDily.SelectedItem;
            if (res != null)
            {
                tbNázev.Text = res.Nazev;
                tbOznaceni.Text = res.Oznaceni;
                const decimal dcPocetKusu = 1;
                iudPocetKusu.Value = dcPocetKusu;
                iudPocetKusu.FormatType = res.IntType ? Bralarex.UpDownNumUniversal.UpDownNumUniversal.NumFormatType.Int : Bralarex.UpDownNumUniversal.UpDownNumUniversal.NumFormatType.Dec;
            }
        }

        /// <summary>
        /// reakce na změnu položky v datagridu oblíbených dílů
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgODily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike the first grid, the favourites grid leaves the quantity field's format type
            // unchanged.
            var res = (DilySimple)dgODily.SelectedItem;
            if (res != null)
            {
                tbONazev.Text = res.Nazev;
                tbOOznaceni.Text = res.Oznaceni;
                const decimal dcPocetKusu = 1;
                iudOPocetKusu.Value = dcPocetKusu;
            }
        }

        /// <summary>
        /// Appends the current pick with its quantity, keeps the window open, and returns both
        /// grids to their first row. The quantity resets to 1 only when that actually changes the
        /// selection.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (tcDruhDilu.SelectedIndex == 0)
            {
                var proD = (DilySimple)dgDily.SelectedItem;
                decimal pocetus = iudPocetKusu.Value ?? 1;
                dlist.Add((proD, pocetus));
            }
            else
            {
                var proD = (DilySimple)dgODily.SelectedItem;
                decimal pocetus = iudOPocetKusu.Value ?? 1;
                dlist.Add((proD, pocetus));
            }

            dgDily.SelectedIndex = 0;
            if (dgODily.Items.Count > 0)
                dgODily.SelectedIndex = 0;

            ResetFocus(tcDruhDilu.SelectedIndex);
        }

        /// <summary>
        /// operace při přepnutí na druhý panel
        /// </summary>
        /// <param name="sender">TabItem</param>
        /// <param name="e"> argument události</param>
        private void tcDruhDilu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged from the DataGrids inside the tabs bubbles up to this handler.
            // Checking the source type limits the focus reset to real tab switches.
            if (e.Source.GetType().FullName == "System.Windows.Controls.TabControl")
                ResetFocus((sender as TabControl).SelectedIndex);
        }

        /// <summary>
        /// reset focus na požadovaý objekt (Btn, tabControl)
        /// </summary>
        /// <param name="SelectedTab">0 - vyráběné, 1 - oblíbené</param>
        protected void ResetFocus(int SelectedTab)
        {
            // Tab 1 makes the favourites search the default button and focuses its box. Any other
            // value selects the first tab's search.
            okButton.IsDefault = false;
            if (SelectedTab == 1)
            {
                btHledat.IsDefault = false;
                btOHledat.IsDefault = true;
                tbOHledat.Focus();
                return;
            }

            btOHledat.IsDefault = false;
            btHledat.IsDefault = true;
            tbHledat.Focus();
        }
    }
}
