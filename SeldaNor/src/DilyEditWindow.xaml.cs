/*
 * Edits one part (Dily) in a dialog, either creating a new one or changing the one the caller
 * passes in. The caller sets Dil and EditMode before the window loads, and Window_Loaded fills the
 * three combo boxes and the text boxes from them. okButton_Click checks the required fields and
 * the uniqueness of the part's marking, then calls AddDil or EditDil on SelbeVanine and clears the
 * FileCache. The dialog closes with DialogResult true only after a successful write. Changing the
 * unit combo copies its abbreviation into the unit-of-measure text box.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DilyEditWindow.xaml
    /// </summary>
    public partial class DilyEditWindow : Window
    {
        public Dily Dil { get; set; }
        /// <summary>
        /// Read in Window_Loaded and okButton_Click, so it must be set before the window is shown.
        /// </summary>
        public bool EditMode;

        public DilyEditWindow()
        {
            InitializeComponent();
            EditMode = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine ke = new SelbeVanine();
            // load collection druh
            Druh d = new Druh();
            // A placeholder with Guid.Empty is put first so that "no kind" can be selected and
            // matches a stored value of Guid.Empty.
            d.DruhID = Guid.Empty;
            d.Nazev = "[-]";
            List<Druh> druhy = new List<Druh>();
            druhy.Add(d);
            druhy.AddRange(ke.getDruhyList());
            // load collection rabatove skupiny
            RabatoveSkupiny rs = new RabatoveSkupiny();
            rs.RabatovaSkupinaID = Guid.Empty;
            rs.Oznaceni = "[-]";
            List<RabatoveSkupiny> rabatSkup = new List<RabatoveSkupiny>();
            rabatSkup.Add(rs);
            rabatSkup.AddRange(ke.GetRabatoveSkupinyList());
            // load collection jednotek
            Jednotky j = new Jednotky();
            // Units get no placeholder, so a unit is always chosen from the database list.
            List<Jednotky> jednotky = ke.GetJednotky();

            cbDruh.ItemsSource = druhy;
            cbDruh.SelectedValuePath = "DruhID";
            cbDruh.DisplayMemberPath = "Nazev";

            cbRabatovaSkupina.ItemsSource = rabatSkup;
            cbRabatovaSkupina.SelectedValuePath = "RabatovaSkupinaID";
            cbRabatovaSkupina.DisplayMemberPath = "Oznaceni";

            cbJednotka.ItemsSource = jednotky;
            cbJednotka.SelectedValuePath = "JednotkaID";
            cbJednotka.DisplayMemberPath = "Zkratka";

            if (!EditMode)
            {
                Dil = new Dily();
                cbDruh.SelectedIndex = 0;
                cbRabatovaSkupina.SelectedIndex = 0;
                tbMnozstvi.Text = "1";
                // Selecting by index raises cbJednotka_SelectionChanged, which also fills
                // tbMerJednotka with that unit's abbreviation.
                cbJednotka.SelectedIndex = 2; //ks
            }
            else // Editmode TRUE
            {
                tbCena.Text = Dil.Cena.ToString("0.00");
                tbHmotnost.Text = Dil.Hmotnost.ToString();
                tbMerJednotka.Text = Dil.MernaJednotka;
                tbNazev.Text = Dil.Nazev;
                tbOznaceni.Text = Dil.Oznaceni;
                // A null quantity leaves the box empty instead of showing a number.
                tbMnozstvi.Text = (Dil.Mnozstvi != null) ? Dil.Mnozstvi.ToString() : string.Empty;

                // A null kind falls back to Guid.Empty, which selects the "[-]" placeholder added
                // above.
                cbDruh.SelectedValue = (Dil.Druh != null) ? Dil.Druh : Guid.Empty;
                cbRabatovaSkupina.SelectedValue = (Dil.RabatovaSkupina != null) ? Dil.RabatovaSkupina : Guid.Empty;
                // Setting the unit raises SelectionChanged, which overwrites the unit-of-measure
                // text, so the stored text is set again afterwards.
                cbJednotka.SelectedValue = Dil.Jednotka;
                tbMerJednotka.Text = Dil.MernaJednotka;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool ok = true;
            //Check for textbox empty
            foreach (var tb in Extensions.FindVisualChildren<TextBox>(this))
            {
                // Only the name, price and weight boxes are required. Other empty boxes pass, and
                // the first required empty box found gets the focus.
                if (tb != null && tb.Text == "")
                {
                    if (tb.Name == "tbNazev" || tb.Name == "tbCena" || tb.Name == "tbHmotnost")
                    {
                        tb.Focus();
                        return;
                    }
                }
            }

            //All parameters are valid - WriteData
            string oznaceni = tbOznaceni.Text;
            string nazev = tbNazev.Text;
            Guid rabatSkupinaID = (Guid)cbRabatovaSkupina.SelectedValue;
            string cena = tbCena.Text;
            Guid druhID = (Guid)cbDruh.SelectedValue;
            string mnozstvi = tbMnozstvi.Text;
            string merJednotka = tbMerJednotka.Text;
            string hmotnost = tbHmotnost.Text;
            Guid jednotkaID = (Guid)cbJednotka.SelectedValue;

            // The part's own ID is passed so that, when editing, its current marking is not
            // reported as a duplicate.
            if (SelbeVanine.ExistsDilKlic(oznaceni, Dil.DilID))
            {
                MessageBox.Show("Označení dílu již existuje. Zadejte jiné označení.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // On a duplicate the dialog stays open so the marking can be changed.
                ok = false;
            }
            else //OK, co je ok, jde do Engine 
            {
                if (!EditMode)
                {
                    new SelbeVanine().AddDil(oznaceni, nazev, rabatSkupinaID, cena, druhID, mnozstvi, merJednotka, hmotnost, jednotkaID);
                }
                else
                {
                    new SelbeVanine().EditDil(Dil.DilID, oznaceni, nazev, rabatSkupinaID, cena, druhID, mnozstvi, merJednotka, hmotnost, jednotkaID);
                }
                // The cache is cleared only after a successful write.
                new FileCache().Clear();
            }
            if (ok)
            {
                DialogResult = true;
                Close();
            }
        }

        private void cbJednotka_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // This runs on every unit change, including the ones made in Window_Loaded.
            tbMerJednotka.Text = ((Jednotky)cbJednotka.SelectedItem).Zkratka;
        }
    }
}
