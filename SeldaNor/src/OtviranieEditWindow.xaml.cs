/*
 * Dialog that adds or changes one Otvirani record's Hodnota text. The list window sets EditMode
 * and otvirani before ShowDialog, and Window_Loaded copies Hodnota into tbNazev. On OK the name
 * must not be empty and must not already exist according to SelbeVanine. The record is then added
 * or edited, and DialogResult true closes the dialog so the owner reloads.
 */
using SelbeVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for OtviraniEditWindow.xaml
    /// </summary>
    public partial class OtviraniEditWindow : Window
    {
        public Otvirani otvirani { get; set; }
        /// <summary>
        /// True routes OK to EditOtvirani with otvirani.OtviraniID, which needs otvirani assigned;
        /// false creates a new record.
        /// </summary>
        public bool EditMode = false;

        public OtviraniEditWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool close = true;
            // Only the box named tbNazev is tested; an empty string returns focus to it and stops
            // before any save.
            foreach (var textBox in this.FindVisualChildren<TextBox>())
            {
                if ((textBox as TextBox != null) && textBox.Text == "" && textBox.Name=="tbNazev")
                {
                    textBox.Focus(); return;
                }
            }
            var name = this.tbNazev.Text;
            // When no otvirani was given, Guid.Empty is sent with the name to the existence check.
            var id = (otvirani != null) ? otvirani.OtviraniID : Guid.Empty;
            if (SelbeVanine.ExistsOtviraniHodnota(name, id))
            {
                MessageBox.Show("Hodnota otvirani již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                close = false;
            }
            else
            {
                var BL = new SelbeVanine();
                if (!EditMode)
                    BL.AddOtvirani(name);
                else
                    BL.EditOtvirani(otvirani.OtviraniID, name);
            }

            // After a duplicate warning close is false, so the dialog stays open for another
            // value.
            if (close == true)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (otvirani != null)
            {
                tbNazev.Text = otvirani.Hodnota;
            }
            tbNazev.Focus();
        }
    }
}
