/*
 * Shows Doprava records in a grid and manages them with Add, Edit and Delete buttons. LoadData is
 * the one refresh path. It rebinds the grid from the engine on load, after an add or edit dialog
 * that reports success, and after a confirmed delete.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SeldaNor
{
    public partial class DopravyWindow : Window
    {
        public DopravyWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            SelbeVanine engine = new SelbeVanine();
            List<Doprava> l = engine.GetDopravyList();
            // A fresh list is fetched and bound on every call, so rows changed by a dialog appear
            // without patching the old list.
            dgDopravy.ItemsSource = l;
            if (l.Count > 0)
            {
                dgDopravy.SelectedIndex = 0;
            }
            // Edit and Delete are enabled only when rows exist. The first row is selected at the
            // same time, so a row is selected when these buttons become usable.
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
            DopravaEditWindow new_window = new DopravaEditWindow
            {
                Owner = this
            };
            // ShowDialog returns bool?. The grid reloads only when the dialog set DialogResult to
            // true after saving.
            if ((bool)new_window.ShowDialog() == true)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            DopravaEditWindow new_window = new DopravaEditWindow
            {
                Owner = this,
                EditMode = true,
                doprava = (Doprava)dgDopravy.SelectedItem
            };
            if ((bool)new_window.ShowDialog() == true)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid dopravaID = ((Doprava)dgDopravy.SelectedItem).DopravaID;
            SelbeVanine engine = new SelbeVanine();
            // A record still in use is refused before any prompt. Otherwise the user must answer
            // Yes before DeleteDoprava runs and the grid reloads.
            if (engine.IsDopravaUsed(dopravaID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                engine.DeleteDoprava(dopravaID);
                LoadData();
            }
        }
    }
}
