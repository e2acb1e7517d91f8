/*
 * Creates or edits a Sestava record. LoadData fills four combo boxes (Zalamovani, TypSestavy,
 * model and customer) from SelbeVanine and, in edit mode, loads the stored record by
 * sestava.SestavaID into the controls. The OK handler requires every text box except tbKomentar
 * and tbHlaseni. For new records it rejects a name or key that already exists; it then calls
 * AddSestavy or EditSestavy with the combo boxes' selected values. The caller must set EditMode,
 * and in edit mode also sestava, before the window loads.
 */
using SelbeVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for SestavyEditWindow.xaml
    /// </summary>
    public partial class SestavyEditWindow : Window
    {
        /// <summary>
        /// When true, sestava must be set, because both LoadData and the OK handler read
        /// sestava.SestavaID.
        /// </summary>
        public bool EditMode = false;

        public Sestava sestava { get; set; }


        public SestavyEditWindow()
        {
            InitializeComponent();
        }

        void LoadData()
        {
            var engine = new SelbeVanine();

            // zalamovaní
            var zalamovani = engine.GetZalamovaniList();
            cbZalamovani.ItemsSource = zalamovani;

            //typ sestavy
            var typySestav = engine.GetTypySestavList();
            cbTypSestavy.ItemsSource = typySestav;

            //modely
            var modely = engine.GetModelyList();
            cbModel.ItemsSource = modely;

            //zakaznik
            var zakaznik = new Zakaznici();
            // An extra entry with ZakaznikID Guid.Empty and the label below is appended after the
            // loaded customers, so Guid.Empty can be chosen and saved as the customer.
            zakaznik.ZakaznikID = Guid.Empty;
            zakaznik.Nazev = "Obecná položka";
            var list = engine.GetZakazniciList();
            list.Add(zakaznik);
            cbZakaznik.ItemsSource = list;

            // Each combo box that has items gets its first item selected. The Guid.Empty customer
            // is last, so it is picked only when no customers were loaded.
            if (EditMode == false)   ////načtení první položky
            {
                if (cbZalamovani.Items.Count > 0) { cbZalamovani.SelectedIndex = 0; }
                if (cbTypSestavy.Items.Count > 0) { cbTypSestavy.SelectedIndex = 0; }
                if (cbZakaznik.Items.Count > 0) { cbZakaznik.SelectedIndex = 0; }
                if (cbModel.Items.Count > 0) { cbModel.SelectedIndex = 0; }
            }
            else //editace existující sestavy
            {
                //načtení dat vybrané položky
                var data = engine.GetSestavy(sestava.SestavaID);
                tbNazev.Text = data.Nazev;
                tbOznaceni.Text = data.Klic;
                // The stored count is cast to short before it is put into the numeric control.
                sudPocetKridel.Value = (short)data.PocetKridel;
                
                // Selecting by value picks the item whose value equals the stored ID; if no item
                // matches, the combo box is left without a selection.
                cbZalamovani.SelectedValue = data.Zalamovani;
                cbTypSestavy.SelectedValue = data.TypSestavy;
                tbKomentar.Text = data.Komentar;
                tbHlaseni.Text = data.Hlaseni;
                cbModel.SelectedValue = data.Model;
                cbZakaznik.SelectedValue = data.Zakaznik;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool ok = true;

            //kontrola neprázdnosti políček
            foreach (var item in Extensions.FindVisualChildren<TextBox>(this))
            {
                if (item != null)
                {
                    // tbKomentar and tbHlaseni may stay empty; any other empty box takes focus and
                    // stops the save.
                    if ((item.Text == "") && (item.Name != "tbKomentar") && (item.Name != "tbHlaseni"))
                    {
                        item.Focus();
                        return;
                    }
                }
            }

            //načtení položek
            string klic = tbOznaceni.Text;
            string nazev = tbNazev.Text;

            bool existNazev = false;
            //uložení sestavy
            if (!EditMode)   //nová sestava
            {
                // The assignment inside the condition records which check failed. If the name
                // exists, the || skips the key check and the name message is shown; otherwise the
                // key was the duplicate.
                if ((existNazev = SelbeVanine.ExistsSestavaNazev(nazev, Guid.Empty)) || (SelbeVanine.ExistsSestavaKlic(klic, Guid.Empty)))
                {
                    ok = false;

                    if (existNazev)
                    {
                        MessageBox.Show("Název skupiny již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Název klíče již existuje. Zadejte jiný klíč.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    //načtení atributů z ovládacích prvků
                    int pocetKridei = (short)sudPocetKridel.Value;

                    // načtení z cb
                    Guid zalamovani = (Guid)cbZalamovani.SelectedValue;
                    // Each combo box needs a selection here; a null SelectedValue makes the cast
                    // to Guid throw.
                    Guid typSestavyID = (Guid)cbTypSestavy.SelectedValue;
                    string hlaseni = tbHlaseni.Text;
                    string komentar = tbKomentar.Text;
                    Guid modelID = (Guid)cbModel.SelectedValue;
                    Guid zakaznikID = (Guid)cbZakaznik.SelectedValue;

                    if (!EditMode)   //nová sestava
                    {
                        SelbeVanine engine = new SelbeVanine();
                        engine.AddSestavy(klic, nazev, pocetKridei, zalamovani, typSestavyID, hlaseni, komentar, modelID, zakaznikID);
                    }
                }

            }
            else  //editace existující sestavy
            {
                //načtení atributů z ovládacích prvků
                int pocetKridei = int.Parse(sudPocetKridel.Text);

                // načtení z cb
                Guid zalamovani = (Guid)cbZalamovani.SelectedValue;
                Guid typSestavyID = (Guid)cbTypSestavy.SelectedValue;
                string komentar = tbKomentar.Text;
                Guid modelID = (Guid)cbModel.SelectedValue;
                Guid zakaznikID = (Guid)cbZakaznik.SelectedValue;

                SelbeVanine engine = new SelbeVanine();
                // Edits are saved without the name and key existence checks used for new records.
                engine.EditSestavy(sestava.SestavaID, klic, nazev, pocetKridei, zalamovani, typSestavyID, tbHlaseni.Text, komentar, modelID, zakaznikID);
            }



            //pokud je vše ok, zavřít okno
            if (ok)
            {
                // True tells the caller that a record was written.
                DialogResult = true;
                Close();
            }
        }
    }
}
