/*
 * Shows a dialog for creating or editing a record with a key, a name, a chosen Sestava and a grid
 * of typed property values, some of them per customer. Window_Loaded fills the Sestava and
 * customer-filter lists and, in edit mode, loads the stored values. LoadVlastnostiData turns
 * stored rows into panel items. SaveVlastnostiData writes the panel back by deleting every row for
 * _HotoveSestavyID and inserting them again. Load Data merges the chosen Sestava's definitions
 * with the stored values, and the custom-data buttons add or remove one customer row and reload.
 * temp_props and pom_pplist hold the rows and panel items of the most recent load.
 */
using SelbeVan;
using Bralarex.PropertyPanel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using WPFUtils;

namespace SeldaNor
{
    public partial class HotovaSestavaWindow : Window
    {
        #region data properties
        /// <summary>
        /// In edit mode, _Klic, _Nazev and _Sestava fill the text boxes and the selection at load.
        /// okButton_Click copies the entered values back into them before saving, so a caller can
        /// read them once DialogResult is true.
        /// </summary>
        public string _Klic { get; set; }
        public string _Nazev { get; set; }
        public Sestava _Sestava { get; set; }
        /// <summary>
        /// Every read, write and delete of stored values is keyed by this ID. Here only the
        /// constructor assigns it, to Guid.Empty, so it must be set before the window loads in edit
        /// mode.
        /// </summary>
        public Guid _HotoveSestavyID { get; set; }
        /// <summary>
        /// When true, Window_Loaded loads stored values and okButton_Click calls EditHotovaSestava
        /// after the required-text check. When false, the data buttons start disabled and
        /// AddHotovaSestava is called.
        /// </summary>
        public Boolean EditMode { get; set; }
        /// <summary>
        /// Window_Loaded dereferences it for the filter's customer list and for the admin check, so
        /// it must be set before the window is shown.
        /// </summary>
        public Uzivatele CurrUser { get; set; }
        /// <summary>
        /// Rows from the last LoadVlastnostiData; while a customer filter is set, only that
        /// customer's rows. CheckProps and the lookup in SaveVlastnostiData compare against it.
        /// </summary>
        private List<vw_DataPropHotoveSestavyHodnoty> temp_props;
        /// <summary>
        /// Panel items from the last LoadVlastnostiData. btDeleteCustomData_Click finds the
        /// selected item here by DPID.
        /// </summary>
        private List<PropertyPanelDataEx> pom_pplist;
        /// <summary>
        /// Panel items built by the last accepted Load Data. Their count decides which data buttons
        /// are enabled at the end of btLoadData_Click.
        /// </summary>
        private List<PropertyPanelDataEx> curr_pplist;
        /// <summary>
        /// Blank items, one per definition property, handed to VlastnostiZakazniciWindow as
        /// PropData. The list is rebuilt on each click of the add button.
        /// </summary>
        private List<PropertyPanelDataEx> hsVlastnostiList;
        /// <summary>
        /// Pairs a definition property with a value text, so GetValue can choose a control and
        /// convert the value.
        /// </summary>
        public class DoplVlastnosti
        {
            public string Nazev { get; set; }
            public int? Typ { get; set; }
            public string Hodnota { get; set; }
            public Guid Vlastnost { get; set; }

            public DoplVlastnosti() { }
            /// <summary>
            /// Starts with String.Empty, so GetValue finds nothing to parse. Boolean and numeric
            /// types keep the empty text, and combo types select index 0 because new Guid on an
            /// empty string throws.
            /// </summary>
            public DoplVlastnosti(Vlastnosti v)
            {
                this.Nazev = v.Nazev;
                this.Typ = v.Typ;
                this.Hodnota = String.Empty;
                this.Vlastnost = v.VlastnostID;
            }
        }

        #endregion data properties

        #region constructors
        public HotovaSestavaWindow()
        {
            InitializeComponent();

            _HotoveSestavyID = Guid.Empty;
            temp_props = new List<vw_DataPropHotoveSestavyHodnoty>();
            pom_pplist = new List<PropertyPanelDataEx>();
            curr_pplist = new List<PropertyPanelDataEx>();

            hsVlastnostiList = new List<PropertyPanelDataEx>();
        }

        #endregion constructors

        #region event handlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine ke = new SelbeVanine();
            
            List<Sestava> sestavaList = ke.GetSestavaList();
            // StringAsIntComparer orders the Oznaceni values, and the first entry of the sorted
            // list becomes the default selection.
            sestavaList = sestavaList.OrderBy(o => o.Oznaceni, new StringAsIntComparer()).ToList();

            ucSestava.Data = sestavaList.ToArray();
            ucSestava.DisplayDataName = "Nazev";
            ucSestava.DataIndex = "Oznaceni";
            if (sestavaList.Count > 0)
            {
                Sestava firstSestava = sestavaList.FirstOrDefault();
                ucSestava.SelectedItem = firstSestava;
            }

