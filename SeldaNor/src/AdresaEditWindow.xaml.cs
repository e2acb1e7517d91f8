/*
 * Creates or edits one customer address in a dialog. Before showing it, the caller sets EditMode
 * and ZakaznikID, plus AdresaVal when editing. Window_Loaded fills the address-type and country
 * combo boxes from SelbeVanine, then either copies AdresaVal into the fields or preselects the
 * first entries. okButton_Click stops at any empty text box, builds a new Adresa marked New or
 * Edit, and closes with DialogResult true, leaving that result in AdresaVal.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interakční logika pro AdresaEditWindow.xaml
    /// </summary>
    public partial class AdresaEditWindow : Window
    {
        public bool EditMode { get; set; }
        public Guid ZakaznikID { get; set; }
        /// <summary>
        /// Holds the address to edit on input and the built result after OK; in edit mode it must
        /// be non-null before the window loads, since Window_Loaded reads its fields.
        /// </summary>
        public Adresa AdresaVal { get; set; }

        public AdresaEditWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine eng = new SelbeVanine();
            List<TypAdresy> lstTAdr = eng.GetTypAdresyList();
            List<Zeme> lstZem = eng.GetZemeList();

            cbTypAdresy.ItemsSource = lstTAdr;
            cbStat.ItemsSource = lstZem;

            if (EditMode)
            {
                cbTypAdresy.SelectedValue = AdresaVal.TypAdresy;
                tbUlice.Text = AdresaVal.Ulice;
                tbMesto.Text = AdresaVal.Mesto;
                tbPSC.Text = AdresaVal.PSC;
                cbStat.SelectedValue = AdresaVal.Zeme;
            }
            else
            {
                // New addresses default to the first list entry when one exists, so the selections
                // read at OK are set unless a list is empty.
                if (cbTypAdresy.Items.Count > 0)
                    cbTypAdresy.SelectedIndex = 0;

                if (cbStat.Items.Count > 0)
                    cbStat.SelectedIndex = 0;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Stays true unless the registered-office check fails.
            bool ok = true;
            // kontrola prázdných vstupních polí
            foreach (TextBox tb in this.FindVisualChildren<TextBox>())
                if (tb != null && tb.Text == "")
                {
                    // Only the first empty text box found gets focus, and the dialog stays open
                    // without any message.
                    tb.Focus();
                    return;
                }

            // aktuální vstupní hodnoty
            string ulice = tbUlice.Text;
            string mesto = tbMesto.Text;
            string psc = tbPSC.Text;
            // Both casts require a selected item; typadr is the numeric type ID compared with
            // Adresa.TypAdresyEnum below.
            byte typadr = ((TypAdresy)cbTypAdresy.SelectedItem).TypAdresyID;
            Guid zem = (Guid)cbStat.SelectedValue;

            // Only new registered-office addresses are checked for an existing one. Edits skip the
            // check.
            if (!EditMode)
            {
                // test typu adresy SÍDLO
                if (typadr == (byte)Adresa.TypAdresyEnum.Sídlo && SelbeVanine.ExistsTypAdresy(ZakaznikID))
                {
                    MessageBox.Show("Zákazník musí mít právě jednu adresu sídla. Zadejte jiný typ adresy.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    ok = false;
                }
                else
                {
                    // A new address gets a freshly generated ID.
                    AdresaVal = new Adresa() { AdresaID = Guid.NewGuid(), Action = Zakaznik.ActionEnum.New, Ulice = ulice, Mesto = mesto, PSC = psc, TypAdresy = typadr, Zeme = zem, Valid = true };
                }
            }
            else
            {
                // Editing keeps the existing AdresaID but replaces the object, so the caller
                // receives a new Adresa rather than a changed one.
                AdresaVal = new Adresa() { AdresaID = AdresaVal.AdresaID, Action = Zakaznik.ActionEnum.Edit, Ulice = ulice, Mesto = mesto, PSC = psc, TypAdresy = typadr, Zeme = zem, Valid = true };
            }
            
            if (ok)
            {
                // When the registered-office check fails, this is skipped and the dialog stays
                // open so another type can be chosen.
                this.DialogResult = true;
                this.Close();
            }
        }
    }
}
