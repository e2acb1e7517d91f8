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

        /// <summary>
        /// The grid's ItemsSource is bound to its DataContext, so setting DataContext is what fills
        /// it. Columns are generated from the item properties.
        /// </summary>
        private void LoadData()
        {
            var podskupiny = new SelbeVanine().GetPodskupinyList();
            dgPodskupiny.DataContext = podskupiny;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var win = new PodskupinyEditWindow() { Owner = this };
            // The list reloads only when the edit dialog returns true, not after Storno.
            if (win.ShowDialog().Value)
                LoadData();
        }
    }
}
