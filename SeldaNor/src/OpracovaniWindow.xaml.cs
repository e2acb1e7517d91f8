/*
 * Grid window over Opracovani records with add, edit and delete buttons. Every change is followed
 * by LoadData, which fetches a fresh list from a new SelbeVanine instance and rebinds the grid.
 * Add and edit show OpracovaniEditWindow modally with this window as owner, and reload only when
 * it returns true. Delete first checks IsOpracovaniUsed and then asks Yes/No before removing the
 * row.
 */
using SelbeVan;
using System.Windows;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for OpracovaniWindow.xaml
    /// </summary>
    public partial class OpracovaniWindow : Window
    {
        public OpracovaniWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var BL = new SelbeVanine();
            var items = BL.GetOpracovaniList();
            dgDruhy.ItemsSource = items;
            // With at least one row, the first is preselected so edit and delete always have a row
            // to cast; an empty list disables both buttons.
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
            var k = new OpracovaniEditWindow();
            k.Owner = this;
            // ShowDialog returns true only when the dialog saved and set DialogResult, so a cancel
            // leaves the grid as it is.
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var k = new OpracovaniEditWindow();
            k.Owner = this;
            k.EditMode = true;
            // The selected grid row becomes the dialog's opracovani, whose OpracovaníID is used by
            // EditOpracovani.
            k.opracovani = (Opracovani)dgDruhy.SelectedItem;
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var id = ((Opracovani)dgDruhy.SelectedItem).OpracovaníID;
            var BL = new SelbeVanine();
            // A record in use is rejected with a warning before any confirmation, and nothing is
            // deleted.
            if (BL.IsOpracovaniUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                BL.DeleteOpracovani(id);
                LoadData();
            }
        }
    }
}
