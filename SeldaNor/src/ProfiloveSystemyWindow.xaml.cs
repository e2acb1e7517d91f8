/*
 * Lists profile systems in a grid whose lookup columns show material, vule, osa, nalehavka and
 * polodrazka choices. LoadData fills all five column sources and then the rows from one
 * SelbeVanine instance, preselects the first row and enables edit and delete only when rows exist.
 * Add and edit go through ProfilovySystemEditWindow and reload on a true result. Delete checks
 * IsProfilovySystemUsed and asks for confirmation first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ProfiloveSystemyWindow.xaml
    /// </summary>
    public partial class ProfiloveSystemyWindow : Window
    {
        public ProfiloveSystemyWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();

            // The five column item sources are set before the rows and are refetched on every
            // LoadData call, together with the rows.
            dgProfSys_MaterialColumn.ItemsSource = engine.getMaterialyList();
            dgProfSys_VuleColumn.ItemsSource = engine.GetVuleList();
            dgProfSys_OsaColumn.ItemsSource = engine.getOsyList();
            dgProfSys_NalehavkaColumn.ItemsSource = engine.GetNalehavkyList();
            dgProfSys_PolodrazkaColumn.ItemsSource = engine.GetPolodrazkyList();

            List<SelbeVan.ProfiloveSystemy> refDruhy = engine.getProfiloveSystemyList();
            dgDruhy.ItemsSource = refDruhy;

            if (refDruhy.Count > 0)
            {
                dgDruhy.SelectedIndex = 0; 
            }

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
            ProfilovySystemEditWindow editWindow = new ProfilovySystemEditWindow();
            editWindow.Owner = this;
            if (editWindow.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            ProfilovySystemEditWindow editWindow = new ProfilovySystemEditWindow();
            editWindow.Owner = this;
            editWindow.EditMode = true;
            // EditMode and the selected record must both be set before ShowDialog, since the
            // dialog fills its fields in Window_Loaded.
            editWindow.ProfilovySystem = (SelbeVan.ProfiloveSystemy)dgDruhy.SelectedItem;
            if (editWindow.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            // The cast assumes a selected row; btDelete is enabled only while the list has rows,
            // and the first row is preselected.
            Guid id = ((SelbeVan.ProfiloveSystemy)dgDruhy.SelectedItem).ProfilovySystemID;

            SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();
            if (engine.IsProfilovySystemUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                engine.DeleteProfilovySystem(id);

                // Reloading also rebinds the column sources, so the grid and its lookups stay in
                // step.
                LoadData();
            }
        }

    }
}
