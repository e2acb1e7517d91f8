/*
 * Manages the list of Pozice records in a grid with add, edit and delete. LoadData rebuilds the
 * grid from SelbeVanine.GetPoziceList on load and after each successful change. Add and edit run
 * PoziceEditWindow modally under this window; edit hands it the selected row with EditMode on.
 * Delete checks IsPoziceUsed and then asks for confirmation before calling DeletePozice.
 */
using SelbeVan;
using System.Windows;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PoziceWindow.xaml
    /// </summary>
    public partial class PoziceWindow : Window
    {
        public PoziceWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var BL = new SelbeVanine();
            var items = BL.GetPoziceList();
            dgDruhy.ItemsSource = items;
            // The first row is selected whenever rows exist, so the edit and delete casts have an
            // item; an empty list turns both buttons off.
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
            var k = new PoziceEditWindow();
            k.Owner = this;
            // A true result means the dialog saved, so the list is read again; any other close
            // leaves it unchanged.
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var k = new PoziceEditWindow();
            k.Owner = this;
            k.EditMode = true;
            // pozice carries the selected row's PoziceID into the dialog's EditPozice call.
            k.pozice = (Pozice)dgDruhy.SelectedItem;
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var id = ((Pozice)dgDruhy.SelectedItem).PoziceID;
            var BL = new SelbeVanine();
            // Records still in use get a warning and the method returns before the Yes/No prompt.
            if (BL.IsPoziceUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                BL.DeletePozice(id);
                LoadData();
            }
        }
    }
}
