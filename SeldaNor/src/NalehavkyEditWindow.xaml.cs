/*
 * Dialog that adds or edits one Nalehavky value. Window_Loaded pre-fills the box from the
 * nalehavka property. okButton_Click parses the number and rejects a value the engine already
 * reports as existing. Otherwise it inserts or updates through a new SelbeVanine and closes with
 * DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for NalehavkyEditWindow.xaml
    /// </summary>
    public partial class NalehavkyEditWindow : Window
    {
        /// <summary>
        /// When true, okButton_Click updates nalehavka instead of inserting, so the caller must
        /// also set nalehavka because the update reads its NalehavkaID.
        /// </summary>
        public bool EditMode = false;
        public SelbeVan.Nalehavky nalehavka { get; set; }

        public NalehavkyEditWindow()
        {
            InitializeComponent();
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {

            bool okInsert = true;
            int hodnota = int.Parse(sudHodnota.Text);

            // kontrola - zadana hodnota již existuje

            if (SelbeVan.SelbeVanine.ExistsNalehavkaHodnota(hodnota, this.nalehavka != null ? this.nalehavka.NalehavkaID : Guid.Empty))
            {
                MessageBox.Show("Hodnota osy již existuje. Zadejte jinou hodnotu.",
                    "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                okInsert = false;
            }
            else
            {
                SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();
                if (EditMode == false)
                {
                    // Insert
                    engine.AddNalehavka(hodnota);
                }
                else
                {
                    // Update
                    engine.EditNalehavka(this.nalehavka.NalehavkaID, hodnota);
                }
            }
            // A duplicate leaves the dialog open with DialogResult unset so the user can change
            // the value; only a saved value reports true to the caller.
            if (okInsert == true)
            {
                this.DialogResult = true;
                Close();
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (nalehavka != null)
            {
                sudHodnota.Text = nalehavka.Hodnota.ToString();
            }

            sudHodnota.Focus();
        }
    }
}
