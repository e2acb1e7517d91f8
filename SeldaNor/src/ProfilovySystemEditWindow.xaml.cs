/*
 * Dialog that adds or edits a profile system: a name, an integer Oznaceni and five references
 * chosen from combo boxes. Window_Loaded binds every combo to a fresh engine list, then either
 * copies the passed record into the controls or selects the first item of each list.
 * okButton_Click validates the two text fields, reads the five selected GUIDs and rejects a
 * duplicate name or Oznaceni. Only then does it insert or update and close with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ProfilovySystemEditWindow.xaml
    /// </summary>
    public partial class ProfilovySystemEditWindow : Window
    {
        public bool EditMode = false;
        /// <summary>
        /// Null for a new system; when set, its fields fill the controls and its ProfilovySystemID
        /// goes to both duplicate checks and the update.
        /// </summary>
        public SelbeVan.ProfiloveSystemy ProfilovySystem { get; set; }

        public ProfilovySystemEditWindow()
        {
            InitializeComponent();
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool okInsert = true;

            // Only tbNazev and tbOznaceni are required; the first empty one found in visual-tree
            // order receives focus and the save stops without a message.
            foreach (var item in Extensions.FindVisualChildren<TextBox>(this))
            {
                if ((item != null) && (item.Text == ""))
                {
                    if ((item.Name == "tbNazev") || (item.Name == "tbOznaceni"))
                    {
                        item.Focus();
                        return;
                    }
                }
            }

            string nazev = tbNazev.Text;
            int oznaceni;
            // Oznaceni must parse as int, so "07" gives 7, but "7.5" or "abc" shows a warning and
            // returns focus to the box.
            if (!int.TryParse(tbOznaceni.Text, out oznaceni))
            {
                MessageBox.Show("Označení musí být celé číslo.",
                    "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                tbOznaceni.Focus();
                return;
            }
            // SelectedValue is unboxed straight to Guid, so each combo needs a selection;
            // Window_Loaded provides one by selecting index 0 or the record's stored value.
            Guid material = (Guid)cbMaterial.SelectedValue;
            Guid vule = (Guid)cbVule.SelectedValue;
            Guid osa = (Guid)cbOsy.SelectedValue;
            Guid nalehavka = (Guid)cbNalehavky.SelectedValue;
            Guid polodrazka = (Guid)cbPolodrazky.SelectedValue;


            // kontrola - zadana hodnota již existuje

            if (SelbeVan.SelbeVanine.ExistsProfilovySystemNazev(nazev, ProfilovySystem != null ? ProfilovySystem.ProfilovySystemID : Guid.Empty))
            {
                // The name is checked first; when it clashes, Oznaceni is not checked and only
                // this warning is shown.
                MessageBox.Show("Název profilového systému již existuje. Zadejte jiný název.",
                    "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                okInsert = false;
            }
            else if (SelbeVan.SelbeVanine.ExistsProfilovySystemOznaceni(oznaceni, ProfilovySystem != null ? ProfilovySystem.ProfilovySystemID : Guid.Empty))
            {
                MessageBox.Show("Klíč profilového systému již existuje. Zadejte jiné označení.",
                    "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                okInsert = false;
            }

            else
            {
                SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();
                if (EditMode == false)
                {
                    // Insert
                    engine.AddProfilovySystem(nazev, oznaceni, material, vule, osa, nalehavka, polodrazka);
                }
                else
                {
                    // Update
                    engine.EditProfilovySystem(this.ProfilovySystem.ProfilovySystemID, nazev, oznaceni, material, vule, osa, nalehavka, polodrazka);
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
            SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();

            // Item sources are set before SelectedValue below, since a value can only select an
            // item already present in the list.
            cbMaterial.ItemsSource = engine.getMaterialyList();
            cbOsy.ItemsSource = engine.getOsyList();
            cbVule.ItemsSource = engine.GetVuleList();
            cbNalehavky.ItemsSource = engine.GetNalehavkyList();
            cbPolodrazky.ItemsSource = engine.GetPolodrazkyList();

            if (ProfilovySystem != null)
            {
                tbNazev.Text = ProfilovySystem.Nazev;
                tbOznaceni.Text = ProfilovySystem.Oznaceni.ToString();
                cbMaterial.SelectedValue = ProfilovySystem.Material;
                cbOsy.SelectedValue = ProfilovySystem.Osa;
                cbVule.SelectedValue = ProfilovySystem.Vule;
                cbNalehavky.SelectedValue =  ProfilovySystem.Nalehavka;
                cbPolodrazky.SelectedValue = ProfilovySystem.Polodrazka;

            }
            else
            {
                cbMaterial.SelectedIndex = 0;
                cbOsy.SelectedIndex = 0;
                cbVule.SelectedIndex = 0;
                cbNalehavky.SelectedIndex = 0;
                cbPolodrazky.SelectedIndex = 0;
            }

            tbNazev.Focus();
        }
    }
}
