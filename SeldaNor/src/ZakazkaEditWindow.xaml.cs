/*
 * Creates a new order or edits an existing one. The caller sets Uzivatel, EditMode and, for
 * editing, zakazka before showing the window. On load it fills the customer picker with the user's
 * customers and sets a due date two days ahead; in edit mode it then copies in the stored values.
 * Choosing a customer reloads that customer's allowed profile systems and picks one. OK checks the
 * name, the due date, name uniqueness and both selections in turn. It then calls AddZakazka or
 * EditZakazka, and sets DialogResult true only if no check failed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ZakazkaEditWindow.xaml
    /// </summary>
    public partial class ZakazkaEditWindow : Window
    {
        #region propereties
        /// <summary>
        /// Decides whether Window_Loaded copies values from zakazka and whether OK calls
        /// EditZakazka or AddZakazka.
        /// </summary>
        public bool EditMode;
        public Zakaznici Zakaznik { get; set; }
        /// <summary>
        /// The constructor replaces this with an empty Zakazky, so an order to edit must be
        /// assigned after construction.
        /// </summary>
        public Zakazky zakazka { get; set; }
        public Guid Uzivatel { get; set; }
        /// <summary>
        /// Taken as DateTime.Now on load and sent only by AddZakazka; EditZakazka receives no
        /// creation date.
        /// </summary>
        protected DateTime DatumVytvoreni { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ZakazkaEditWindow()
        {
            InitializeComponent();
            zakazka = new Zakazky();
        }

        #endregion

        #region Event handlers

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine kovo = new SelbeVanine();
            var zakazniciList = kovo.GetZakazniciList(Uzivatel);

            ucZakaznik.Data = zakazniciList.ToArray();
            ucZakaznik.DisplayDataName = "Nazev";
            ucZakaznik.DataIndex = "CisloOdberatele";
            // The first customer becomes the default selection; edit mode replaces it below.
            var sZakaznik = zakazniciList == null ? null : zakazniciList.FirstOrDefault();
            if (sZakaznik != null)
            {
                ucZakaznik.SelectedItem = sZakaznik;
            }

            ucProfil.DisplayDataName = "Nazev";
            ucProfil.DataIndex = "Oznaceni";

            // Two whole days ahead at the same time of day, so an order created at 9:30 defaults
            // to 9:30 two days later.
            TimeSpan dodaniZakazky = new TimeSpan(2, 0, 0, 0);
            DatumVytvoreni = DateTime.Now;
            tbDatumVytvoreni.Text = DatumVytvoreni.ToShortDateString();
            dtpTermin.Value = DatumVytvoreni + dodaniZakazky;

            if (EditMode)
            {
                tbNazev.Text = zakazka.Oznaceni;
                tbPoznamka.Text = zakazka.Poznamka;
                dtpTermin.Value = zakazka.DatumDodani;
                tbDatumVytvoreni.Text = zakazka.DatumVytvoreni.ToShortDateString();
                // The stored customer and profile are found by ID in the freshly loaded lists; if
                // the ID is absent, the selection becomes null.
                ucZakaznik.SelectedItem = zakazniciList.Where(z => z.ZakaznikID.Equals(zakazka.Zakaznik)).FirstOrDefault();
                var profily = kovo.GetPovoleneProfiloveSystemy(zakazka.Zakaznik);
                ucProfil.SelectedItem = profily.Where(p => p.ProfilovySystemID.Equals(zakazka.ProfilovySystem)).FirstOrDefault();

            }
            tbNazev.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool valid = true;

            // An empty box stops saving only when it is tbNazev or dtpTermin; it just takes focus,
            // with no message.
            foreach (TextBox item in this.FindVisualChildren<TextBox>())
            {
                if (item != null && item.Text == "")
                {
                    if (item.Name != "tbNazev" && item.Name != "dtpTermin")
                        continue;
                    item.Focus();
                    return;
                }
                if (item.Name == "tbNazev")
                {
                    // The order name must pass IsValidFileName, or a warning is shown.
                    if (!SelbeVanine.IsValidFileName(item.Text))
                    {
                        MessageBox.Show("Označení zakázky obsahuje nepřípustné znaky.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                        item.Focus();
                        return;
                    }
                }
            }

            // The due date is required even if its text check passed.
            if (!dtpTermin.Value.HasValue)
            {
                dtpTermin.Focus();
                return;
            }

            string oznaceni = tbNazev.Text;

            // Uniqueness is checked with the order's own ID as well as the name; a match keeps the
            // dialog open.
            bool exists = SelbeVanine.ExistsZakazkaHodnota(oznaceni, zakazka.ZakazkaID);
            if (exists)
            {
                MessageBox.Show("Označení zakázky již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                valid = false;
            }
            else
            {
                // Customer is checked before profile, so only the first missing selection is
                // reported.
                if (ucZakaznik.SelectedItem == null)
                {
                    MessageBox.Show("Není vybrán zákazník. Zvolte zákazníka.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    valid = false;
                }
                else if (ucProfil.SelectedItem == null)
                {
                    MessageBox.Show("Není vybrán profilový systém. Zvolte profilový systém.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    valid = false;
                }
                else
                {
                    SelbeVanine kovo = new SelbeVanine();
                    if (!EditMode)
                    {
                        DateTime dodani = dtpTermin.Value.Value;
                        kovo.AddZakazka(oznaceni, dodani, DatumVytvoreni, tbPoznamka.Text, ((ProfiloveSystemy)ucProfil.SelectedItem).ProfilovySystemID, ((Zakaznici)ucZakaznik.SelectedItem).ZakaznikID, Uzivatel);
                    }
                    else
                    {
                        kovo.EditZakazka(zakazka.ZakazkaID, oznaceni, dtpTermin.Value.Value, tbPoznamka.Text, ((ProfiloveSystemy)ucProfil.SelectedItem).ProfilovySystemID, ((Zakaznici)ucZakaznik.SelectedItem).ZakaznikID);
                    }
                }
            }

            // After any warning the dialog stays open and nothing was saved.
            if (valid)
            {
                this.DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Each customer change reloads the allowed profile systems before a profile is chosen.
        /// </summary>
        private void ucZakaznik_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var zakaznik = ucZakaznik.SelectedItem as Zakaznici;
            if (zakaznik != null)
            {
                SelbeVanine kovo = new SelbeVanine();
                var profilList = kovo.GetPovoleneProfiloveSystemy(zakaznik.ZakaznikID);
                ucProfil.Data = profilList.ToArray();
                ucProfil.UpdateData();
                if (profilList.Count > 0)
                {
                    ProfiloveSystemy firstProfil = profilList.FirstOrDefault();
                    // Looks for the order's stored profile; this result is used only in edit mode.
                    firstProfil = profilList.Where(p => p.ProfilovySystemID.Equals(zakazka.ProfilovySystem)).FirstOrDefault();
                    DefaultPoziceZakazek2Zakaznici defPo = kovo.GetDefaultPoziceZakazek(zakaznik.ZakaznikID);
                    if (EditMode)
                    {
                        ucProfil.SelectedItem = firstProfil;
                    }
                    else
                    {
                        // For a new order, picks the customer's default profile if one exists,
                        // otherwise the first allowed one; a default not in the list gives null.
                        ucProfil.SelectedItem = defPo == null ? profilList.FirstOrDefault() : profilList.FirstOrDefault(f => f.ProfilovySystemID.Equals(defPo.ProfilovySystem));
                        ucProfil.UpdateData();
                    }
                }
            }
        }
        #endregion
    }
}
