/*
 * Dialog that adds a discount group to a customer or edits the rate of an existing customer
 * discount group. In add mode, Window_Loaded fills the combo with the groups from SelbeVanine that
 * are not already in CurrRSList. In edit mode it shows only rabatovaSkupina, locked.
 * okButton_Click checks that no text box is empty and that the rate parses. It then calls the
 * engine's add or edit method and closes with DialogResult true. The caller must set EditMode,
 * Zakaznik and CurrRSList, or rabatovaSkupina and RabatovaSkupina2ZakaznikID, before the window
 * loads, because Window_Loaded reads them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    public partial class RabatoveSkupinyZakaznikEditWindow : Window
    {
        /// <summary>
        /// Both Window_Loaded and okButton_Click branch on this, so it has to be set before the
        /// window is shown.
        /// </summary>
        public bool EditMode;
        public RabatoveSkupiny rabatovaSkupina { get; set; }
        /// <summary>
        /// Names the existing link record that is updated in edit mode; the constructor resets it
        /// to Guid.Empty, so edit mode depends on the caller assigning it.
        /// </summary>
        public Guid RabatovaSkupina2ZakaznikID { get; set; }
        public Guid Zakaznik { get; set; }
        /// <summary>
        /// In add mode every group listed here is filtered out of the choices, so it must be
        /// non-null then.
        /// </summary>
        public ObservableCollection<RabatovaSkupinaZakaznik> CurrRSList { get; internal set; }

        public RabatoveSkupinyZakaznikEditWindow()
        {
            InitializeComponent();
            RabatovaSkupina2ZakaznikID = Guid.Empty;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool bRes = true;
            foreach (var c in this.FindVisualChildren<TextBox>())
            {
                // An empty text box anywhere in the window's visual tree stops the save and takes
                // focus.
                if (c is TextBox && c.Text == "") { c.Focus(); return; }
            }

            // The cast needs a selected item; Window_Loaded selects the first item when there is
            // one and disables OK otherwise.
            var RabatovaSkupinaID = ((RabatoveSkupiny)cbOznaceni.SelectedItem).RabatovaSkupinaID;
            decimal rab;
            // A rate that doesn't parse under the current culture stops the save and takes focus.
            if (!Decimal.TryParse(tbRabat.Text, out rab)) { tbRabat.Focus(); return; }

            var eng = new SelbeVanine();
            if (!EditMode)
            {
                eng.AddRabatovaSkupinaZakaznik(Zakaznik, RabatovaSkupinaID, rab);
            }
            else
            {
                eng.EditRabatovaSkupinaZakaznik(RabatovaSkupina2ZakaznikID, rab);
                // Copies the new rate into the object the caller passed in, so the caller sees it
                // without reloading.
                this.rabatovaSkupina.Rabat = rab;
            }

            // Done editing
            if (bRes)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();
            var data = new List<RabatoveSkupiny>();
            if (EditMode)
            {
                data.Add(this.rabatovaSkupina);
            }
            else
            {
                // Example: if the engine returns groups A, B and C and CurrRSList holds B, the
                // combo offers A and C.
                data = eng.GetRabatoveSkupinyList().Where(w => !CurrRSList.Select(s => s.RabatovaSkupinaID).Contains(w.RabatovaSkupinaID)).ToList();
            }
            cbOznaceni.ItemsSource = data;
            cbOznaceni.Focus();

            if (data.Count > 0) // Prvni polozka
            {
                cbOznaceni.SelectedIndex = 0;
            }
            else
            {
                // With nothing to choose, OK is disabled, so the SelectedItem cast in
                // okButton_Click is not reached with no selection.
                cbOznaceni.IsEnabled = false;
                okButton.IsEnabled = false;
            }
            if (EditMode)
            {
                cbOznaceni.SelectedValue = rabatovaSkupina.RabatovaSkupinaID;
                tbRabat.Text = rabatovaSkupina.Rabat.ToString();
                cbOznaceni.IsReadOnly = true;
                cbOznaceni.IsEnabled = false;
                tbRabat.Focus();
            }
        }
    }
}
