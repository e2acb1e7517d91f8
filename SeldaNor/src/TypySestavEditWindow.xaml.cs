/*
 * Dialog that adds a new TypySestav by name or, when EditMode is set, renames the one in
 * TypSestavy, which the caller must then set before showing the window. Closing with DialogResult
 * true tells the caller that a write happened.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;


namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for TypySestavEditWindow.xaml
    /// </summary>
    public partial class TypySestavEditWindow : Window
    {
        public TypySestavEditWindow()
        {
            InitializeComponent();
        }

        public TypySestav TypSestavy { get; set; }
        public bool EditMode;

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool zapsat = true;
            // Any empty TextBox anywhere in the window blocks saving; the first one found gets
            // focus and the dialog stays open.
            IEnumerable<TextBox> textBox = Extensions.FindVisualChildren<TextBox>(this);
            foreach (var tb in textBox)
            {
                if (tb != null && tb.Text == "")
                {
                    tb.Focus();
                    return;
                }
            }

            var nazev = tbNazev.Text;

            if (!this.EditMode)
            {
                // Only a new name is checked against existing names; a rename in edit mode goes
                // straight to EditTypSestavy.
                if (SelbeVanine.ExistsTypSestavyNazev(nazev))
                {
                    MessageBox.Show("Název typu sestavy již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Leaving zapsat false keeps the dialog open so the user can enter a different
                    // name.
                    zapsat = false;
                }
                else
                {
                    SelbeVanine selbeVanine = new SelbeVanine();
                    selbeVanine.AddTypSestavy(nazev);
                }
            }
            else
            {
                SelbeVanine selbeVanine = new SelbeVanine();
                selbeVanine.EditTypSestavy(TypSestavy.TypSestavyID, nazev);
            }
            if (zapsat)
            {
                DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.EditMode)
            {
                this.tbNazev.Text = this.TypSestavy.Nazev;
            }
            this.tbNazev.Focus();
        }
    }
}
