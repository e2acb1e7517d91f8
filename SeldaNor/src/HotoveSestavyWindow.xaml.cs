/*
 * Lists finished assemblies (HotovaSestava) from SelbeVanine, sorted by their numeric HOznaceni.
 * Add and delete are routed commands enabled only for admins, while edit is always enabled. Add
 * and edit open HotovaSestavaWindow modally and reload the list only when it returns true. Delete
 * first asks the engine whether the assembly is in use. If it is, the window lists the orders
 * using it instead of deleting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using SelbeVan;

namespace SeldaNor
{
    public partial class HotoveSestavyWindow : Window
    {
        public Uzivatele CurrUser { get; set; }

        public HotoveSestavyWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            SelbeVanine eng = new SelbeVanine();
            // HOznaceni is parsed as an integer, so "10" sorts after "9". A value that is not a
            // whole number after trimming makes int.Parse throw.
            List<HotovaSestava> list = eng.GetHotoveSestavyList().OrderBy(o => int.Parse(o.HOznaceni.Trim())).ToList();
            dgHotoveSestavy.ItemsSource = list;

            if (list.Count > 0)
            {
                dgHotoveSestavy.SelectedIndex = 0;
                // The list is already sorted, so this only shows the sort arrow on the first
                // displayed column to match that order.
                dgHotoveSestavy.ColumnFromDisplayIndex(0).SortDirection = ListSortDirection.Ascending;
                dgHotoveSestavy.Focus();
            }
            else
            {
                // With nothing to select, the delete and edit buttons are switched off.
                btDeleteHotovaSestava.IsEnabled = btEditHotovaSestava.IsEnabled = false;
            }
        }

        private void CanAddHotovaSestava(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                // Any exception from the admin check leaves the command disabled.
                e.CanExecute = UserManager.IsUserAdmin(CurrUser) ? true : false;
            }
            catch (Exception)
            {
                e.CanExecute = false;
            }
        }

        private void AddHotovaSestavaExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HotovaSestavaWindow wnd = new HotovaSestavaWindow();
            wnd.Owner = this;
            wnd.CurrUser = CurrUser;
            // A dialog closed with anything but DialogResult true leaves the current list
            // untouched.
            if (wnd.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void CanDeleteHotovaSestava(object sender, CanExecuteRoutedEventArgs e)
        {
            try
            {
                e.CanExecute = UserManager.IsUserAdmin(CurrUser) ? true : false;
            }
            catch (Exception)
            {
                e.CanExecute = false;
            }
        }

        private void DeleteHotovaSestavaExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HotovaSestava selVal = (HotovaSestava)dgHotoveSestavy.SelectedItem;
            if (selVal == null)
                return;
            SelbeVanine eng = new SelbeVanine();

            // Only an unused assembly can be deleted, and only after the Yes/No confirmation.
            if (!eng.IsHotovaSkupinaUsed(selVal.HSestavaID))
            {
                MessageBoxResult result = MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    eng.DeleteHotovaSestava(selVal.HSestavaID);
                    LoadData();
                }
            }
            else
            {
                List<Zakazky> zakazkyList = eng.GetHotovaSestavaZakazkyList(selVal.HSestavaID);
                string strZakazky = string.Empty;
                // Order labels are deduplicated and sorted alphabetically before being joined with
                // ", ".
                List<string> zakazky = zakazkyList.Select(s => s.Oznaceni).Distinct().OrderBy(o => o).ToList();
                strZakazky = string.Join(", ", zakazky);
                // If the assembly is reported as used but no order labels come back, nothing is
                // shown and nothing is deleted.
                if (!string.IsNullOrEmpty(strZakazky))
                {
                    MessageBox.Show("Hotovou sestavu nelze odstranit, protože je použita v Zakázkách: " + Environment.NewLine +
                    strZakazky, "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        private void CanEditHotovaSestava(object sender, CanExecuteRoutedEventArgs e)
        {
            // Unlike add and delete, editing does not check CurrUser here; the user is passed on
            // to the edit window.
            e.CanExecute = true;
        }

        private void EditHotovaSestavaExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HotovaSestavaWindow wnd = new HotovaSestavaWindow();
            wnd.Owner = this;
            HotovaSestava sel = (HotovaSestava)dgHotoveSestavy.SelectedItem;
            if (sel == null)
                return;
            // The edit window gets the selected object plus its ID, key and name as separate
            // fields, with EditMode switched on.
            wnd._Sestava = sel;
            wnd._HotoveSestavyID = sel.HSestavaID;
            wnd._Klic = sel.HOznaceni;
            wnd._Nazev = sel.HNazev;
            wnd.EditMode = true;
            wnd.CurrUser = CurrUser;
            if (wnd.ShowDialog().Value)
            {
                LoadData();
            }
        }
    }
}
