/*
 * Lists Dorny records in a grid and lets the user add, edit or delete them. LoadData is the one
 * refresh path, called on load, after an edit dialog returns true and after a delete. Add and edit
 * open DornyEditWindow as a modal child; edit also passes the selected row and turns on EditMode.
 * Delete refuses records that SelbeVanine reports as used, and otherwise asks for confirmation
 * first.
 */
using SelbeVan;
using System.Windows;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DornyWindow.xaml
    /// </summary>
    public partial class DornyWindow : Window
    {
        public DornyWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var BL = new SelbeVanine();
            var items = BL.GetDornyList();
            dgDruhy.ItemsSource = items;
            // Selecting the first row gives the edit and delete handlers a SelectedItem to cast;
            // when the list is empty, both buttons are disabled instead.
            if (items.Count > 0)
                dgDruhy.SelectedIndex = 0;
            btEdit.IsEnabled = btDelete.IsEnabled = (items.Count > 0);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var k = new DornyEditWindow();
            k.Owner = this;
            // The edit dialog sets DialogResult true only after a save, so closing it any other
            // way skips the reload.
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var k = new DornyEditWindow();
            k.Owner = this;
            k.EditMode = true;
            // The dialog edits this row's DornID, so EditMode and Dorn are set together.
            k.Dorn = (Dorny)dgDruhy.SelectedItem;
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var id = ((Dorny)dgDruhy.SelectedItem).DornID;
            var BL = new SelbeVanine();
            // The usage check runs before the confirmation, so a record that cannot be removed
            // never reaches the Yes/No prompt.
            if (BL.IsDornUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                BL.DeleteDorn(id);
                LoadData();
            }
        }
    }
}
