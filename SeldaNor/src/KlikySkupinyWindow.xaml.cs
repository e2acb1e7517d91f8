/*
 * Lists the handle-variant-to-group pairings of one group (Skupina) in a grid and lets the user
 * add, edit or delete them. Skupina and ReadOnly must be set before the window loads, since
 * Window_Loaded reads them, and ReadOnly hides all three buttons. Add and edit open
 * KlikySkupinyEditWindow as a modal dialog and reload the grid only when it returns true.
 * ReloadData refreshes both the grid and the state of the Edit and Delete buttons.
 */
using System;
using System.Windows;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for KlikySkupinyWindow.xaml
    /// </summary>
    public partial class KlikySkupinyWindow : Window
    {
        /// <summary>
        /// skupina oceneni
        /// </summary>
        public Guid Skupina { get; set; }

        /// <summary>
        /// true - readonly
        /// </summary>
        public bool ReadOnly { get; set; }

        public KlikySkupinyWindow()
        {
            InitializeComponent();

            ReadOnly = false;
        }

        /// <summary>
        /// nacitam data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ReadOnly is read only here, so setting it after load leaves the buttons visible.
            if (ReadOnly)
            {
                btAdd.Visibility = btEdit.Visibility = btDelete.Visibility = Visibility.Collapsed;
            }

            ReloadData();
        }

        /// <summary>
        /// reload dat
        /// </summary>
        private void ReloadData()
        {
            SelbeVanine db = new SelbeVanine();
            var data = db.GetVariantyKliky2Skupiny(Skupina);
            dgKliky.ItemsSource = data;

            // Edit and Delete cast dgKliky.SelectedValue to Guid, so they stay disabled on an
            // empty grid, and selecting row 0 below gives them a row to act on.
            btEdit.IsEnabled = btDelete.IsEnabled = (data.Count > 0);

            if (data.Count > 0)
            {
                dgKliky.SelectedIndex = 0;
            }
        }

        #region EVENTS
        /// <summary>
        /// přidání dvojice kliky - skupina zakazníků
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            KlikySkupinyEditWindow kWindow = new KlikySkupinyEditWindow()
            {
                Owner = this,
                SkupinaID = this.Skupina
            };

            bool? w = kWindow.ShowDialog();

            // The editor sets DialogResult to true only after saving, so a cancelled dialog skips
            // the reload.
            if (w.HasValue && w.Value == true)
            {
                ReloadData();
            }
        }

        /// <summary>
        /// editace dvojice
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            // With EditMode true, the editor loads the record by VariantaKliky2SkupinyID instead
            // of selecting its first entries.
            KlikySkupinyEditWindow kWindow = new KlikySkupinyEditWindow()
            {
                Owner = this,
                EditMode = true,
                SkupinaID = this.Skupina,
                VariantaKliky2SkupinyID = (Guid)dgKliky.SelectedValue
            };

            bool? w = kWindow.ShowDialog();

            if (w.HasValue && w.Value == true)
            {
                ReloadData();
            }
        }

        /// <summary>
        /// smazání dvojice
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            SelbeVanine db = new SelbeVanine();
            Guid variantaKlikySkupiny = (Guid)dgKliky.SelectedValue;
            // A default pairing can be deleted only as the last row: with 3 rows and the selected
            // one default, the warning shows; with 1 row it is deleted.
            if ((db.IsVariantyKlikyDefault(variantaKlikySkupiny) && dgKliky.Items.Count > 1))
            {
                MessageBox.Show("Položka je označena jako defaultní. Před smazáním nejprve označte jinou defaultní položku.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                db.DeleteVariantyKliky2Skupiny(variantaKlikySkupiny);
                ReloadData();
            }
        }
        #endregion
    }
}
