/*
 * Lists Druh records in dgDruhy and lets the user add, rename or delete them. Add and edit open
 * DruhEditWindow modally and reload the list only when it returns true. Delete runs an in-use
 * check and a confirmation before reloading. LoadData is the one refresh point used on load and
 * after every change.
 */
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DruhyWindow.xaml
    /// </summary>
    public partial class DruhyWindow : Window
    {
        public DruhyWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var druhy = new SelbeVanine().getDruhyList();
            dgDruhy.ItemsSource = druhy;
            if (druhy.Count > 0)
                dgDruhy.SelectedIndex = 0;

            // Edit and delete cast SelectedItem to Druh, so they are enabled only when the list
            // has rows and the first row has been selected above.
            btEdit.IsEnabled = btDelete.IsEnabled = (druhy.Count > 0);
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
            var win = new DruhEditWindow() { Owner = this };
            // ShowDialog returns true only when the dialog set DialogResult to true; closing it
            // any other way gives false and skips the reload.
            if (win.ShowDialog().Value)
                LoadData();
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var win = new DruhEditWindow() { Owner = this, EditMode = true, druh = (Druh)dgDruhy.SelectedItem };
            if (win.ShowDialog().Value)
                LoadData();
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var druhID = ((Druh)dgDruhy.SelectedItem).DruhID;
            var eng = new SelbeVanine();
            // A Druh still in use is not deleted; otherwise the user must answer Yes before
            // DeleteDruh runs and the grid refreshes.
            if (eng.IsDruhUsed(druhID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    eng.DeleteDruh(druhID);
                    LoadData();
                }
            }
        }
    }
}
