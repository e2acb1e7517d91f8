/*
 * Lists the groups returned by GetSkupinyNotAssignedList for the Sestava in SestavaID and hands
 * the chosen one back through Skupina. SestavaID must be set before the window loads. The caller
 * reads Skupina after ShowDialog returns true.
 */
using SelbeVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for SkupinyListWindow.xaml
    /// </summary>
    public partial class SkupinyListWindow : Window
    {

        /// <summary>
        /// ID sestavy, ze které nejsou uvedené skupiny zobrazeny pro přidání
        /// </summary>
        public Guid SestavaID { get; set; }

        /// <summary>
        /// vybraná skupina pro přidání
        /// </summary>
        public Skupiny Skupina {get; private set;}

        public SkupinyListWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // If no row is selected, Skupina is null even though DialogResult is still true.
            Skupina = (Skupiny)dgSkupiny.SelectedItem;
            DialogResult = true;
            Close();
        }


        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves DialogResult unset, so ShowDialog returns false and Skupina keeps its
            // earlier value, which is null on a new window.
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            var list = new SelbeVanine().GetSkupinyNotAssignedList(SestavaID);

            dgSkupiny.DataContext = list;
            if (list.Count > 0)
            {
                // Preselecting the first row lets OK return a group without a click.
                dgSkupiny.SelectedIndex = 0;
            }

        }

    }
}
