/*
 * Shows a grid of orders for a date range and a customer filter, and offers add, edit, delete,
 * print and CSV export of the selected order through routed commands. CurrUser must be set before
 * the window loads, because Window_Loaded and the reload path read CurrUser.UzivatelID. Changes to
 * the view model's dates, and to the filter combo after loading, all go through the parameterless
 * ReloadData, which picks the customer list and passes it to the overload that fills the grid.
 * Edit, print, export and delete are enabled only while the grid has rows; add is always enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Linq;
using SelbeVan;
using Microsoft.Win32;
using SeldaNor.ViewModels;
using System.Threading.Tasks;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ObjednavkyWindow.xaml
    /// </summary>
    public partial class ObjednavkyWindow : Window
    {
        /// <summary>
        /// True from the constructor until Window_Loaded ends, so setting the filter's
        /// SelectedIndex during loading does not start a second reload through
        /// cbFilter_SelectionChanged.
        /// </summary>
        protected bool InitRun;

        ObjednavkyViewModel viewModel;

        public Zakaznici CurrCustomer { get; set; }

        public Uzivatele CurrUser { get; set; }

        public ObjednavkyWindow()
        {
            InitializeComponent();
            InitRun = true;

            viewModel = new ObjednavkyViewModel();
            DataContext = viewModel;

            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Setting the start date moves the end date to 14 days later, for example start on
                // the 1st gives end on the 15th. The end-date change then reaches the next case,
                // which does the reload.
                case nameof(viewModel.ZakazkyOd):
                    viewModel.ZakazkyDo = viewModel.ZakazkyOd.AddDays(14);
                    break;
                case nameof(viewModel.ZakazkyDo):
                    ReloadData();
                    break;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var kovo = new SelbeVanine();
            var zakList = kovo.GetZakazniciList(CurrUser.UzivatelID);

            var concatList = new List<Zakaznici>();
            // The placeholder has Guid.Empty and the name "-" and sits at index 0. The
            // parameterless ReloadData treats index 0 as all of the current user's customers.
            var defVal = new Zakaznici();
            defVal.ZakaznikID = Guid.Empty;
            defVal.Nazev = "-";
            concatList.Add(defVal);
            concatList.AddRange(zakList);
            cbFilter.ItemsSource = concatList;
            cbFilter.SelectedIndex = 0;

            // Only tech admins see the filter; everyone else stays on index 0.
            lblFilter.Visibility = cbFilter.Visibility = UserManager.IsUserTechAdmin(CurrUser) ? Visibility.Visible : Visibility.Collapsed;

            // The first load passes the whole combo list, so the IDs sent include the
            // placeholder's Guid.Empty as well as the user's customers.
            ReloadData(concatList);

            InitRun = false;
        }

        private void ReloadData(List<Zakaznici> zaklist)
        {
            var kovo = new SelbeVanine();

            // The customer and person columns get the full customer and user lists. Users are
            // turned into (ID, full name) tuples.
            dgZakazky_ZakaznikColumn.ItemsSource = kovo.GetZakazniciList();

            dgZakazky_OsobaColumn.ItemsSource = kovo.GetUzivateleList().Select(s => new Tuple<Guid, string>(s.UzivatelID, s.FullName())).ToList();

            var res = kovo.GetObjednavkyList(zaklist.Select(s => s.ZakaznikID), viewModel.ZakazkyDo, viewModel.ZakazkyOd);

            dgObjednavky.ItemsSource = res;

            // Selecting the first row gives the SelectedValue-based commands a target straight
            // after a reload.
            if (res.Count > 0)
                dgObjednavky.SelectedIndex = 0;

            dgObjednavky.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btAddObj_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btEditObj_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btDeleteObj_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btExport_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btTisk_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shows the hourglass around the reload. It uses the user's full customer list when index
        /// 0 is selected, otherwise only the selected customer.
        /// </summary>
        private void ReloadData()
        {
            var hg = new WPFUtils.HourGlass();
            hg.Show(true);
            List<Zakaznici> zaklist = new List<Zakaznici>();
            if (cbFilter.SelectedIndex == 0)
            {
                // The list is fetched on a pool thread, but GetResult waits for it, so this method
                // returns only after the list is ready.
                zaklist = Task.Run(() => new List<Zakaznici>(new SelbeVan.SelbeVanine().GetZakazniciList(CurrUser.UzivatelID))).GetAwaiter().GetResult();
            }
            else
            {
                zaklist.Add((Zakaznici)cbFilter.SelectedItem);
            }
            ReloadData(zaklist);
            hg.Show(false);
        }

        private void cbFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!InitRun)
            {
                ReloadData();
            }
        }

        /// <summary>
        /// Edit, print, export and delete share ExistsItemInOverview, so they are enabled only
        /// while the grid has at least one row.
        /// </summary>
        private void CanObjednavkaEdit(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ExistsItemInOverview();
        }

        private void ObjednavkaEditExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // CanExecute only checks that the grid has rows, so without a selected row nothing
            // opens.
            if (dgObjednavky.SelectedValue == null)
                return;
            // Opens the editor in edit mode for the selected order's ID. The grid reloads only
            // when the dialog returns true.
            var dlg = new ObjednavkyEditWindow { Owner = this, CurrUser = CurrUser, EditMode = true, ObjednavkaID = (Guid)dgObjednavky.SelectedValue };
            var res = dlg.ShowDialog();
            if (res == true)
                ReloadData();
        }

        private void CanTiskObjednavky(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ExistsItemInOverview();
        }

        private void TiskObjednavkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (dgObjednavky.SelectedValue == null)
                return;
            // Prints the selected order to the export folder from the settings, with the default
            // report format.
            var exp = new SeldaNor.ExportEng.ExportEngine() { ExportDir = SeldaNor.Properties.Settings.Default.ExportDir };
            exp.Print(TypTiskSestavy.Objednavka, (Guid)dgObjednavky.SelectedValue, System.Guid.Empty, default(FormatExportSestavy));
        }

        private void CanExportObjednavky(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ExistsItemInOverview();
        }

        private void ExportObjednavkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (dgObjednavky.SelectedItem == null)
                return;
            ExportObjednavky((Objednavky)dgObjednavky.SelectedItem);
        }

        /// <summary>
        /// Static, so it needs only the order. The file name is built from the customer's number
        /// and the order's label, for example 123 and "A7" give "OBJ_Z123_A7.csv". If the dialog is
        /// cancelled, nothing is written.
        /// </summary>
        public static void ExportObjednavky(Objednavky obj)
        {
            var dlg = new SaveFileDialog();
            dlg.Filter = dlg.Filter = "Formát CSV (*.csv)|*.csv|Všechny soubory (*.*)|*.*";

            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlg.Title = "Exportovat jako";

            dlg.OverwritePrompt = true;
            dlg.AddExtension = true;

            var objKovo = new SelbeVanine();
            var zak = objKovo.GetZakaznik(obj.Zakaznik);

            var fnx = $"OBJ_Z{zak.CisloOdberatele}_{obj.Oznaceni}.csv";
            dlg.FileName = fnx;

            if (dlg.ShowDialog() == true)
            {
                var hg = new WPFUtils.HourGlass();
                hg.Show(true);
                var exp = new SeldaNor.ExportEng.ExportEngine() { FileName = dlg.FileName };
                exp.Print(TypTiskSestavy.Objednavka, obj.ObjednavkaID, System.Guid.Empty, FormatExportSestavy.Csv);
                hg.Show(false);
            }
        }

        private void CanObjednavkaAdd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ObjednavkaAddExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Without EditMode or an ID, the editor opens for a new order. The grid reloads only
            // on a true result.
            var dlg = new ObjednavkyEditWindow { Owner = this, CurrUser = CurrUser };
            var res = dlg.ShowDialog();
            if (res == true)
                ReloadData();
        }

        private void CanObjednavkaDel(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ExistsItemInOverview();
        }

        private void ObjednavkaDelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only a Yes answer deletes the selected order by its ID and then reloads the grid.
            var res = MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (res == MessageBoxResult.Yes)
            {
                var kovo = new SelbeVanine();
                var id = (Guid)dgObjednavky.SelectedValue;
                kovo.DeleteObjednavka(id);
                ReloadData();
            }
        }

        private bool ExistsItemInOverview()
        {
            // If the grid or its Items is null, the lifted comparison yields false, so the
            // commands stay disabled.
            return dgObjednavky?.Items?.Count > 0;
        }
    }
}
