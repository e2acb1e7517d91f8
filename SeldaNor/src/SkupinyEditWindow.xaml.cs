/*
 * Creates or edits a Skupina record. LoadData fills three combo boxes: opening types as ObrPopis
 * items built from TypOtvirky records with their stored images, shapes from
 * InternalDataEng.GetTvaryList passed through GetTvarAliasy, and customers plus an extra
 * Guid.Empty entry. In edit mode it then copies the stored Skupina into the controls. The OK
 * handler rejects a duplicate name or key for new records and calls AddSkupiny; for edits it calls
 * EditSkupiny. The caller sets EditMode, and in edit mode also Skupina, before the window loads.
 */
using SeldaNor.DataEng;
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for SkupinyEditWindow.xaml
    /// </summary>
    public partial class SkupinyEditWindow : Window
    {
        /// <summary>
        /// Items bound to cbTypOtvirky and cbTvary; both lists are rebuilt each time LoadData runs.
        /// </summary>
        public List<ObrPopis> otvirky;
        public List<Tvar> tvary;

        public bool EditMode = false;

        public Skupina Skupina { get; set; }


        public SkupinyEditWindow()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            var engine = new SelbeVanine();

            #region obrazky

            // seznam typu otvirek pro combobox:
            var tot = engine.GetTypyOtvirkyList();         //načtu typy otvírek

            otvirky = new List<ObrPopis>();
            foreach (var item in tot)                    //projdu načtené typy a doplním potřebná data (+převedu do prohlížitelného formátu)
            {
                // Each opening type becomes an ObrPopis holding its ID, its code and its image
                // converted from stored bytes, so the combo box can display the image.
                var newOtv = new ObrPopis();
                newOtv.ID = item.TypOtvirkyID;
                newOtv.Oznaceni = item.Kod;
                newOtv.Obrazek = DbImageConvertor.GetBitmapImageFromBytes(item.Obr);
                otvirky.Add(newOtv);
            }

            cbTypOtvirky.ItemsSource = otvirky; ;
            #endregion


            var tv = SeldaNor.DataEng.InternalDataEng.GetTvaryList();
            tvary = engine.GetTvarAliasy(tv);
            cbTvary.ItemsSource = tvary;

            //zakaznik
            var zakaznici = engine.GetZakazniciList();
            // The Guid.Empty entry goes after the loaded customers and is preselected below in
            // both modes. The edit branch never loads the stored customer, so edits start from
            // this entry.
            zakaznici.Add(new Zakaznici() { ZakaznikID = Guid.Empty, Nazev = "Obecná položka" });
            cbZakaznik.ItemsSource = zakaznici;
            cbZakaznik.SelectedValue = Guid.Empty;


            if (EditMode == false)   ////načtení první položky
            {
                // Only the opening type and shape get their first item; cbKlika and the radio
                // buttons keep their XAML defaults.
                if (cbTypOtvirky.Items.Count > 0) { cbTypOtvirky.SelectedIndex = 0; }
                if (cbTvary.Items.Count > 0) { cbTvary.SelectedIndex = 0; }
            }
            else //editace existující skupiny
            {
                //načtení dat vybrané položky
                var data = engine.GetSkupiny(Skupina.SkupinaID);
                tbNazev.Text = data.Nazev;
                tbOznaceni.Text = data.Klic;

                cbTypOtvirky.SelectedValue = data.TypOtvirky;
                cbTvary.SelectedValue = data.Tvar;

                cbKlika.IsChecked = data.Klika;



                // A stored 1 checks rbHoriz and 2 checks rbVert; any other value leaves both
                // buttons as the XAML set them.
                switch (data.UmisteniKliky)
                {
                    case 1:
                        rbHoriz.IsChecked = true;
                        rbVert.IsChecked = false;
                        break;
                    case 2:
                        rbHoriz.IsChecked = false;
                        rbVert.IsChecked = true;
                        break;
                }

                tbPoznamka.Text = data.Poznamka;
                tbHlaseni.Text = data.Hlaseni;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool ok = true;
            bool existNazev = false;

            //načtení položek
            string klic = tbOznaceni.Text;
            string nazev = tbNazev.Text;

            //uložení skupiny
            if (!EditMode)   //nová skupina
            {
                // These overloads take no ID. If the name exists, the || skips the key check, so
                // existNazev tells which message to show.
                if ((existNazev = SelbeVanine.ExistsSkupinaNazev(nazev)) || (SelbeVanine.ExistsSkupinaKlic(klic)))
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
                    Guid typOtvirkyID = (Guid)cbTypOtvirky.SelectedValue;
                    //načtení atributů z ovládacích prvků
                    bool klika = cbKlika.IsChecked.Value;
                    // Horizontal maps to 1, and anything else to 2, including the case where
                    // neither button is checked. This is the reverse of the mapping in LoadData.
                    int umisteniKliky = rbHoriz.IsChecked == true ? 1 : 2;
                    Guid tvarID = (Guid)cbTvary.SelectedValue;
                    string poznamka = tbPoznamka.Text;
                    if (!EditMode)   //nová skupina
                    {
                        SelbeVanine engine = new SelbeVanine();
                        // New records are saved without the customer and Hlaseni values; only
                        // EditSkupiny receives them.
                        engine.AddSkupiny(klic, nazev, typOtvirkyID, klika, umisteniKliky, tvarID, poznamka);
                    }
                }

            }
            else  //editace existující skupiny
            {
                //načtení atributů z ovládacích prvků
                Guid typOtvirkyID = (Guid)cbTypOtvirky.SelectedValue;
                //načtení atributů z ovládacích prvků
                bool klika = cbKlika.IsChecked.Value;
                int umisteniKliky = rbHoriz.IsChecked == true ? 1 : 2;
                Guid tvarID = (Guid)cbTvary.SelectedValue;
                Guid zakaznikID = (Guid)cbZakaznik.SelectedValue;
                string hlaseni = tbHlaseni.Text;
                string poznamka = tbPoznamka.Text;
                SelbeVanine engine = new SelbeVanine();
                // Edits are saved without the name and key existence checks used for new records.
                engine.EditSkupiny(Skupina.SkupinaID, klic, nazev, typOtvirkyID, klika, umisteniKliky, tvarID, zakaznikID, hlaseni, poznamka);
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
