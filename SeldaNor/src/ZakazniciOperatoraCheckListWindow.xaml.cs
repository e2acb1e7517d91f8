/*
 * Shows the caller-supplied Zakaznici as a checklist for one DilID and writes the chosen set back.
 * The caller must set DilID and Zakaznici before the window loads. Window_Loaded wraps each entry
 * in a ZakaznikCheck and marks the ones that GetOblibenePolozkyZakaznici returns for DilID.
 * okButton_Click sends the IDs of the selected items to EditOblibenePolozky and closes with
 * DialogResult true.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SeldaNor
{
    public partial class ZakazniciOperatoraCheckListWindow : Window
    {        
        public Guid DilID { get; internal set; }
        public List<Zakaznici> Zakaznici { get; internal set; }        

        public ZakazniciOperatoraCheckListWindow()
        {
            InitializeComponent();            
        }
        

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            var waitIndicator = new WPFUtils.HourGlass();            
            waitIndicator.Show(true);                        

            
            // The saved set is the control's selected items at the moment OK is pressed, reduced
            // to their IDs; an empty selection passes an empty list.
            var ZakaznikCheckList = chlbZakaznici.SelectedItems.Cast<ZakaznikCheck>().ToList();
            var EditBrigady = ZakaznikCheckList.Select(s => s.ZakaznikID).ToList();


            SelbeVanine eng = new SelbeVanine();
            eng.EditOblibenePolozky(DilID, EditBrigady);

            waitIndicator.Show(false);

            DialogResult = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine eng = new SelbeVanine();
            List<Zakaznici> SelectedZakaznici = eng.GetOblibenePolozkyZakaznici(DilID);

            // IsSelected is true only when the entry's ZakaznikID occurs in the fetched list, so
            // Zakaznici A, B, C with only B fetched gives false, true, false. If Zakaznici is
            // still null here, Select throws.
            var ZakaznikChecks = Zakaznici.Select(s => new ZakaznikCheck { ZakaznikID = s.ZakaznikID, CisloOdberatele = s.CisloOdberatele, Nazev = s.Nazev, IsSelected = SelectedZakaznici.Select(s1 => s1.ZakaznikID).Contains(s.ZakaznikID) }).ToList();
            chlbZakaznici.ItemsSource = ZakaznikChecks;
        }

        public class ZakaznikCheck
        {
            public Guid ZakaznikID { get; set; }
            public int? CisloOdberatele { get; set; }
            public string Nazev { get; set; }

            public bool IsSelected { get; set; }

            public string Title
            {
                // The number is left-aligned and padded to 15 characters before the tab, so 42
                // with "X" gives "42", 13 spaces, a tab and "X"; a null number gives 15 spaces.
                get { return String.Format("{0,-15}\t{1}", CisloOdberatele?.ToString(), Nazev); }
            }

            public ZakaznikCheck()
            {
                this.ZakaznikID = Guid.Empty;
                this.Nazev = String.Empty;
                this.CisloOdberatele = null;
                this.IsSelected = false;
            }

        }        
    }
}