            if (EditMode)
            {
                tbKlic.Text = _Klic;
                tbNazev.Text = _Nazev;

                // Selects the entry whose SestavaID equals that of _Sestava, so _Sestava must be
                // set in edit mode. If no entry matches, FirstOrDefault gives null and the
                // selection is cleared.
                Sestava selSes = sestavaList.Where(se => se.SestavaID.CompareTo(_Sestava.SestavaID) == 0).FirstOrDefault();
                ucSestava.SelectedItem = selSes;

                // cbFilter has no items yet at this point, so its SelectedValue is null and this
                // load takes the rows of every customer.
                LoadVlastnostiData();
            }
            else
            {
                // A new record has no stored values, so the data buttons and the filter stay off.
                btLoadData.IsEnabled = false;
                btDeleteData.IsEnabled = false;
                btAddCustomData.IsEnabled = false;
                cbFilter.IsEnabled = false;
            }

            // The filter list starts with a '-' entry whose ID is Guid.Empty, which
            // LoadVlastnostiData treats as no filter. After it come the customers returned for
            // CurrUser.
            List<Zakaznici> zList = ke.GetZakazniciList(CurrUser.UzivatelID);
            List<Zakaznici> lz = new List<Zakaznici>();
            Zakaznici nz = new Zakaznici();
            nz.ZakaznikID = Guid.Empty;
            nz.Nazev = "-";
            lz.Add(nz);
            lz.AddRange(zList);
            cbFilter.ItemsSource = lz;
            cbFilter.SelectedIndex = 0;

