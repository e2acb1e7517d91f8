/*
 * Editor for the security values in dgBezpecnosti. LoadData reads them through SelbeVanine, and
 * every add, edit or confirmed delete reloads the grid. Values are typed in InputWindow, and
 * before saving ExistsBezpecnostHodnota checks for a duplicate. A value that is still in use
 * cannot be deleted.
 */
using System;
using System.Windows;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for BezpecnostiWindow.xaml
    /// </summary>
    public partial class BezpecnostiWindow : Window
    {
        public BezpecnostiWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var bezpecnosti = new SelbeVanine().GetBezpecnostiList();
            dgBezpecnosti.ItemsSource = bezpecnosti;
            // Selecting the first row gives the edit and delete handlers a SelectedItem to cast.
            if (bezpecnosti.Count > 0)
                dgBezpecnosti.SelectedIndex = 0;

            // Edit and delete are enabled only when rows exist, because their handlers cast
            // SelectedItem to Bezpecnosti.
            btEdit.IsEnabled = btDelete.IsEnabled = (bezpecnosti.Count > 0);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hodnota se zadává v InputWindow; prázdnou hodnotu InputWindow nevrátí.
        /// </summary>
        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var win = new InputWindow() { Owner = this, Title = "Bezpečnost" };
            if (win.ShowDialog() == true)
            {
                // Guid.Empty excludes no record, so any existing equal value counts as a
                // duplicate.
                if (SelbeVanine.ExistsBezpecnostHodnota(win.tbValue.Text, Guid.Empty))
                {
                    MessageBox.Show("Hodnota bezpečnosti již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    new SelbeVanine().AddBezpecnost(win.tbValue.Text);
                    LoadData();
                }
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var bezpecnost = (Bezpecnosti)dgBezpecnosti.SelectedItem;
            // The dialog's Nazev property starts with the current Hodnota.
            var win = new InputWindow() { Owner = this, Title = "Bezpečnost", Nazev = bezpecnost.Hodnota };
            if (win.ShowDialog() == true)
            {
                // Passing the record's own ID excludes it from the check, so saving an unchanged
                // value is not reported as a duplicate.
                if (SelbeVanine.ExistsBezpecnostHodnota(win.tbValue.Text, bezpecnost.BezpecnostID))
                {
                    MessageBox.Show("Hodnota bezpečnosti již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    new SelbeVanine().EditBezpecnosti(bezpecnost.BezpecnostID, win.tbValue.Text);
                    LoadData();
                }
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var bezpecnostID = ((Bezpecnosti)dgBezpecnosti.SelectedItem).BezpecnostID;
            var eng = new SelbeVanine();
            // Usage is checked first. The confirmation is shown only for values that are not in
            // use.
            if (eng.IsBezpecnostUsed(bezpecnostID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The same engine instance that checked usage performs the delete, and then
                    // the grid is reloaded.
                    eng.DeleteBezpecnost(bezpecnostID);
                    LoadData();
                }
            }
        }
    }
}
