/*
 * Lists ObjednaciMista records in a grid and lets the user add, edit or delete them. Every change
 * path ends in LoadData, which re-queries the engine and rebinds the grid. The edit dialog is
 * opened modally with this window as owner, and its result decides whether to refresh.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SeldaNor
{
    public partial class ObjednaciMistaWindow : Window
    {
        public ObjednaciMistaWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            SelbeVanine engine = new SelbeVanine();
            List<ObjednaciMista> l = engine.GetObjednaciMistaList();
            dgObjednaciMista.ItemsSource = l;
            if (l.Count > 0)
            {
                dgObjednaciMista.SelectedIndex = 0;
            }
            // With an empty list both buttons are disabled. Otherwise row 0 is selected, so the
            // Edit and Delete handlers have an item to cast.
            btEdit.IsEnabled = btDelete.IsEnabled = l.Count > 0;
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
            ObjednaciMistaEditWindow new_window = new ObjednaciMistaEditWindow
            {
                Owner = this
            };
            // A dialog closed without saving returns false, so the grid is left as it was.
            if ((bool)new_window.ShowDialog() == true)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            ObjednaciMistaEditWindow new_window = new ObjednaciMistaEditWindow
            {
                Owner = this,
                EditMode = true,
                ObjednaciMisto = (ObjednaciMista)dgObjednaciMista.SelectedItem
            };
            if ((bool)new_window.ShowDialog() == true)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid objednaciMistoID = ((ObjednaciMista)dgObjednaciMista.SelectedItem).ObjednaciMistoID;
            SelbeVanine engine = new SelbeVanine();
            // The usage check comes before the confirmation, so a referenced record is never
            // offered for deletion.
            if (engine.IsObjednaciMistoUsed(objednaciMistoID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                engine.DeleteObjednaciMisto(objednaciMistoID);
                LoadData();
            }
        }
    }
}
