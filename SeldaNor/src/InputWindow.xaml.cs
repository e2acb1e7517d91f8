/*
 * Modal prompt for one value of the property identified by VlastnostID, prefilled with Nazev. OK
 * accepts a non-empty value that either equals Nazev or does not yet exist for that property.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for InputWindow.xaml
    /// </summary>
    public partial class InputWindow : Window
    {
        public Guid VlastnostID { get; set; }

        public string Nazev { get; set; }

        public InputWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            var valid = true;

            if (string.IsNullOrEmpty(tbValue.Text))
            {
                tbValue.Focus();
                valid = false;
            }
            // The existence lookup runs only when the text differs from Nazev: keeping "Red" as
            // "Red" is accepted at once, while changing it to "Blue" asks ExistsVlastnostEnum
            // first; a null Nazev always triggers the lookup, since CompareTo(null) is non-zero.
            if (valid && tbValue.Text.CompareTo(Nazev) != 0)
            {
                if (SelbeVan.SelbeVanine.ExistsVlastnostEnum(VlastnostID, tbValue.Text))
                {
                    MessageBox.Show("Hodnota vlastnosti již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    valid = false;
                }
            }

            if (valid)
            {
                DialogResult = true;
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbValue.Text = Nazev;
            tbValue.Focus();
        }
    }
}
