/*
 * Lists SadyDilu records in a grid with add, edit and delete actions. LoadData fetches the list
 * from SelbeVanine, binds it, selects the first row and sets the button states. Add and edit open
 * SadyDiluEditWindow modally and refresh only on a true dialog result. Delete is guarded by a
 * usage check and a Yes/No prompt.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SeldaNor
{
    public partial class SadyDiluWindow : Window
    {
        public SadyDiluWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            SelbeVanine engine = new SelbeVanine();
            List<SadyDilu> l = engine.GetSadyDiluList();
            dgSadyDilu.ItemsSource = l;
            if (l.Count > 0)
            {
                dgSadyDilu.SelectedIndex = 0;
            }
            // Edit and Delete stay disabled for an empty list, because both handlers cast
            // SelectedItem.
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
            SadyDiluEditWindow new_window = new SadyDiluEditWindow
            {
                Owner = this
            };
            // Casting bool? to bool assumes ShowDialog returned a value. The reload happens only
            // for true.
            if ((bool)new_window.ShowDialog() == true)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            SadyDiluEditWindow new_window = new SadyDiluEditWindow
            {
                Owner = this,
                EditMode = true,
                SadaDilu = (SadyDilu)dgSadyDilu.SelectedItem
            };
            if ((bool)new_window.ShowDialog() == true)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid sadaDiluID = ((SadyDilu)dgSadyDilu.SelectedItem).SadaDiluID;
            SelbeVanine engine = new SelbeVanine();
            // A record reported as used is kept and the method returns. Only an unused one reaches
            // the prompt, then DeleteSadaDilu and a reload.
            if (engine.IsSadaDiluUsed(sadaDiluID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                engine.DeleteSadaDilu(sadaDiluID);
                LoadData();
            }
        }
    }
}
