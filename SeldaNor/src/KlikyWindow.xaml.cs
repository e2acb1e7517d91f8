/*
 * Lists the variants registered as kliky in dgKliky and lets the user add or remove them. Each
 * change reloads the grid through LoadData.
 */
using System.Windows;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for KlikyWindow.xaml - varianty vedené jako kliky
    /// </summary>
    public partial class KlikyWindow : Window
    {
        public KlikyWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var kliky = new SelbeVanine().GetVariantyKlikyList();
            dgKliky.ItemsSource = kliky;
            if (kliky.Count > 0)
                dgKliky.SelectedIndex = 0;

            // Only delete depends on rows, because it casts SelectedItem to VariantaKliky. Adding
            // is always possible.
            btDelete.IsEnabled = (kliky.Count > 0);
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
            // Varianty2KlikyListWindow přidá vybranou variantu mezi kliky sám
            var win = new Varianty2KlikyListWindow() { Owner = this };
            win.ShowDialog();
            // The list is reloaded whatever the dialog returns, because the dialog saves on its
            // own.
            LoadData();
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var variantaID = ((VariantaKliky)dgKliky.SelectedItem).VariantaID;
            var eng = new SelbeVanine();
            // klika přiřazená ke skupině se smazat nedá
            if (eng.IsVarianta2KlikaUsed(variantaID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The variant is removed only from the kliky list by its VariantaID, and the
                    // grid is then reloaded.
                    eng.DeleteVarianta2Kliky(variantaID);
                    LoadData();
                }
            }
        }
    }
}
