/*
 * Dialog for adding or changing one Dorny record's integer value. The owning list window sets
 * EditMode and Dorn before showing it. Window_Loaded copies Dorn.Hodnota into the text box.
 * okButton_Click parses the text, checks for a duplicate value through SelbeVanine, then adds or
 * edits and closes with DialogResult true, so the caller reloads its grid.
 */
using SelbeVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DornyEditWindow.xaml
    /// </summary>
    public partial class DornyEditWindow : Window
    {
        public Dorny Dorn { get; set; }
        /// <summary>
        /// When true, the OK handler calls EditDorn with Dorn.DornID, so Dorn must be set before
        /// the dialog is shown; when false, a new record is added.
        /// </summary>
        public bool EditMode = false;

        public DornyEditWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool close = true;
            int hodnota;
            // Input that is not a whole number, such as "12a", only moves focus back to the box;
            // no message is shown and the dialog stays open.
            if (!int.TryParse(sudHodnota.Text, out hodnota))
            {
                sudHodnota.Focus(); return;
            }
            // With no Dorn set, as when adding, Guid.Empty is passed to the duplicate check with
            // the parsed value.
            var id = (Dorn != null) ? Dorn.DornID : Guid.Empty;
            if (SelbeVanine.ExistsDornHodnota(hodnota, id))
            {
                MessageBox.Show("Hodnota dornu již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                close = false;
            }
            else
            {
                var BL = new SelbeVanine();
                if (!EditMode)
                    BL.AddDorn(hodnota);
                else
                    BL.EditDorn(Dorn.DornID, hodnota);
            }

            // Reached with close still true only after a save; after a duplicate warning the
            // dialog stays open so the user can enter another value.
            if (close == true)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (Dorn != null)
            {
                sudHodnota.Text = Dorn.Hodnota.ToString();
            }
            sudHodnota.Focus();
        }
    }
}
