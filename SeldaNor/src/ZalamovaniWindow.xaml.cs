/*
 * Lists all Zalamovani in a grid and manages them. Add and edit open ZalamovaniEditWindow as an
 * owned modal dialog, and delete removes the selected row after checks. LoadData rebinds the grid
 * from GetZalamovaniList and reselects the first row, and it runs again after every successful
 * add, edit or delete.
 */
using SelbeVan;
using System;
using System.Windows;

namespace SeldaNor
{    
    public partial class ZalamovaniWindow : Window
    {
        public ZalamovaniWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            SelbeVanine eng = new SelbeVanine();
            var d = eng.GetZalamovaniList();
            dgZalamovani.ItemsSource = d;
            // The first row is preselected so that edit and delete have a selected item to work
            // on.
            if (d.Count > 0) dgZalamovani.SelectedIndex = 0;

            // Edit and delete are disabled when the list is empty and enabled otherwise.
            btEdit.IsEnabled = btDelete.IsEnabled = (d.Count > 0);
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            ZalamovaniEditWindow win = new ZalamovaniEditWindow();
            win.Owner = this;            
            // ShowDialog returns false when the dialog closes without a save, so the grid reloads
            // only after a saved add.
            if (win.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            if (dgZalamovani.SelectedItem == null) return;
            ZalamovaniEditWindow win = new ZalamovaniEditWindow();
            win.Owner = this;
            win.EditMode = true;            
            // The selected row object itself is handed over, and its ZalamovaniID tells the edit
            // window which entry to rename.
            win.Zalamovani = (Zalamovani)dgZalamovani.SelectedItem;
            if (win.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dgZalamovani.SelectedItem == null) return;
            Guid ZalamovaniID = ((Zalamovani)dgZalamovani.SelectedItem).ZalamovaniID;
            SelbeVanine eng = new SelbeVanine();

            // An entry that IsZalamovaniUsed reports as used is not deleted. Otherwise the user
            // must answer Yes before DeleteZalamovani runs and the grid reloads.
            if (eng.IsZalamovaniUsed(ZalamovaniID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            else
            {
                if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    eng.DeleteZalamovani(ZalamovaniID);
                    LoadData();
                }
            }
        }
    }
}
