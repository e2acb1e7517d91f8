/*
 * Shows accessory records (vw_Doplnky) in a grid with customer and type lookup columns, and lets
 * the user add, edit or delete them. The constructor builds both lookup lists once. LoadData binds
 * them to the columns and reloads the rows each time the window loads or a change succeeds. Add
 * and edit open DoplnkyEditWindow modally and reload only when it returns true. Delete asks for
 * confirmation, deletes by the grid's selected value and reloads.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DoplnkyWindow.xaml
    /// </summary>
    public partial class DoplnkyWindow : Window
    {
        public List<DoplnkyEditWindow.TypDoplnku> tdlist;
        /// <summary>
        /// Customer lookup for the grid column; the first entry is a placeholder with Guid.Empty id
        /// and name "[-]", followed by the customers from the engine.
        /// </summary>
        public List<Zakaznici> zlist;
        public DoplnkyWindow()
        {
            InitializeComponent();
            using (SelbeVanine engine = new SelbeVanine())
            {
                zlist = new List<Zakaznici>();
                zlist.Add(new Zakaznici() { ZakaznikID = Guid.Empty, Nazev = "[-]", CisloOdberatele = 0 });
                zlist.AddRange(engine.GetZakazniciList());

                tdlist = new List<DoplnkyEditWindow.TypDoplnku>();
                // Type values 0 and 1 are also built in DoplnkyEditWindow.Window_Loaded, so the
                // two lists must stay in step for the column to show the same names.
                tdlist.Add(new DoplnkyEditWindow.TypDoplnku() { Val = 0, Nazev = "Jiný" });
                tdlist.Add(new DoplnkyEditWindow.TypDoplnku() { Val = 1, Nazev = "Krytka" });
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }
        /// <summary>
        /// Načti data z databáze do Datagridu
        /// </summary>
        private void LoadData()
        {
            using (SelbeVanine engine = new SelbeVanine())
            {
                // Lookup sources are reassigned on every reload, but the lists themselves are
                // built only once in the constructor.
                dgDoplnky_ZakazniciColumn.ItemsSource = zlist;
                dgDoplnky_TypColumn.ItemsSource = tdlist;

                var doplnkyList = engine.GetVWDoplnkyList();

                dgDoplnky.ItemsSource = doplnkyList;
                dgDoplnky.SelectedIndex = 0;

                // Delete is enabled only when rows exist; edit has no toggle here because its
                // handler checks SelectedItem itself.
                btDeleteDoplnek.IsEnabled = doplnkyList.Count > 0;
            }
        }
        /// <summary>
        /// Zavři
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void btAddDoplnek_Click(object sender, RoutedEventArgs e)
        {
            DoplnkyEditWindow window = new DoplnkyEditWindow();
            window.Owner = this; //window navazuje na toto
            var dlgResult = window.ShowDialog();

            // ShowDialog returns bool?; only an explicit true, set by the edit window's OK,
            // reloads, while cancelling or closing leaves the grid as is.
            if (dlgResult.HasValue && dlgResult.Value)
            {
                LoadData();
            }
        }

        private void btEditDoplnek_Click(object sender, RoutedEventArgs e)
        {
            if (dgDoplnky.SelectedItem == null)
                return;
            DoplnkyEditWindow window = new DoplnkyEditWindow();
            window.Owner = this; //window navazuje na toto
            // EditMode and Doplnek must be set before ShowDialog, because the edit window reads
            // them in its Window_Loaded.
            window.EditMode = true;
            window.Doplnek = (vw_Doplnky)dgDoplnky.SelectedItem;
            var dlgResult = window.ShowDialog();

            if (dlgResult.HasValue && dlgResult.Value)
            {
                LoadData();
            }
        }

        private void btDeleteDoplnek_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování",MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                SelbeVanine engine = new SelbeVanine();

                // Relies on the grid's SelectedValue holding the selected row's Guid id.
                Guid doplnekID = (Guid)dgDoplnky.SelectedValue;
                engine.DeleteDoplnek(doplnekID);

                LoadData();
            }
        }
    }
}