            //User rights
            if (!UserManager.IsUserAdmin(CurrUser))
            {
                // A non-admin user gets a read-only view. Every edit control is disabled, and OK
                // is both disabled and collapsed.
                tbKlic.IsEnabled = false;
                tbNazev.IsEnabled = false;
                btAddCustomData.IsEnabled = false;
                btDeleteCustomData.IsEnabled = false;
                btDeleteData.IsEnabled = false;
                btLoadData.IsEnabled = false;
                cbFilter.IsEnabled = false;
                ucSestava.IsEnabled = false;
                okButton.IsEnabled = false;
                okButton.Visibility = Visibility.Collapsed;
                ppcHotovaSestavaProp.IsEnabled = false;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // bCheck turns false only when the key check reports a clash. The dialog then stays
            // open after the warning.
            Boolean bCheck = true;
            //control - if exists key for hotova sestava
            foreach (TextBox productTextBox in this.FindVisualChildren<TextBox>())
            {
                // Any empty TextBox named tbNazev or tbKlic in the visual tree gets focus and
                // stops the save. Other empty text boxes are ignored.
                if (productTextBox != null && productTextBox.Text == "")
                {
                    if (productTextBox.Name == "tbNazev" || productTextBox.Name == "tbKlic")
                    {
                        productTextBox.Focus();
                        return;
                    }
                }
            }

            _Klic = tbKlic.Text;
            _Nazev = tbNazev.Text;
            _Sestava = (Sestava)ucSestava.SelectedItem;

            // The key is checked together with _HotoveSestavyID. If the check reports a clash, a
            // warning is shown and nothing is written.
            if (SelbeVanine.ExistsHotovaSestavaHodnota(_Klic, _HotoveSestavyID))
            {
                MessageBox.Show("Klic pro hotovou sestavu již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                bCheck = false;
            }
            else
            {
                SelbeVanine ke = new SelbeVanine();
                if (EditMode == false)
                {
                    // The record is added first. SaveVlastnostiData then writes the panel values
                    // keyed by _HotoveSestavyID.
                    ke.AddHotovaSestava(_Klic, _Nazev, _Sestava.SestavaID);
                    SaveVlastnostiData();
                }
                else
                {
                    // In edit mode, each plain or formatted text property must be non-empty. The
                    // first empty one is named in a warning, and the method returns before
                    // anything is written. Other control types are not checked.
                    foreach (PropertyPanelData item in ppcHotovaSestavaProp.PropertyItems.Cast<PropertyPanelData>().ToList())
                    {
                        switch (item.DisplayAs)
                        {
                            case PropertyControlType.FormattedText:
                            case PropertyControlType.PlainText:
                                if (String.IsNullOrEmpty(item.Value.ToString()))
                                {
                                    MessageBox.Show(String.Format("Vlastnost {0} není vyplněna.", item.DisplayName), "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    return;
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // The record's fields are updated before its values are rewritten.
                    ke.EditHotovaSestava(_HotoveSestavyID, _Klic, _Nazev, _Sestava.SestavaID);
                    SaveVlastnostiData();
                }
            }

            if (bCheck)
            {
                // Setting DialogResult to true tells the caller that the data was saved. In a
                // window opened with ShowDialog this also closes it.
                DialogResult = true;
                Close();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens RozmeryDefWindow modally, with this window as its owner.
            Boolean? res = new RozmeryDefWindow()
            {
                Owner = this
            }.ShowDialog();
        }

        private void btLoadData_Click(object sender, RoutedEventArgs e)
        {
            Boolean bValue = true;
            // The hourglass stays up for the whole rebuild and is hidden on the last line.
            HourGlass hg = new HourGlass();
            hg.Show(true);

            // Saving and then reloading makes temp_props match the current panel, including edits
            // not yet saved, before it is merged with the definitions.
            SaveVlastnostiData();
            LoadVlastnostiData();

            SelbeVanine ke = new SelbeVanine();
            // The definition properties of the selected Sestava, leaving out Typ 5, each wrapped
            // with an empty value.
            List<DoplVlastnosti> defVlastnostiList = ke.GetHotovaSestavaDefVlastnostiList(_Sestava.SestavaID).Where(w => w.Typ != 5).Select(s => new DoplVlastnosti(s)).ToList();

            // Stored rows with no definition of the same name, type and property ID. If the user
            // answers No, the panel keeps the rows loaded just above.
            List<vw_DataPropHotoveSestavyHodnoty> checkDPHS = CheckProps(defVlastnostiList, temp_props);
            if (checkDPHS.Count > 0)
            {
                bValue = MessageBox.Show("Chybí původní vlastnost " + String.Join(", ", checkDPHS.Select(s => s.Nazev).Distinct().OrderBy(o => o)) + "." + Environment.NewLine + "Pokračovat?"
                    , "Varování", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No ? false : true;
            }

            if (bValue)
            {
                // Each stored row of a defined property becomes its own item. A property with
                // values for three customers therefore gives three items, each labelled with its
                // customer, and a property with no row gives one blank item built from the
                // definition.
                List<PropertyPanelDataEx> pplist = new List<PropertyPanelDataEx>();
                foreach (DoplVlastnosti item in defVlastnostiList)
                {
                    VlastnostTyp2ColorConverter tvm = new VlastnostTyp2ColorConverter();
                    // The converter returns a color name for Typ. System.Drawing resolves the
                    // name, and its ARGB parts are copied into a WPF color.
                    System.Drawing.Color clr = System.Drawing.Color.FromName((string)tvm.Convert(item.Typ.Value, null, null, null));
                    System.Windows.Media.Color rgbcolor = System.Windows.Media.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                    List<vw_DataPropHotoveSestavyHodnoty> fCVlastnosti = temp_props.Where(w => w.VlastnostID.Equals(item.Vlastnost)).ToList();
                    if (fCVlastnosti.Count > 0)
                    {
                        fCVlastnosti.ForEach(vitem =>
                        {
                            DoplVlastnosti newItem = new DoplVlastnosti()
                            {
                                Nazev = vitem.Nazev,
                                Typ = vitem.Typ.Value,
                                Vlastnost = item.Vlastnost,
                                Hodnota = vitem.Hodnota
                            };

                            Tuple<PropertyControlType, object> value = GetValue(newItem);

                            // The label is '[ - ]' when the customer is Guid.Empty. Otherwise it
                            // is the customer's name in brackets.
                            string prop = vitem.Zakaznik.Equals(Guid.Empty) ? "[ - ]" : "[ " + ke.GetZakaznik(vitem.Zakaznik).Nazev + " ]";
                            // The display name and Typ come from the definition. The customer ID
                            // and property ID come from the stored row.
                            PropertyPanelDataEx ppd = new PropertyPanelDataEx(value.Item1, item.Nazev, value.Item2, rgbcolor, vitem.Zakaznik, prop) { AdditionalData = new VlastnostiDataStruct { Vlastnost = vitem.VlastnostID }, Typ = item.Typ.Value };
                            pplist.Add(ppd);
                        });
                    }
                    else
                    {
                        Tuple<PropertyControlType, object> value = GetValue(item);

                        PropertyPanelDataEx ppd = new PropertyPanelDataEx(value.Item1, item.Nazev, value.Item2, rgbcolor) { AdditionalData = new VlastnostiDataStruct { Vlastnost = item.Vlastnost }, Typ = item.Typ.Value };
                        pplist.Add(ppd);
                    }
                }

                ppcHotovaSestavaProp.PropertyItems = pplist.Cast<IPropertyPanelData>().ToList();
                curr_pplist = pplist;
            }

            // Writes the panel as it now stands. Stored rows it does not show, such as those of
            // properties no longer defined, are written back unchanged by SaveVlastnostiData.
            SaveVlastnostiData();

            // curr_pplist changes only when the rebuild was accepted. After a No, the buttons
            // follow the previous accepted Load Data, or stay off if there was none.
            btDeleteCustomData.IsEnabled = curr_pplist.Count > 0;
            btAddCustomData.IsEnabled = curr_pplist.Count > 0;
            btDeleteData.IsEnabled = curr_pplist.Count > 0;
            hg.Show(false);
        }

        /// <summary>
        /// Chooses the panel control and value for one property from its Typ. Above 1000 it is a
        /// read-only combo of GetNativVlastnost values; 1 is a check box; 2 and 4 are formatted
        /// numbers; 3 is a combo of the property's enum values; 5 is a combo of all customers;
        /// anything else is plain text. Combo values become a PropertyList whose SelectedValue is
        /// the index of the item whose Guid equals Hodnota.
        /// </summary>
        public static Tuple<PropertyControlType, object> GetValue(DoplVlastnosti item)
        {
            SelbeVanine ke = new SelbeVanine();
            PropertyControlType displayAs = PropertyControlType.PlainText;
            object itemValue = item.Hodnota;

            // Typ values above 1000 never reach the switch. The whole Typ is passed to
            // GetNativVlastnost to fetch the choices.
            if (item.Typ.Value > 1000)
            {
                displayAs = PropertyControlType.ComboBoxReadOnly;
                List<HodnotaNativVlastnosti> hnvList = ke.GetNativVlastnost(item.Typ.Value);
                List<PropertyPair> nativList = new List<PropertyPair>(hnvList.Count);
                hnvList.ForEach(nv => nativList.Add(new PropertyPair { Val = nv.VlastnostID, Text = nv.Hodnota }));
                PropertyList nativPl = new PropertyList { Items = nativList };

                if (itemValue != null)
                {
                    // Index 0 is selected when Hodnota is not a Guid, because the Guid constructor
                    // throws. It is also selected when no item has that Guid, because
                    // FirstOrDefault then returns null and reading index throws. With items A, B
                    // and C and Hodnota equal to C's Guid, SelectedValue is 2.
                    try
                    {
                        Guid hotovaValue = new Guid(item.Hodnota);
                        nativPl.SelectedValue = nativList.Select((pp, index) => new { pp, index }).FirstOrDefault(pp => ((Guid)pp.pp.Val).Equals(hotovaValue)).index;
                    }
                    catch (Exception)
                    {
                        nativPl.SelectedValue = 0;
                    }
                }
                else
                {
                    nativPl.SelectedValue = 0;
                }
                itemValue = nativPl;
            }
            else
            {
                switch (item.Typ.Value)
                {
                    case 1:     //bool
                        displayAs = PropertyControlType.CheckBox;
                        // If the text does not parse as a boolean, the raw string stays as the
                        // value.
                        if (itemValue != null && Boolean.TryParse(item.Hodnota, out bool bv))
                        {
                            itemValue = bv;
                        }
                        break;
                    case 2:     //double
                    case 4:     // čp z vazby
                        displayAs = PropertyControlType.FormattedText;
                        // The value is parsed after replacing ',' with '.'. The parse uses the
                        // invariant culture, so a stored "2.5" or "2,5" reads as 2.5 under any
                        // culture. If the parse fails, itemValue keeps the raw string.
                        if (itemValue != null && Double.TryParse(item.Hodnota.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double dv))
                        {
                            itemValue = dv;
                        }
                        break;
                    case 3:     //selectOption
                        displayAs = PropertyControlType.ComboBoxReadOnly;
                        // The choices are sorted by their text, and the stored Guid, not a
                        // position, picks the selected one.
                        List<VlastnostiVycet> vvList = ke.GetVlastnostEnumList(item.Vlastnost).OrderBy(vv => vv.Hodnota).ToList();
                        List<PropertyPair> vycetList = new List<PropertyPair>(vvList.Count);
                        foreach (VlastnostiVycet vv in vvList)
                        {
                            PropertyPair ppx = new PropertyPair();
                            ppx.Text = vv.Hodnota;
                            ppx.Val = vv.VlastnostiVycetID;
                            vycetList.Add(ppx);
                        }

                        PropertyList vycetPl = new PropertyList { Items = vycetList };
                        if (itemValue != null)
                        {
                            // Same selection rule as above: text that is unknown or not a Guid
                            // selects index 0.
                            try
                            {
                                Guid hotovaValue = new Guid(item.Hodnota);
                                vycetPl.SelectedValue = vycetList.Select((pp, index) => new { pp, index }).FirstOrDefault(pp => ((Guid)pp.pp.Val).Equals(hotovaValue)).index;
                            }
                            catch (Exception)
                            {
                                vycetPl.SelectedValue = 0;
                            }
                        }
                        else
                        {
                            vycetPl.SelectedValue = 0;
                        }
                        itemValue = vycetPl;
                        break;
                    case 5:     //zakaznik
                        displayAs = PropertyControlType.ComboBoxReadOnly;
                        // Lists every customer from GetZakazniciList without arguments, not the
                        // CurrUser list used by the filter.
                        List<Zakaznici> zList = ke.GetZakazniciList();
                        List<PropertyPair> zakList = new List<PropertyPair>(zList.Count);
                        foreach (Zakaznici zitem in zList)
                        {
                            PropertyPair zpp = new PropertyPair();
                            zpp.Text = zitem.Nazev;
                            zpp.Val = zitem.ZakaznikID;
                            zakList.Add(zpp);
                        }

                        PropertyList zakPl = new PropertyList { Items = zakList };
                        if (itemValue != null)
                        {
                            try
                            {
                                Guid hotovaValue = new Guid(item.Hodnota);
                                zakPl.SelectedValue = zakList.Select((pp, index) => new { pp, index }).FirstOrDefault(pp => ((Guid)pp.pp.Val).Equals(hotovaValue)).index;
                            }
                            catch (Exception)
                            {
                                zakPl.SelectedValue = 0;
                            }
                        }
                        else
                        {
                            zakPl.SelectedValue = 0;
                        }
                        itemValue = zakPl;
                        break;
                    // Any other Typ keeps Hodnota as plain text.
                    default:    //string
                        break;
                }
            }

            return new Tuple<PropertyControlType, object>(displayAs, itemValue);
        }

        /// <summary>
        /// Returns the stored rows that match no definition on name, type and property ID all at
        /// once, so a renamed or retyped property counts as missing. An empty temp_props gives an
        /// empty result. The parameter hides the field of the same name.
        /// </summary>
        private List<vw_DataPropHotoveSestavyHodnoty> CheckProps(List<DoplVlastnosti> vexlist, List<vw_DataPropHotoveSestavyHodnoty> temp_props)
        {
            List<vw_DataPropHotoveSestavyHodnoty> checkDPHSlist = new List<vw_DataPropHotoveSestavyHodnoty>();
            temp_props.ForEach(item =>
            {
                if (!vexlist.Exists(e => e.Nazev == item.Nazev && e.Typ == item.Typ && e.Vlastnost == item.VlastnostID))
                {
                    checkDPHSlist.Add(item);
                }
            });

            return checkDPHSlist;
        }

        private void btDeleteData_Click(object sender, RoutedEventArgs e)
        {
            HourGlass hg = new HourGlass();
            hg.Show(true);
            // Calls the one-argument delete for _HotoveSestavyID, the same call SaveVlastnostiData
            // uses before rewriting, then reloads the panel from storage.
            DeleteVlastnostiData();
            LoadVlastnostiData();
            hg.Show(false);
        }

        /// <summary>
        /// Rewrites every stored value of this assembly from the panel. All existing rows are
        /// deleted first, then one row is inserted for each panel item whose value converts to a
        /// non-empty string. An item with a null or empty value is therefore removed from storage.
        /// Stored rows that the panel does not show are inserted again unchanged.
        /// </summary>
        private void SaveVlastnostiData()
        {
            Guid HotovaSestava = _HotoveSestavyID;
            List<PropertyPanelDataEx> plist = new List<PropertyPanelDataEx>(ppcHotovaSestavaProp.PropertyItems.Count);
            // Items are copied out as PropertyPanelDataEx, the type this window puts into the
            // panel.
            ppcHotovaSestavaProp.PropertyItems.ForEach(item => plist.Add((PropertyPanelDataEx)item));

            int count = plist.Count;
            List<HodnotaHotovychSestav> hhslist = new List<HodnotaHotovychSestav>(count);
            for (int i = 0; i < count; i++)
            {
                Guid DPID = plist[i].DPID;
                if (plist[i].Value != null)
                {
                    // ToString gives the default stored text. A bool gives True or False, and a
                    // double is formatted in the current culture, so 2.5 becomes "2,5" under a
                    // comma culture; the loaders read that back by turning ',' into '.'.
                    String hhsValue = plist[i].Value.ToString();

                    // For list controls, the Guid of the selected item is stored. When
                    // SelectedValue is -1, the PropertyList's ToString text stays.
                    if (plist[i].DisplayAs == PropertyControlType.IndirectaList)
                    {
                        PropertyList selpl = (PropertyList)plist[i].Value;
                        int selectedIndex = (int)selpl.SelectedValue;
                        if (selectedIndex > -1)
                        {
                            hhsValue = ((Guid)selpl.Items[selectedIndex].Val).ToString();
                        }
                    }

                    if (plist[i].DisplayAs == PropertyControlType.Interval)
                    {
                        // An interval is stored as Min and Max joined by a line break, so 10 and
                        // 20 become "10", a newline, then "20".
                        StringBuilder sb = new StringBuilder();
                        var value = (PropertyInterval)plist[i].Value;
                        sb.Append(value.Min).Append('\n').Append(value.Max);
                        hhsValue = sb.ToString();
                    }


                    if (plist[i].DisplayAs == PropertyControlType.ComboBoxReadOnly)
                    {
                        PropertyList selcl = (PropertyList)plist[i].Value;
                        int selectedIndex = (int)selcl.SelectedValue;
                        if (selectedIndex > -1)
                        {
                            hhsValue = ((Guid)selcl.Items[selectedIndex].Val).ToString();
                        }
                    }

                    VlastnostiDataStruct vds = plist[i].AdditionalData as VlastnostiDataStruct;
                    if (!String.IsNullOrEmpty(hhsValue))
                    {
                        // Looks up the row in temp_props for the same property and customer.
                        // Without one, the property ID from the item's AdditionalData is used.
                        vw_DataPropHotoveSestavyHodnoty dphsh = temp_props.FirstOrDefault(f => f.VlastnostID == ((VlastnostiDataStruct)plist[i].AdditionalData).Vlastnost && f.Zakaznik == plist[i].ZakaznikID);
                        Guid vID = dphsh == null ? vds.Vlastnost : dphsh.VlastnostID;
                        HodnotaHotovychSestav hhs = new HodnotaHotovychSestav(Guid.NewGuid(), HotovaSestava, vID, hhsValue, plist[i].ZakaznikID);
                        hhslist.Add(hhs);
                    }
                }
            }

            SelbeVanine kre = new SelbeVanine();
            // A customer filter shows only part of the stored rows; those not in the panel are
            // written back as they stand.
            kre.GetDataPropHotoveSestavy(_HotoveSestavyID).Where(w => !plist.Any(p => ((VlastnostiDataStruct)p.AdditionalData).Vlastnost == w.VlastnostID && p.ZakaznikID == w.Zakaznik)).ToList()
                .ForEach(w => hhslist.Add(new HodnotaHotovychSestav(Guid.NewGuid(), HotovaSestava, w.VlastnostID, w.Hodnota, w.Zakaznik)));
            // The untouched rows were read before this delete. Swapping the two steps would lose
            // them.
            kre.DeleteHodnotyHotovychSestav(_HotoveSestavyID);
            kre.UpdateHodnotyHotovychSestav(hhslist);
        }

        private void DeleteVlastnostiData()
        {
            SelbeVanine kre = new SelbeVanine();
            kre.DeleteHodnotyHotovychSestav(_HotoveSestavyID);
        }

        private void LoadVlastnostiData()
        {
            SelbeVanine hsn = new SelbeVanine();
            // All rows are read first. A filter with a non-empty customer replaces them with that
            // customer's rows; the '-' entry or a null selection keeps them all.
            List<vw_DataPropHotoveSestavyHodnoty> taschList = hsn.GetDataPropHotoveSestavy(_HotoveSestavyID);
            if (cbFilter.SelectedValue != null)
            {
                if (!((Guid)cbFilter.SelectedValue).Equals(Guid.Empty))
                {
                    taschList = hsn.GetDataPropHotoveSestavy(_HotoveSestavyID, (Guid)cbFilter.SelectedValue);
                }
            }
            List<PropertyPanelDataEx> ppxlist = new List<PropertyPanelDataEx>();

            foreach (vw_DataPropHotoveSestavyHodnoty item in taschList)
            {
                PropertyControlType displayAs = PropertyControlType.PlainText;
                object itemValue = (object)item.Hodnota;
                // The conversion follows GetValue except for booleans and numbers, handled below.
                if (item.Typ.Value > 1000)
                {
                    displayAs = PropertyControlType.ComboBoxReadOnly;
                    List<HodnotaNativVlastnosti> hnvList = hsn.GetNativVlastnost(item.Typ.Value);
                    List<PropertyPair> ppxList = new List<PropertyPair>(hnvList.Count);
                    hnvList.ForEach(nv => ppxList.Add(new PropertyPair { Text = nv.Hodnota, Val = nv.VlastnostID }));
                    PropertyList pl = new PropertyList { Items = ppxList };

                    if (itemValue != null)
                    {
                        try
                        {
                            Guid hotovaValue = new Guid(item.Hodnota);
                            int selIndex = ppxList.Select((pp, index) => new { pp, index }).FirstOrDefault(pp => ((Guid)pp.pp.Val).Equals(hotovaValue)).index;
                            pl.SelectedValue = selIndex;
                        }
                        catch (Exception)
                        {
                            pl.SelectedValue = 0;
                        }
                    }
                    else
                    {
                        pl.SelectedValue = 0;
                    }
                    itemValue = pl;
                }
                else
                {
                    switch (item.Typ.Value)
                    {
                        case 1:     //bool
                            displayAs = PropertyControlType.CheckBox;
                            // Boolean.Parse accepts only true or false, in any case. Any other
                            // text raises FormatException here, whereas GetValue would keep the
                            // text.
                            if (itemValue != null) itemValue = Boolean.Parse(item.Hodnota);
                            break;
                        case 2:     //double
                        case 4:     // čp z vazby
                            displayAs = PropertyControlType.FormattedText;
                            // A number that does not parse shows as 0 here, not as its text.
                            if (itemValue != null) itemValue = Double.TryParse(item.Hodnota.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double vh) ? vh : 0;
                            break;
                        case 3:     //selectOption
                            displayAs = PropertyControlType.ComboBoxReadOnly;
                            List<VlastnostiVycet> vvList = hsn.GetVlastnostEnumList(item.VlastnostID).OrderBy(vv => vv.Hodnota).ToList();
                            List<PropertyPair> ppxList = new List<PropertyPair>(vvList.Count);
                            foreach (VlastnostiVycet vv in vvList)
                            {
                                PropertyPair ppx = new PropertyPair();
                                ppx.Text = vv.Hodnota;
                                ppx.Val = vv.VlastnostiVycetID;
                                ppxList.Add(ppx);
                            }

                            PropertyList pl = new PropertyList { Items = ppxList };
                            if (itemValue != null)
                            {
                                try
                                {
                                    Guid hotovaValue = new Guid(item.Hodnota);
                                    int selIndex = ppxList.Select((pp, index) => new { pp, index }).FirstOrDefault(pp => ((Guid)pp.pp.Val).Equals(hotovaValue)).index;
                                    pl.SelectedValue = selIndex;
                                }
                                catch (Exception)
                                {
                                    pl.SelectedValue = 0;
                                }
                            }
                            else
                            {
                                pl.SelectedValue = 0;
                            }
                            itemValue = pl;
                            break;
                        case 5:     //zakaznik
                            displayAs = PropertyControlType.ComboBoxReadOnly;
                            List<Zakaznici> zList = hsn.GetZakazniciList();
                            List<PropertyPair> ppList = new List<PropertyPair>(zList.Count);
                            foreach (Zakaznici zitem in zList)
                            {
                                PropertyPair pp = new PropertyPair();
                                pp.Text = zitem.Nazev;
                                pp.Val = zitem.ZakaznikID;
                                ppList.Add(pp);
                            }

                            // pl is the variable declared in the selectOption section, since all
                            // sections of a switch share one scope.
                            pl = new PropertyList { Items = ppList };
                            if (itemValue != null)
                            {
                                try
                                {
                                    Guid hotovaValue = new Guid(item.Hodnota);
                                    int selIndex = ppList.Select((pp, index) => new { pp, index }).FirstOrDefault(pp => ((Guid)pp.pp.Val).Equals(hotovaValue)).index;
                                    pl.SelectedValue = selIndex;
                                }
                                catch (Exception)
                                {
                                    pl.SelectedValue = 0;
                                }
                            }
                            else
                            {
                                pl.SelectedValue = 0;
                            }
                            itemValue = pl;
                            break;
                        default:    //string
                            break;
                    }
                }

                VlastnostTyp2ColorConverter tvm = new VlastnostTyp2ColorConverter();
                System.Drawing.Color clr = System.Drawing.Color.FromName((string)tvm.Convert(item.Typ.Value, null, null, null));
                System.Windows.Media.Color rgbcolor = System.Windows.Media.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                PropertyPanelDataEx ppd = new PropertyPanelDataEx(displayAs, item.Nazev, itemValue, rgbcolor);
                ppd.Typ = item.Typ.Value;
                // Vlastnosti2StructID keeps the row's Vlastnosti2HotoveSestavyID, which
                // btDeleteCustomData_Click passes to the delete.
                ppd.AdditionalData = new VlastnostiDataStruct { Vlastnosti2StructID = item.Vlastnosti2HotoveSestavyID, StructID = item.HotovaSestava, Vlastnost = item.VlastnostID };
                ppd.ZakaznikID = item.Zakaznik;

                // Each row with a customer fetches that customer's name for its label. General
                // rows show '[ - ]'.
                if (item.Zakaznik != Guid.Empty)
                {
                    Zakaznici z = hsn.GetZakaznik(item.Zakaznik);
                    ppd.Zakaznik = "[ " + z.Nazev + " ]";
                }
                else
                {
                    ppd.Zakaznik = "[ - ]";
                }

                ppxlist.Add(ppd);
            }
            // temp_props, the panel and pom_pplist are replaced together, so later saves and
            // deletes work from the same load.
            temp_props = taschList;
            ppcHotovaSestavaProp.PropertyItems = ppxlist.Cast<IPropertyPanelData>().ToList();

            pom_pplist = ppxlist;

            // The data buttons are on only when the load found rows. While the filter is set, only
            // that customer's rows count.
            btDeleteCustomData.IsEnabled = ppxlist.Count > 0;
            btAddCustomData.IsEnabled = ppxlist.Count > 0;
            btDeleteData.IsEnabled = ppxlist.Count > 0;
        }

        private void btAddCustomData_Click(object sender, RoutedEventArgs e)
        {
            HourGlass hg = new HourGlass();
            hg.Show(true);
            // Rebuilt on each click with one blank plain-text item per definition property,
            // leaving out Typ 5. Each item carries the record ID and property ID in
            // AdditionalData.
            hsVlastnostiList = new List<PropertyPanelDataEx>();
            VlastnostiZakazniciWindow ex = new VlastnostiZakazniciWindow();
            ex.Owner = this;
            ex.HotovaSestavaID = _HotoveSestavyID;

            SelbeVanine ke = new SelbeVanine();
            List<DoplVlastnosti> defVlastnostiList = ke.GetHotovaSestavaDefVlastnostiList(_Sestava.SestavaID).Where(w => w.Typ != 5).Select(s => new DoplVlastnosti(s)).ToList();

            VlastnostTyp2ColorConverter tvm = new VlastnostTyp2ColorConverter();
            defVlastnostiList.ForEach(item =>
            {
                System.Drawing.Color clr = System.Drawing.Color.FromName((string)tvm.Convert(item.Typ.Value, null, null, null));
                System.Windows.Media.Color rgbcolor = System.Windows.Media.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);

                PropertyControlType displayAs = PropertyControlType.PlainText;
                object itemValue = new object();
                PropertyPanelDataEx ppd = new PropertyPanelDataEx(displayAs, item.Nazev, itemValue, rgbcolor);
                ppd.Typ = item.Typ.Value;
                ppd.AdditionalData = new VlastnostiDataStruct { StructID = _HotoveSestavyID, Vlastnost = item.Vlastnost };

                hsVlastnostiList.Add(ppd);

            });

            ex.PropData = hsVlastnostiList;
            // The hourglass is hidden before the modal dialog opens.
            hg.Show(false);

            // A row is added only when the dialog returns true. The customer and property chosen
            // in the dialog are read back from it.
            Boolean? rs = ex.ShowDialog();
            if (rs != null && rs.Value == true)
            {
                Guid _Zakaznik = ex.Zakaznik;
                Guid _Vlastnost = ex.Vlastnost;
                // The new customer value copies the displayed value of the first panel row with
                // the chosen property. A property absent from the panel gives no value.
                String value = ppcHotovaSestavaProp.PropertyItems.FirstOrDefault(f => ((VlastnostiDataStruct)f.AdditionalData).Vlastnost == ex.Vlastnost)?.GetValueAsDisplay();

                // The row is added with Guid.Empty as its first argument. The reload that follows
                // replaces the panel from storage, so panel edits not yet saved are not kept.
                HodnotaHotovychSestav hhs = new HodnotaHotovychSestav(Guid.Empty, _HotoveSestavyID, _Vlastnost, value, _Zakaznik);
                ke.AddHodnotaHotovychSestav(hhs);

                LoadVlastnostiData();
            }
        }

        private void btDeleteCustomData_Click(object sender, RoutedEventArgs e)
        {
            // The item is found in pom_pplist by DPID, meaning among the rows from the last load.
            // With no row selected, or a row that Load Data rebuilt since, nothing is deleted.
            // A general row with Guid.Empty as its customer is refused, because only customer data
            // may be deleted here.
            PropertyPanelDataEx ppd = pom_pplist.FirstOrDefault(f => f.DPID == ppcHotovaSestavaProp.GetCurrentItem()?.DPID);
            if (ppd == null)
                return;
            if (ppd.ZakaznikID.Equals(Guid.Empty))
            {
                MessageBox.Show("Vybraná položka nejsou zákaznická data.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            SelbeVanine ke = new SelbeVanine();
            // Deletes by the item's Vlastnosti2StructID, then reloads so that pom_pplist and the
            // panel match storage again.
            ke.DeleteHodnotyHotovychSestav(_HotoveSestavyID, ((VlastnostiDataStruct)ppd.AdditionalData).Vlastnosti2StructID);
            LoadVlastnostiData();
        }
        #endregion event handlers

        /// <summary>
        /// Each filter change reloads from storage without saving first, so panel edits not yet
        /// saved are replaced.
        /// </summary>
        private void cbFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadVlastnostiData();
        }
    }
}
