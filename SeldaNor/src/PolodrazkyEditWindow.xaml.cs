/*
 * Dialog that adds or edits one Polodrazky record whose value is text. okButton_Click refuses an
 * empty name, checks through the engine that the name is not already taken, then inserts or
 * updates and closes with DialogResult true. Window_Loaded copies an existing value into tbNazev.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PolodrazkyEditWindow.xaml
    /// </summary>
    public partial class PolodrazkyEditWindow : Window
    {
        public bool EditMode = false;
        /// <summary>
        /// Null for a new entry; when set, its Hodnota pre-fills tbNazev and its PolodrazkaID goes
        /// to the duplicate check and the update.
        /// </summary>
        public SelbeVan.Polodrazky Polodrazka { get; set; }

        public PolodrazkyEditWindow()
        {
            InitializeComponent();
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool okInsert = true;

            // Walks every TextBox in the visual tree, but only an empty tbNazev stops the save:
            // focus moves to it and the handler returns without a message. A name made of spaces
            // is not empty and passes.
            foreach (var item in Extensions.FindVisualChildren<TextBox>(this))
            {
                if ((item != null) && (item.Text == ""))
                {
                    if (item.Name == "tbNazev")
                    {
                        item.Focus();
                        return;
                    }
                }
            }

            string nazev = tbNazev.Text;

            // kontrola - zadana hodnota již existuje

            if (SelbeVan.SelbeVanine.ExistsPolodrazkaHodnota(nazev, Polodrazka != null ? Polodrazka.PolodrazkaID : Guid.Empty))
            {
                MessageBox.Show("Hodnota polodrážky již existuje. Zadejte jinou hodnotu.",
                    "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                okInsert = false;
            }
            else
            {
                SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();
                if (EditMode == false)
                {
                    // Insert
                    engine.AddPolodrazka(nazev);
                }
                else
                {
                    // Update
                    engine.EditPolodrazka(this.Polodrazka.PolodrazkaID, nazev);
                }
            }
            if (okInsert == true)
            {
                this.DialogResult = true;
                Close();
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Polodrazka != null)
            {
                tbNazev.Text = Polodrazka.Hodnota;
            }

            tbNazev.Focus();
        }
    }
}
