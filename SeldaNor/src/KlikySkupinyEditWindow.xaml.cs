using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for KlikySkupinyEditWindow.xaml
    /// </summary>
    public partial class KlikySkupinyEditWindow : Window
    {
        /// <summary>
        /// true = edit mode, false = add mode
        /// </summary>
        public bool EditMode;

        /// <summary>
        /// aktuálni skupina
        /// </summary>
        public Guid SkupinaID { get; set; }

        /// <summary>
        /// aktualni zaznam pri edit modu
        /// </summary>
        public Guid VariantaKliky2SkupinyID { get; set; }

        public KlikySkupinyEditWindow()
        {
            InitializeComponent();

            // Guid.Empty in add mode; passed to the existence check as the record to exclude.
            VariantaKliky2SkupinyID = Guid.Empty;
        }

        /// <summary>
        /// po nacteni okna
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine db = new SelbeVanine();
            List<VariantaKliky> vkList = db.GetVariantyKlikyList();
            // A customer without CisloOdberatele is listed by name alone (-1).
            List<PrirazeniUzivateluWindow.Customer> zakaznici = db.GetZakazniciList().Select(s => new PrirazeniUzivateluWindow.Customer(s.Nazev, s.CisloOdberatele ?? -1, s.ZakaznikID)).ToList();
            List<PrirazeniUzivateluWindow.Customer> zakaznici2 = new List<PrirazeniUzivateluWindow.Customer>();
            // The "[-]" entry with Guid.Empty stands for no customer, the group default; it must
            // stay at index 0 because chDefault_Checked and add mode select index 0.
            zakaznici2.Add(new PrirazeniUzivateluWindow.Customer("[-]", -1, Guid.Empty));
            zakaznici2.AddRange(zakaznici);

            cbKliky.ItemsSource = vkList;
            cbZakaznici.ItemsSource = zakaznici2;

            // EditMode and VariantaKliky2SkupinyID must be set before the window loads, as the
            // edit dialog's initializer does.
            if (EditMode)
            {
                VariantyKliky2Skupiny vkks = db.GetVariantaKliky2Skupiny(VariantaKliky2SkupinyID);

                cbKliky.SelectedValue = vkks.VariantaKliky;
                cbZakaznici.SelectedValue = vkks.Zakaznik;
                chDefault.IsChecked = vkks.Vychozi;
            }
            else
            {
                if (vkList.Count > 0)
                {
                    cbKliky.SelectedIndex = 0;
                }
                cbZakaznici.SelectedIndex = 0;
            }
        }

        #region EVENTS

        /// <summary>
        /// uložení skupiny
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool canContinue = true;

            // Without a selected handle variant (e.g. an empty list) the user is warned instead.
            if (cbKliky.SelectedValue == null)
            {
                MessageBox.Show("Vyberte variantu kliky.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Guid variantaKliky = (Guid)cbKliky.SelectedValue;
            Guid zakaznik = (Guid)cbZakaznici.SelectedValue;
            bool vychozi = chDefault.IsChecked.Value;

            SelbeVanine db = new SelbeVanine();

            // Duplicate check is made before saving; the current record ID is passed so editing a
            // record does not collide with itself.
            if (SelbeVanine.ExistsVariantyKliky2Skupiny(variantaKliky, SkupinaID, vychozi, zakaznik, VariantaKliky2SkupinyID))
            {
                MessageBox.Show("Kombinace hodnot již existuje. Zadejte jinou.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                canContinue = false;
            }

            if (canContinue)
            {
                if (EditMode)
                {
                    db.EditVariantyKliky2Skupiny(VariantaKliky2SkupinyID, variantaKliky, vychozi, zakaznik);
                }
                else
                {
                    db.AddVariantyKliky2Skupiny(variantaKliky, SkupinaID, vychozi, zakaznik);
                }

                // DialogResult true tells the list window to reload; cancel leaves it false and
                // nothing is reloaded.
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Změna hodnoty - výchozí = false.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chDefault_Unchecked(object sender, RoutedEventArgs e)
        {
            cbZakaznici.IsEnabled = true;
        }

        /// <summary>
        /// Změna hodnoty - výchozí = true.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chDefault_Checked(object sender, RoutedEventArgs e)
        {
            // A default assignment is not tied to a customer, so the selection is forced to the
            // "[-]" entry and locked.
            cbZakaznici.IsEnabled = false;
            cbZakaznici.SelectedIndex = 0;
        }
        #endregion
    }
}
