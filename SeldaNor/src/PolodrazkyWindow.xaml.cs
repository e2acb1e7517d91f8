/*
 * Maintenance list for Polodrazky records. LoadData rebinds the grid to a freshly fetched list,
 * PolodrazkyEditWindow handles add and edit, and delete is guarded by a usage check and a yes/no
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PolodrazkyWindow.xaml
    /// </summary>
    public partial class PolodrazkyWindow : Window
    {
        public PolodrazkyWindow()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Called on load and after every successful change; replacing ItemsSource with a new list
        /// is what makes the grid show the new or changed rows.
        /// </summary>
        private void LoadData()
        {
            List<SelbeVan.Polodrazky> refDruhy = new SelbeVan.SelbeVanine().GetPolodrazkyList();
            dgDruhy.ItemsSource = refDruhy;

            if (refDruhy.Count > 0)
            {
                dgDruhy.SelectedIndex = 0;
            }

            // With an empty list both buttons are disabled, which keeps the SelectedItem casts in
            // edit and delete from getting null.
            btEdit.IsEnabled = btDelete.IsEnabled = refDruhy.Count > 0;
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
            PolodrazkyEditWindow polodrazkaWindow = new PolodrazkyEditWindow();
            polodrazkaWindow.Owner = this;
            if (polodrazkaWindow.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            PolodrazkyEditWindow polodrazkaWindow = new PolodrazkyEditWindow();
            polodrazkaWindow.Owner = this;
            polodrazkaWindow.EditMode = true;
            // The selected row object itself is handed to the dialog, which reads its ID and
            // value.
            polodrazkaWindow.Polodrazka = (SelbeVan.Polodrazky)dgDruhy.SelectedItem;
            if (polodrazkaWindow.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid id = ((SelbeVan.Polodrazky)dgDruhy.SelectedItem).PolodrazkaID;

            SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();
            if (engine.IsPolodrazkaUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Only reached when the engine reports the record unused and the user answered
                // Yes.
                engine.DeletePolodrazka(id);

                LoadData();
            }
        }
    }
}
