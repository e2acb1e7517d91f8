/*
 * Lists all TypySestav in a grid and lets the user add, rename or delete them. Add and edit open
 * TypySestavEditWindow as a modal child and reload the grid only when it returns true, so a
 * cancelled dialog leaves the grid as it was. Every change reloads the whole list through LoadData
 * instead of updating the grid in place.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for TypySestavWindow.xaml
    /// </summary>
    public partial class TypySestavWindow : Window
    {
        public TypySestavWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            //naplnit datagrid
            SelbeVanine selbeVanine = new SelbeVanine();
            List<TypySestav> typySestav = selbeVanine.GetTypySestavList();
            this.dgTypySestav.ItemsSource = typySestav;

            // With an empty list nothing is selected and the edit and delete buttons are disabled,
            // which is what lets their handlers read SelectedItem without a null check.
            if (typySestav.Count > 0) this.dgTypySestav.SelectedIndex = 0;
            this.btEdit.IsEnabled = this.btDelete.IsEnabled = typySestav.Count > 0;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            TypySestavEditWindow typySestavEditWindow = new TypySestavEditWindow();
            typySestavEditWindow.Owner = this;
            // ShowDialog blocks until the dialog closes and yields false when it closes without
            // DialogResult being set, so reading Value does not throw here.
            if (typySestavEditWindow.ShowDialog().Value == true)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            TypySestavEditWindow typySestavEditWindow = new TypySestavEditWindow();
            typySestavEditWindow.Owner = this;
            typySestavEditWindow.EditMode = true;
            typySestavEditWindow.TypSestavy = this.dgTypySestav.SelectedItem as TypySestav;

            if (typySestavEditWindow.ShowDialog().Value == true)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid typSestavyID = (this.dgTypySestav.SelectedItem as TypySestav).TypSestavyID;

            SelbeVanine selbeVanine = new SelbeVanine();
            // A TypySestav that is still in use is refused before the confirmation appears, so the
            // user is never asked about a delete that cannot happen.
            if (selbeVanine.IsTypSestavyUsed(typSestavyID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                selbeVanine.DeleteTypSestavy(typSestavyID);
                // Reloading also reselects the first row and disables edit and delete if the last
                // item was removed.
                LoadData();
            }
        }
    }
}
