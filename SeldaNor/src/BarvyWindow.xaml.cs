/*
 * Editor for the colour list. LoadData reads every colour through SelbeVanine into dgBarvy, and
 * each add, edit or confirmed delete calls it again so the grid shows what is stored. Names are
 * typed in InputWindow and checked for duplicates before saving. A colour that is still in use
 * cannot be deleted.
 */
using System;
using System.Windows;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for BarvyWindow.xaml
    /// </summary>
    public partial class BarvyWindow : Window
    {
        public BarvyWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var barvy = new SelbeVanine().GetBarvyList();
            dgBarvy.ItemsSource = barvy;
            // Selecting the first row gives the edit and delete handlers a SelectedItem to cast to
            // Barvy.
            if (barvy.Count > 0)
                dgBarvy.SelectedIndex = 0;

            // With an empty list both buttons stay disabled, because their handlers read
            // SelectedItem as Barvy.
            btEdit.IsEnabled = btDelete.IsEnabled = (barvy.Count > 0);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Název se zadává v InputWindow; prázdný název InputWindow nevrátí.
        /// </summary>
        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var win = new InputWindow() { Owner = this, Title = "Barva" };
            if (win.ShowDialog() == true)
            {
                // A duplicate name only shows a warning. Nothing is saved and the dialog does not
                // open again.
                if (SelbeVanine.ExistsBarvaNazev(win.tbValue.Text))
                {
                    MessageBox.Show("Název barvy již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    new SelbeVanine().AddBarva(win.tbValue.Text);
                    LoadData();
                }
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            var barva = (Barvy)dgBarvy.SelectedItem;
            // Nazev fills the dialog with the current name, so the user edits it rather than
            // retyping it.
            var win = new InputWindow() { Owner = this, Title = "Barva", Nazev = barva.Nazev };
            if (win.ShowDialog() == true)
            {
                // vlastní název (i jinak velkými písmeny) není duplicita
                if (!string.Equals(win.tbValue.Text, barva.Nazev, StringComparison.CurrentCultureIgnoreCase) && SelbeVanine.ExistsBarvaNazev(win.tbValue.Text))
                {
                    MessageBox.Show("Název barvy již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    new SelbeVanine().EditBarva(barva.BarvaID, win.tbValue.Text);
                    LoadData();
                }
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var barvaID = ((Barvy)dgBarvy.SelectedItem).BarvaID;
            var eng = new SelbeVanine();
            // Usage is checked before asking, so a colour in use never reaches the Yes/No
            // question.
            if (eng.IsBarvaUsed(barvaID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The delete uses the same SelbeVanine instance that checked usage, and the
                    // grid is reloaded afterwards.
                    eng.DeleteBarva(barvaID);
                    LoadData();
                }
            }
        }
    }
}
