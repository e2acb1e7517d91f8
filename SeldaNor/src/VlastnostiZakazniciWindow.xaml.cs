/*
 * Dialog for picking one customer and one property. Window_Loaded reads the customers from
 * SelbeVanine as tuples of name, customer number and ID. It loads the HotovaSestava for
 * HotovaSestavaID and fills the property combo from PropData through LoadVlastnostiData. OK stores
 * the two selected Guids in Zakaznik and Vlastnost and sets DialogResult true. PropData and
 * HotovaSestavaID must be set before the window loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Bralarex.PropertyPanel;

using SelbeVan;

namespace SeldaNor
{
    public partial class VlastnostiZakazniciWindow : Window
    {
        public Guid HotovaSestavaID { get => _HotovaSestavaID; set => _HotovaSestavaID = value; }
        private Guid _HotovaSestavaID;
        public Guid Vlastnost { get; private set; }
        public Guid Zakaznik { get; private set; }
        /// <summary>
        /// The AdditionalData of each item must be a VlastnostiDataStruct, or the cast in
        /// LoadVlastnostiData throws InvalidCastException.
        /// </summary>
        public List<PropertyPanelDataEx> PropData { get; internal set; }

        protected SelbeVan.HotovaSestava HSestava;

        /// <summary>
        /// Flattened combo item for one PropData entry; Popis holds the text form of Typ.
        /// </summary>
        protected class VlastnostX
        {
            public string Nazev { get; set; }
            public string Popis { get; set; }
            public int Typ { get; set; }
            public Color Colour { get; set; }
            public Guid VlastnostID { get; set; }
        }

        public VlastnostiZakazniciWindow()
        {
            InitializeComponent();
        }
  
        private void LoadVlastnostiData()
        {
            var data = new List<VlastnostX>();
            // The converter is called directly instead of through a binding, with null parameter
            // and culture, to turn the numeric Typ into display text.
            var cc = new VlastnostTyp2TextConverter();
            data = PropData.
                Select(s => new VlastnostX()
                {
                    Nazev = s.DisplayName,
                    Typ = s.Typ,
                    Colour = s.Colour,
                    VlastnostID = ((VlastnostiDataStruct)s.AdditionalData).Vlastnost,
                    Popis = (string)cc.Convert(s.Typ, null, null, null),
                }).
                ToList();
            cbVlastnost.ItemsSource = data;
            if (data.Count > 0)
            {
                cbVlastnost.SelectedIndex = 0;
            }
            else
            {
                // With no properties, OK is disabled, so okButton_Click does not unbox an empty
                // cbVlastnost selection.
                okButton.IsEnabled = false;
                cbVlastnost.IsEnabled = false;
            }            
        }

        #region Event Handler
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedValue must hold a Guid; unboxing null to Guid throws, so each combo needs a
            // selection.
            Zakaznik = (Guid)cbZakaznik.SelectedValue;
            Vlastnost = (Guid)cbVlastnost.SelectedValue;

            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();
            eng.GetSestavaList();
            // A customer without CisloOdberatele gets -1 as its number, so (Nazev, null, ID)
            // becomes (Nazev, -1, ID).
            var zakaznici = eng.GetZakazniciList().Select(s => new Tuple<string, int, Guid>(s.Nazev, s.CisloOdberatele ?? -1, s.ZakaznikID)).ToList();
            // Loaded before LoadVlastnostiData runs.
            HSestava = eng.GetHotovaSestava(this._HotovaSestavaID);

            LoadVlastnostiData();
            cbZakaznik.ItemsSource = zakaznici;
            if (zakaznici.Count > 0)
            {
                cbZakaznik.SelectedIndex = 0;
            }
        }
        #endregion
    }
}
