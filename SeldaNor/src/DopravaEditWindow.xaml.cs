/*
 * Modal dialog that adds a Doprava record by name or renames an existing one. The list window sets
 * EditMode and doprava before showing it. Window_Loaded then pre-fills the name. okButton_Click
 * validates the input, writes through a new SelbeVanine instance and sets DialogResult true so the
 * caller reloads.
 */
using SelbeVan;
using System.Windows;

namespace SeldaNor
{
    public partial class DopravaEditWindow : Window
    {
        public DopravaEditWindow()
        {
            InitializeComponent();
        }

        public Doprava doprava { get; set; }
        /// <summary>
        /// When true, the dialog renames doprava instead of adding, so doprava must be set before
        /// the window loads.
        /// </summary>
        public bool EditMode = false;
        

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool allOk = true;
            // Any empty text box blocks saving: that box gets focus and the dialog stays open.
            foreach (var aTextBox in this.FindVisualChildren<System.Windows.Controls.TextBox>())
            {
                if (aTextBox != null && aTextBox.Text == "")
                {
                    aTextBox.Focus();
                    return;
                }
            }

            string nazev = tbNazev.Text;
            // The name-exists check runs only when adding; a rename goes straight to EditDoprava.
            if (!EditMode)
            {
                if (SelbeVanine.ExistsDopravaNazev(nazev))
                {
                    MessageBox.Show("Název dopravy již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    allOk = false;
                }
                else
                {
                    SelbeVanine engine = new SelbeVanine();
                    engine.AddDoprava(nazev);
                }
            }
            else
            {
                SelbeVanine engine = new SelbeVanine();
                engine.EditDoprava(doprava.DopravaID, nazev);
            }

            if (allOk)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (EditMode)
            {
                tbNazev.Text = doprava.Nazev;
            }
            tbNazev.Focus();
        }
    }
}
