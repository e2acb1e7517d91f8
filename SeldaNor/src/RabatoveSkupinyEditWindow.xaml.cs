/*
 * A dialog for adding or editing a record made of a designation text (tbOznaceni) and a decimal
 * rate (tbRabat), saved through SelbeVanine. Before showing it, the caller sets EditMode,
 * rabatovaSkupina and RabatovaSkupina2ZakaznikID. Window_Loaded fills the fields from
 * rabatovaSkupina when editing. okButton_Click validates the input, then adds or edits through
 * SelbeVanine, or only changes the rate when a linked ID is set. DialogResult becomes true only
 * when nothing was refused.
 */
using System;
using System.Windows;
using SelbeVan;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for RabatoveSkupinyEditWindow.xaml
    /// </summary>
    public partial class RabatoveSkupinyEditWindow : Window
    {
        public bool EditMode = false;
        public RabatoveSkupiny rabatovaSkupina { get; set; }
        public Guid RabatovaSkupina2ZakaznikID { get; set; }

        public RabatoveSkupinyEditWindow()
        {
            InitializeComponent();
            // Guid.Empty marks the plain group case. Any other value switches both handlers to the
            // linked, rate-only path.
            RabatovaSkupina2ZakaznikID = Guid.Empty;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool bOK = true;

            // The first empty TextBox gets focus and the handler returns without a message, so
            // every TextBox in the window is required.
            foreach (var item in this.FindVisualChildren<TextBox>())
            {
                if (item != null)
                {
                    if (item.Text == "")
                    {
                        item.Focus();
                        return;
                    }
                }
            }

            string oznaceni = tbOznaceni.Text;
            decimal rabat;
            // Text that does not parse becomes a rate of zero rather than an error, so "abc" saves
            // as 0.0. Parsing uses the current culture, which matches the ToString used when
            // loading.
            if (!decimal.TryParse(tbRabat.Text, out rabat))
            {
                rabat = 0.0M;
            }

            // On the linked path the designation is ignored and rabatovaSkupina must already be
            // set. The in-memory Rabat changes in both modes, but EditRabatovaSkupinaZakaznik is
            // called only when EditMode is true.
            if (!RabatovaSkupina2ZakaznikID.Equals(Guid.Empty))
            {
                rabatovaSkupina.Rabat = rabat;
                if (EditMode) new SelbeVanine().EditRabatovaSkupinaZakaznik(RabatovaSkupina2ZakaznikID, rabat);
            }
            else
            {
                if (!EditMode)
                {
                    if (SelbeVanine.ExistsRabatovaSkupinaOznaceni(oznaceni))
                    {
                        MessageBox.Show("Název rabatové skupiny již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                        bOK = false;
                    }
                    else
                    {
                        new SelbeVanine().AddRabatovaSkupina(oznaceni, rabat);
                    }
                }
                else
                {
                    // Unlike the add path, the edited group's own ID is passed along with the
                    // name.
                    if (SelbeVanine.ExistsRabatovaSkupinaOznaceni(oznaceni, rabatovaSkupina.RabatovaSkupinaID))
                    {
                        MessageBox.Show("Název rabatové skupiny již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                        bOK = false;
                    }
                    else
                    {
                        new SelbeVanine().EditRabatovaSkupina(rabatovaSkupina.RabatovaSkupinaID, oznaceni, rabat);
                    }
                }
            }

            // After a duplicate-name warning the dialog stays open with the user's input intact.
            if (bOK)
            {
                DialogResult = true;
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbOznaceni.Focus();

            if(EditMode)
            {
                tbOznaceni.Text = rabatovaSkupina.Oznaceni;
                tbRabat.Text = rabatovaSkupina.Rabat.ToString();

                // For a linked record the designation cannot be changed here, so focus moves to
                // the rate.
                if (!RabatovaSkupina2ZakaznikID.Equals(Guid.Empty))
                {
                    tbOznaceni.IsReadOnly = true;
                    tbRabat.Focus();
                }
            }
        }
    }
}
