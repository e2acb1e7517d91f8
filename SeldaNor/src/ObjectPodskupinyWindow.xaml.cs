/*
 * Lists Podskupiny records and lets the user add, edit or delete them, following the same pattern
 * as the Druh list: PodskupinyEditWindow is opened modally, and the list reloads when it returns
 * true. LoadData rebuilds the list from a new SelbeVanine instance each time, selects the first
 * row and toggles the edit and delete buttons.
 */
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ObjectPodskupinyWindow.xaml
    /// </summary>
    public partial class ObjectPodskupinyWindow : Window
    {
        public ObjectPodskupinyWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            var podskupiny = new SelbeVanine().GetPodskupinyList();
            // The list goes to the grid's DataContext rather than ItemsSource, so the rows shown
            // depend on the grid's binding to that context.
            dgPodskupiny.DataContext = podskupiny;
            if (podskupiny.Count > 0)
                dgPodskupiny.SelectedIndex = 0;

            // With no rows both buttons are disabled, which keeps the SelectedItem casts in
            // btEdit_Click and btDelete_Click from receiving null.
            btEdit.IsEnabled = btDelete.IsEnabled = (podskupiny.Count > 0);
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var win = new PodskupinyEditWindow() { Owner = this };
            if (win.ShowDialog().Value)
                LoadData();
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            // Edit mode passes the selected row as Podskupina for the dialog to work on.
            var win = new PodskupinyEditWindow() { Owner = this, EditMode = true, Podskupina = (Podskupiny)dgPodskupiny.SelectedItem };
            if (win.ShowDialog().Value)
                LoadData();
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var podskupinaID = ((Podskupiny)dgPodskupiny.SelectedItem).PodskupinaID;
            var eng = new SelbeVanine();
            // Podskupinu přiřazenou ke skupině nebo zákazníkovi smazat nelze.
            if (eng.IsPodskupinaUsed(podskupinaID))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // Deletion happens only after a Yes answer; the grid is then reloaded, which
                // reselects the first remaining row.
                if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    eng.DeletePodskupina(podskupinaID);
                    LoadData();
                }
            }
        }
    }
}
