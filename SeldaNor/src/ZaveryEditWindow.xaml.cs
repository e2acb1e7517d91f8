/*
 * Edits one Zaver record. The user picks a part, a subgroup and a variant through child list
 * dialogs, types a whole-number quantity and can pick a customer. Before ShowDialog the caller
 * sets SkupinaID, and for editing also Zaver with EditMode true. Window_Loaded then copies that
 * record into the public properties and text boxes. After a true dialog result the caller reads
 * Dil, PodskupinaSkupiny, Varianta, Mnozstvi and ZakaznikID, which the selection handlers and
 * okButton_Click keep up to date.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SeldaNor {
    /// <summary>
    /// Interaction logic for ZaveryEditWindow.xaml
    /// </summary>
    public partial class ZaveryEditWindow : Window {
        /// <summary>
        /// ID skupiny
        /// </summary>
        public Guid SkupinaID { get; set; }
        /// <summary>
        /// Díl
        /// </summary>
        public Dily Dil { get; set; }
        /// <summary>
        /// Podskupina
        /// </summary>
        public vw_PodskupinySkupiny PodskupinaSkupiny { get; set; }
        /// <summary>
        /// Varianta
        /// </summary>
        public Varianty Varianta { get; set; }
        /// <summary>
        /// Množství
        /// </summary>
        public decimal Mnozstvi { get; set; }
        /// <summary>
        /// Zaškrtávátko editačního režimu
        /// </summary>
        public bool EditMode { get; set; }
        /// <summary>
        /// Editovaný závěr
        /// </summary>
        public Zaver Zaver { get; set; }
        /// <summary>
        /// ID Zákazníka
        /// </summary>
        public Guid ZakaznikID { get; set; }
        /// <summary>
        /// Customer list bound to cbZakaznik; its first entry "[-]" carries Guid.Empty and stands
        /// for no customer.
        /// </summary>
        protected List<Zakaznici> zaklist;

        /// <summary>
        /// The defaults give a quantity of 1 and empty part, subgroup and variant objects, which
        /// edit mode fills field by field and whose IDs the caller reads after the dialog.
        /// </summary>
        public ZaveryEditWindow() {
            InitializeComponent();
            Mnozstvi = 1;
            EditMode = false;
            Dil = new Dily();
            PodskupinaSkupiny = new vw_PodskupinySkupiny();
            Varianta = new Varianty();
        }


        private void Window_Loaded(object sender, RoutedEventArgs e) {
            SelbeVanine ne = new SelbeVanine();
            zaklist = ne.GetZakazniciList();
            zaklist = new List<Zakaznici>();
            // The "[-]" placeholder is inserted first, so index 0 selects it and ZakaznikID comes
            // back as Guid.Empty when no customer is chosen.
            zaklist.Add(new Zakaznici() { ZakaznikID = Guid.Empty, Nazev = "[-]", CisloOdberatele = 0 });
            zaklist.AddRange(ne.GetZakazniciList());
            cbZakaznik.ItemsSource = zaklist;

            tbMnozstvi.Text = Mnozstvi.ToString();
            // In edit mode the stored IDs are copied into Dil, PodskupinaSkupiny and Varianta, so
            // if the user reselects nothing, okButton_Click returns the record's original part,
            // subgroup and variant.
            if (EditMode) {
                Mnozstvi = Zaver.Mnozstvi;
                tbMnozstvi.Text = Mnozstvi.ToString();
                Dil.DilID = Zaver.DilD;
                Dil.Nazev = Zaver.DilNazev;
                Dil.Oznaceni = Zaver.DilOznaceni;
                tbDil.Text = "[" + Dil.Oznaceni + "] " + Dil.Nazev;
                PodskupinaSkupiny.PodskupinySkupinID = Zaver.PodskupinaID;
                tbPSOznaceni.Text = Zaver.PodskupinaKlic;
                tbPSNazev.Text = Zaver.PodskupinaNazev;
                tbPSPoznamka.Text = Zaver.PodskupinaPoznamka;
                Varianta.VariantaID = Zaver.VariantaID;
                Varianta.Klic = Zaver.VariantaKlic;
                Varianta.Nazev = Zaver.VariantaNazev;
                tbVOznaceni.Text = Varianta.Klic;
                tbVNazev.Text = Varianta.Nazev;
                //zakaznik
                cbZakaznik.SelectedValue = Zaver.Zakaznik;
                // Returning here skips selecting index 0, so the record's own customer stays
                // selected.
                return;
            }
            cbZakaznik.SelectedIndex = 0;
        }
        private void btDily_Click(object sender, RoutedEventArgs e) {
            DilyListAllWindow dayal = new DilyListAllWindow();
            dayal.Owner = this;
            // Only a true dialog result replaces Dil; cancelling keeps the previous choice and its
            // text.
            if (dayal.ShowDialog() == true) {
                Dil = dayal.Dil;
                tbDil.Text = "[" + dayal.Dil.Oznaceni + "] " + dayal.Dil.Nazev;
            }
        }

        private void btPodskupina_Click(object sender, RoutedEventArgs e) {
            PodskupinySkupinyListWindow podskupayal = new PodskupinySkupinyListWindow();
            podskupayal.Owner = this;
            // The group ID is handed to the subgroup list before it opens.
            podskupayal.SkupinaID = SkupinaID;
            if (podskupayal.ShowDialog() == true) {
                PodskupinaSkupiny = podskupayal.Podskupina;
                tbPSOznaceni.Text = PodskupinaSkupiny.Klic;
                tbPSNazev.Text = PodskupinaSkupiny.Nazev;
                tbPSPoznamka.Text = PodskupinaSkupiny.Poznamka;
            }
        }

        private void btVarianta_Click(object sender, RoutedEventArgs e) {
            VariantyListAllWindow varial = new VariantyListAllWindow();
            varial.Owner = this;
            if (varial.ShowDialog() == true) {
                Varianta = varial.Varianta;
                tbVNazev.Text = Varianta.Nazev;
                tbVOznaceni.Text = Varianta.Klic;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e) {
            // Any of the four required boxes left empty gets focus and the dialog stays open;
            // other text boxes may be empty.
            foreach (TextBox tb in Extensions.FindVisualChildren<TextBox>(this)) {
                if (tb is TextBox) {
                    if (tb.Text == "" && (tb.Name == "tbDil" || tb.Name == "tbPSOznaceni" || tb.Name == "tbVOznaceni" || tb.Name== "tbMnozstvi")) {
                        tb.Focus();
                        return;
                    }
                }
            }
            int i;
            // The quantity must parse as a whole Int32: "3" gives Mnozstvi 3, while "2.5" or "abc"
            // fail, focus the box and keep the dialog open, even though Mnozstvi itself is
            // decimal.
            if (Int32.TryParse(tbMnozstvi.Text, out i)) {
                Mnozstvi = (decimal)i;
            } else {
                tbMnozstvi.Focus();
                return;
            }
            // SelectedValue is expected to hold a Guid from the customer list, with Guid.Empty for
            // the "[-]" entry.
            ZakaznikID = (Guid)cbZakaznik.SelectedValue;
            DialogResult = true;
            Close();
        }
    }
}
