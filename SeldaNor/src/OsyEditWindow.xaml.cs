/*
 * Dialog that adds or edits one Osy value. The text is checked with TryParse, then the engine is
 * asked whether the number already exists, passing the edited record's OsaID or Guid.Empty for a
 * new one. Only if it does not exist does the dialog insert or update and close with DialogResult
 * true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for OsyEditWindow.xaml
    /// </summary>
    public partial class OsyEditWindow : Window
    {
        public bool EditMode = false;
        public SelbeVan.Osy osa { get; set; }

        public OsyEditWindow()
        {
            InitializeComponent();
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {

            bool okInsert = true;
            int hodnota;
            // Non-numeric text, such as "12a" or an empty box, shows a warning and returns with
            // the dialog still open and nothing saved.
            if (!int.TryParse(sudHodnota.Text, out hodnota))
            {
                MessageBox.Show("Zadejte platnou číselnou hodnotu.",
                    "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // kontrola - zadana hodnota již existuje

            if (SelbeVan.SelbeVanine.ExistsOsaHodnota(hodnota, this.osa != null ? this.osa.OsaID : Guid.Empty))
            {
                MessageBox.Show("Hodnota osy již existuje. Zadejte jinou hodnotu.",
                    "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                okInsert = false;
            }
            else
            {
                SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();
                // EditMode true needs osa to be set by the caller, since the update reads
                // osa.OsaID.
                if (EditMode == false)
                {
                    // Insert
                    engine.AddOsa(hodnota);
                }
                else
                {
                    // Update
                    engine.EditOsa(this.osa.OsaID, hodnota);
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
            if (osa != null)
            {
                sudHodnota.Text = osa.Hodnota.ToString();
            }

            sudHodnota.Focus();
        }
    }
}
