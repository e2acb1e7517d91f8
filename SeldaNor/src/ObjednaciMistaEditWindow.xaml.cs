/*
 * Modal dialog that adds or edits an ObjednaciMista record through six text boxes. Window_Loaded
 * fills the boxes from ObjednaciMisto or clears them. okButton_Click first checks the required
 * boxes. It then asks SelbeVanine whether a matching record exists, and adds or edits only when
 * none does. Success sets DialogResult true so the owning list reloads.
 */
using SelbeVan;
using System;
using System.Windows;

namespace SeldaNor
{
    public partial class ObjednaciMistaEditWindow : Window
    {
        public ObjednaciMistaEditWindow()
        {
            InitializeComponent();
        }

        public ObjednaciMista ObjednaciMisto { get; set; }
        /// <summary>
        /// EditMode chooses EditObjednaciMisto over AddObjednaciMisto. When it is true,
        /// ObjednaciMisto must be non-null, because its ID is read on save.
        /// </summary>
        public bool EditMode = false;
        

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool allOk = true;
            foreach (var aTextBox in this.FindVisualChildren<System.Windows.Controls.TextBox>())
            {
                if (aTextBox != null && aTextBox.Text == "")
                {
                    // Only tbNazev and tbOznaceni are required. Other empty boxes are accepted and
                    // passed on as empty strings.
                    if (aTextBox.Name == "tbNazev" || aTextBox.Name == "tbOznaceni")
                    {
                        aTextBox.Focus();
                        return;
                    }
                }
            }

            string nazev = tbNazev.Text;
            string ico = tbICO.Text;
            string dic = tbDIC.Text;
            string ulice = tbUlice.Text;
            string mesto = tbMesto.Text;
            string psc = tbPSC.Text;
            // All six values are passed, with the edited record's ID, or Guid.Empty when
            // ObjednaciMisto is null. A true result shows a warning and leaves the dialog open
            // without saving.
            if (SelbeVanine.ExistsObjednaciMisto(nazev, ico, dic, ulice, mesto, psc, ObjednaciMisto != null ? ObjednaciMisto.ObjednaciMistoID : Guid.Empty))
            {
                MessageBox.Show("Název profilového systému již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                allOk = false;
            }
            else
            {
                SelbeVanine engine = new SelbeVanine();
                if (EditMode == false)
                {
                    engine.AddObjednaciMisto(nazev, ico, dic, ulice, mesto, psc);
                }
                else
                {
                    engine.EditObjednaciMisto(ObjednaciMisto.ObjednaciMistoID, nazev, ico, dic, ulice, mesto, psc);
                }
            }

            if (allOk)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine engine = new SelbeVanine();
            // Loading keys on ObjednaciMisto rather than EditMode. A set record pre-fills every
            // box; otherwise each box is cleared.
            if (ObjednaciMisto != null)
            {
                tbNazev.Text = ObjednaciMisto.Nazev;
                tbICO.Text = ObjednaciMisto.ICO;
                tbDIC.Text = ObjednaciMisto.DIC;
                tbUlice.Text = ObjednaciMisto.Ulice;
                tbMesto.Text = ObjednaciMisto.Mesto;
                tbPSC.Text = ObjednaciMisto.PSC;
            }
            else
            {
                tbNazev.Text = String.Empty;
                tbICO.Text = String.Empty;
                tbDIC.Text = String.Empty;
                tbUlice.Text = String.Empty;
                tbMesto.Text = String.Empty;
                tbPSC.Text = String.Empty;
            }
            tbNazev.Focus();
        }
    }
}
