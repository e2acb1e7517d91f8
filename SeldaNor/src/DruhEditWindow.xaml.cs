/*
 * Dialog that creates a new Druh name or renames an existing one. The caller sets EditMode and,
 * for editing, the druh record before showing it. Window_Loaded copies that record's Nazev into
 * tbNazev. okButton_Click validates the input and writes it through a new SelbeVanine instance,
 * setting DialogResult true only after the save.
 */
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DruhEditWindow.xaml
    /// </summary>
    public partial class DruhEditWindow : Window
    {
        public Druh druh { get; set; }
        public bool EditMode;

        public DruhEditWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            var valid = true;
            // Any empty TextBox in the window takes focus and ends the click, so the dialog stays
            // open with DialogResult unset.
            foreach (TextBox tb in WpfExtensions.Extensions.FindVisualChildren<TextBox>(this))
            {
                if ((tb != null) && tb.Text == "")
                {
                    tb.Focus();
                    return;
                }
            }
            var txt = tbNazev.Text;

            if (EditMode == false)
            {
                // The duplicate lookup runs only for new names; on a clash valid becomes false, so
                // the dialog stays open for another try.
                if (SelbeVanine.ExistsDruhNazev(txt))
                {
                    MessageBox.Show("Název druhu již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    valid = false;
                }
                else
                {
                    var eng = new SelbeVan.SelbeVanine();
                    eng.AddDruh(txt);
                }
            }
            else
            {
                var eng = new SelbeVan.SelbeVanine();
                    eng.EditDruh(druh.DruhID, txt);
            }

            if (valid)
            {
                DialogResult = true;
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // EditMode requires druh to be set beforehand, because its Nazev is read here.
            if (EditMode)
            {
                tbNazev.Text = druh.Nazev;
            }
            tbNazev.Focus();
        }
    }
}
