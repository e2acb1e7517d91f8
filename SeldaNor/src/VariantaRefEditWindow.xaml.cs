/*
 * Edits an existing variant-to-subgroup assignment: the caller sets varianta before showing the
 * window, Window_Loaded fills the key and name labels, the active checkbox and the customer combo
 * from it, and OK writes the active flag and chosen customer back through SelbeVanine by the
 * assignment's ID. Cancel closes without saving.
 */
using System;
using System.Windows;
using SelbeVan;
using SeldaNor;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VariantaRefEditWindow.xaml
    /// </summary>
    public partial class VariantaRefEditWindow : Window
    {
        #region Variables
        /// <summary>
        /// Must be set before the window loads, because LoadData reads it without a null check;
        /// okButton_Click uses its VariantaPodskupinySkupinyID as the record to update.
        /// </summary>
        public VariantaPodskupinySkupiny varianta { get; set; }
        #endregion

        #region Constructor
        public VariantaRefEditWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }
        #endregion

        #region Methods
        private void LoadData()
        {
            SelbeVanine KovoDataEng = new SelbeVanine();

            lKlic.Content = varianta.Klic;
            lNazev.Content = varianta.Nazev;
            cbAktivni.IsChecked = varianta.Aktivni;

            // Zakaznici
            Zakaznici oZakaznikDef = new Zakaznici();
            // This entry is appended after the loaded customers with Guid.Empty as its ID, so an
            // assignment whose ZakaznikID is Guid.Empty still has a matching combo item.
            oZakaznikDef.ZakaznikID = Guid.Empty;
            oZakaznikDef.Nazev = "Obecná položka";
            var colZakaznici = KovoDataEng.GetZakazniciList();
            colZakaznici.Add(oZakaznikDef);

            cbZakaznik.ItemsSource = colZakaznici;
            cbZakaznik.SelectedValue = varianta.ZakaznikID;
        }
        #endregion

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            SelbeVanine KovoDataEng = new SelbeVanine();
            // SelectedValue is unboxed to Guid; picking the appended entry yields Guid.Empty.
            Guid selectedZakaznikID = (Guid)cbZakaznik.SelectedValue;
            // IsChecked is a nullable bool, so .Value reads the checkbox state for saving.
            KovoDataEng.EditVarianta2Podskupina(varianta.VariantaPodskupinySkupinyID, cbAktivni.IsChecked.Value, selectedZakaznikID);

            // zavřít okno
            this.Close();
        }


        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
