/*
 * Assigns a variant that is not yet in a subgroup to it. The caller sets PodskupinaID and
 * Podskupina, and LoadData fetches the unassigned variants ordered by Klic with
 * StrLogicalComparer. It preselects the first one whose key prefix matches Podskupina, or else the
 * first row. It then fills the customer combo and selects the appended Guid.Empty entry. OK stores
 * the selected variant with the active flag and customer, then closes.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using SelbeVan;
using WpfExtensions.Comparers;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VariantyListWindow.xaml
    /// </summary>
    public partial class VariantyListWindow : Window
    {
        #region Variables
        /// <summary>
        /// ID of the subgroup that receives the variant; used both to filter the list and to save.
        /// </summary>
        public Guid PodskupinaID { get; set; }
        /// <summary>
        /// Compared with the part of each variant key before the first dot to choose the
        /// preselected row.
        /// </summary>
        public string Podskupina { get; set; }

        #endregion

        #region Constructor/Deconstructor
        public VariantyListWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // getting selected item
            Varianty selectedVarianta = (Varianty)dgVarianty.SelectedItem;


            SelbeVanine KovoDataEng = new SelbeVanine();
            Guid selectedZakaznikID = (Guid)cbZakaznik.SelectedValue;
            KovoDataEng.AddVarianta2Podskupina(selectedVarianta.VariantaID, PodskupinaID, cbAktivni.IsChecked.Value, selectedZakaznikID);
            // closing window
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Methods
        private void LoadData()
        {
            SelbeVanine KovoDataEng = new SelbeVanine();

            // Varianty
            List<Varianty> itemsVarianty = KovoDataEng.GetVariantyNotAssignedList(PodskupinaID).OrderBy(o => o.Klic, new StrLogicalComparer()).ToList();

            // With an empty list OK stays disabled, so okButton_Click never reads a null
            // SelectedItem.
            okButton.IsEnabled = (itemsVarianty.Count >= 1);
            dgVarianty.DataContext = itemsVarianty;
            dgVarianty.ItemsSource = itemsVarianty;

            // select path variant or on index 0
            if (itemsVarianty.Count > 0)
            {
                // Example: Klic "12.3" gives "12", which matches Podskupina "12"; a key without a
                // dot gives an empty string and never matches a non-empty Podskupina.
                var variantaInPodskupina = itemsVarianty.Where(v => GetFirstPartOfKey(v.Klic) == Podskupina).FirstOrDefault();
                if (variantaInPodskupina != null)
                {
                    dgVarianty.SelectedItem = variantaInPodskupina;
                    dgVarianty.ScrollIntoView(variantaInPodskupina);
                }
                else
                {
                    dgVarianty.SelectedIndex = 0;
                }
            }

            // sorting on first coulmn
            dgVarianty.ColumnFromDisplayIndex(0).SortDirection = ListSortDirection.Ascending;
            dgVarianty.Focus();

            Zakaznici oZakaznikDef = new Zakaznici();
            oZakaznikDef.ZakaznikID = Guid.Empty;
            oZakaznikDef.Nazev = "Obecná položka";
            var colZakaznici = KovoDataEng.GetZakazniciList();
            colZakaznici.Add(oZakaznikDef);

            cbZakaznik.ItemsSource = colZakaznici;
            if (cbZakaznik.Items.Count > 0)
            {
                // The last item is the Guid.Empty entry appended just above, so the default is no
                // specific customer.
                cbZakaznik.SelectedIndex = (cbZakaznik.Items.Count - 1);
            }
        }

        /// <summary>
        /// Returns the text before the first '.', or an empty string when Klic has no dot; "A.B.C"
        /// gives "A".
        /// </summary>
        private string GetFirstPartOfKey(string Klic)
        {
            string result = string.Empty;

            int dotPos = Klic.IndexOf('.');

            if (dotPos > -1)
            {
                result = Klic.Substring(0, dotPos);
            }

            return result;
        }
        #endregion
    }
}
