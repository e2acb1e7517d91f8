/*
 * Shows Otvirani records in a grid and handles adding, editing and deleting them. Each change ends
 * by calling LoadData, which reads the list again through SelbeVanine and rebinds it. Add and edit
 * open OtviraniEditWindow as a modal child; edit passes the selected Otvirani together with
 * EditMode. Deleting is blocked for records reported as used, and otherwise needs a Yes answer.
 */
using SelbeVan;
using System.Windows;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for OtviraniWindow.xaml
    /// </summary>
    public partial class OtviraniWindow : Window
    {
        public OtviraniWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var BL = new SelbeVanine();
            var items = BL.GetOtviraniList();
            dgDruhy.ItemsSource = items;
            // Preselecting row 0 keeps SelectedItem set for the handlers below, which cast it
            // without a null test; with no rows, edit and delete are disabled.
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
            var k = new OtviraniEditWindow();
            k.Owner = this;
            // The grid is reloaded only when the dialog reports a save through DialogResult true.
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var k = new OtviraniEditWindow();
            k.Owner = this;
            k.EditMode = true;
            // EditMode and otvirani are set together because the dialog's save path reads
            // otvirani.OtviraniID in edit mode.
            k.otvirani = (Otvirani)dgDruhy.SelectedItem;
            if (k.ShowDialog().Value)
                LoadData();
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var id = ((Otvirani)dgDruhy.SelectedItem).OtviraniID;
            var BL = new SelbeVanine();
            // Checking use before asking means the user is only prompted for records that can
            // actually be deleted.
            if (BL.IsOtviraniUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                BL.DeleteOtvirani(id);
                LoadData();
            }
        }
    }
}
