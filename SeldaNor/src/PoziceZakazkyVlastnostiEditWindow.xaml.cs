using SelbeVan;
using Bralarex.PropertyPanel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PoziceZakazkyVlastnostiEditWindow.xaml
    /// </summary>
    public partial class PoziceZakazkyVlastnostiEditWindow : Window
    {
        public Guid HotoveSestavyID { get; set; }
        public Guid PoziceZakazkyID { get; set; }
        public Guid ZakaznikID { get; set; }

        public List<HodnotaHotovychSestav> HodnotyHotovychSestav { get; set; }

        public PoziceZakazkyVlastnostiEditWindow()
        {
            InitializeComponent();
            HodnotyHotovychSestav = new List<HodnotaHotovychSestav>();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadVlastnostiData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // otestovat na prazdne hodnoty
            List<PropertyPanelData> ppls = ppcHotovaSestavaProp.PropertyItems.Cast<PropertyPanelData>().ToList();
            foreach (PropertyPanelData ppd in ppls)
            {
                switch (ppd.DisplayAs)
                {
                    case PropertyControlType.Number:
                    case PropertyControlType.String:
                        // Only text and number properties must be filled. Booleans and lists
                        // always hold a value, so they are not checked.
                        if (string.IsNullOrEmpty(ppd.Value?.ToString()))
                        {
                            MessageBox.Show($"Vlastnost {ppd.DisplayName} není vyplněna.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Save runs only after every required value passes. DialogResult is set last, so the
            // caller sees true only when HodnotyHotovychSestav holds the new values.
            SaveVlastnostiData();

            DialogResult = true;
            Close();
        }

        // nacte data do property panelu
        void LoadVlastnostiData()
        {
            SelbeVanine engine = new SelbeVanine();
            List<vw_DataPropHotoveSestavyHodnoty> hsHodnoty = new List<vw_DataPropHotoveSestavyHodnoty>();

            // An empty PoziceZakazkyID means the properties come from the finished assembly
            // itself. Otherwise they come from the order item.
            hsHodnoty = PoziceZakazkyID.Equals(Guid.Empty) ?
                                                    engine.GetDataPropHotoveSestavy(HotoveSestavyID, ZakaznikID) :
                                                        engine.GetDataPropHotoveSestavyEx(this.PoziceZakazkyID, this.ZakaznikID);

            var propList = new List<PropertyPanelData>();
            foreach (var hsHodnota in hsHodnoty)
            {
                PropertyControlType inputControlType = PropertyControlType.String; // default input control type
                // A value already collected in HodnotyHotovychSestav takes precedence over the
                // stored one. Reopening the dialog with the same instance therefore shows the
                // previous edits and not the database values.
                object hodnota = HodnotyHotovychSestav.FirstOrDefault(f => f.VlastnostID.Equals(hsHodnota.VlastnostID)) == null ? hsHodnota.Hodnota : HodnotyHotovychSestav.FirstOrDefault(f => f.VlastnostID.Equals(hsHodnota.VlastnostID)).Hodnota;
                // zjistit, ze jde o vlastnost, ktera je definovana v NATIV
                if (hsHodnota.Typ.Value > 1000)
                {
                    inputControlType = PropertyControlType.List; // vycet
                    var nativVlastnosti = engine.GetNativVlastnost(hsHodnota.Typ.Value);
                    List<PropertyPair> ppxlist = new List<PropertyPair>(nativVlastnosti.Count);
                    nativVlastnosti.ForEach(nv => { ppxlist.Add(new PropertyPair() { Val = nv.VlastnostID, Text = nv.Hodnota }); });
                    PropertyList ppl = new PropertyList();

                    ppl.Items = ppxlist;
                    if (hodnota != null)
                    {
                        try
                        {
                            var srcVlastnost = new Guid((string)hodnota);
                            // Index of the option whose Guid matches the stored value. If nothing
                            // matches, FirstOrDefault yields null and reading .index throws. The
                            // catch below then selects the first option. A stored value that is
                            // not a Guid string also lands in that catch.
                            var nvIndex = ppxlist.Select((pp, index) => new { pp, index }).FirstOrDefault(pair => ((Guid)pair.pp.Val).Equals(srcVlastnost)).index;
                            ppl.SelectedValue = nvIndex;
                        }
                        catch (Exception)
                        {
                            ppl.SelectedValue = 0;
                        }
                    }
                    else
                    {
                        // prislo null
                        // nastav default value
                        ppl.SelectedValue = 0;
                    }
                    hodnota = ppl;
                }
                else
                {
                    switch (hsHodnota.Typ.Value)
                    {
                        case 1:
                            inputControlType = PropertyControlType.Boolean;
                            if (hodnota != null)
                            {
                                // Boolean.Parse accepts only "True" or "False" in any letter case.
                                // Any other text throws here.
                                hodnota = Boolean.Parse((string)hodnota);
                            }
                            break;
                        case 2:
                        case 4:
                            inputControlType = PropertyControlType.Number;
                            if (hodnota != null)
                            {
                                // The comma is swapped for a dot before parsing with the invariant
                                // culture. For example "2,5" becomes "2.5", so both forms read as 2.5
                                // whatever the current culture is.
                                hodnota = Double.Parse(((string)hodnota).Replace(',', '.'), CultureInfo.InvariantCulture);
                            }
                            break;
                        case 3: //vycet
                            inputControlType = PropertyControlType.List;
                            // Options are sorted by their text, so the stored index refers to this
                            // sorted order. The save step reads Items by that same index, so the
                            // two always agree.
                            var vlastnost = engine.GetVlastnostEnumList(hsHodnota.VlastnostID).OrderBy(vv => vv.Hodnota).ToList();
                            List<PropertyPair> ppxlist = new List<PropertyPair>(vlastnost.Count);
                            foreach (var vv in vlastnost)
                            {
                                PropertyPair pp = new PropertyPair();
                                pp.Text = vv.Hodnota;
                                pp.Val = vv.VlastnostiVycetID;
                                ppxlist.Add(pp);
                            }
                            PropertyList ppl = new PropertyList();

                            ppl.Items = ppxlist;
                            if (hodnota != null)
                            {
                                try
                                {
                                    var srcVlastnost = new Guid((string)hodnota);
                                    // Same lookup as the NATIV list. A missing or unparsable value
                                    // falls back to index 0.
                                    var nvIndex = ppxlist.Select((pp, index) => new { pp, index }).FirstOrDefault(pair => ((Guid)pair.pp.Val).Equals(srcVlastnost)).index;
                                    ppl.SelectedValue = nvIndex;
                                }
                                catch (Exception)
                                {
                                    ppl.SelectedValue = 0;
                                }
                            }
                            else
                            {
                                // prislo null
                                // nastav default value
                                ppl.SelectedValue = 0;
                            }

                            hodnota = ppl;
                            break;
                        case 5: //zakaznik
                            inputControlType = PropertyControlType.List; // vycet
                            var zakazniky = engine.GetZakazniciList();

                            List<PropertyPair> ppxzakazniky = new List<PropertyPair>(zakazniky.Count);
                            foreach (var zakaznik in zakazniky)
                            {
                                PropertyPair pp = new PropertyPair();
                                pp.Text = zakaznik.Nazev;
                                pp.Val = zakaznik.ZakaznikID;
                                ppxzakazniky.Add(pp);
                            }


                            PropertyList pplZakaznici = new PropertyList();

                            pplZakaznici.Items = ppxzakazniky;
                            if (hodnota != null)
                            {
                                try
                                {
                                    var srcVlastnost = new Guid((string)hodnota);
                                    // Customers are matched by ZakaznikID. A missing or unparsable
                                    // value falls back to the first customer.
                                    var nvIndex = ppxzakazniky.Select((pp, index) => new { pp, index }).FirstOrDefault(pair => ((Guid)pair.pp.Val).Equals(srcVlastnost)).index;
                                    pplZakaznici.SelectedValue = nvIndex;
                                }
                                catch (Exception)
                                {
                                    pplZakaznici.SelectedValue = 0;
                                }
                            }
                            else
                            {
                                // prislo null
                                // nastav default value
                                pplZakaznici.SelectedValue = 0;
                            }
                            hodnota = pplZakaznici;

                            break;
                        default:
                            break;
                    }
                }
                VlastnostTyp2ColorConverter vtcc = new VlastnostTyp2ColorConverter();
                // The converter returns a color name as a string, and it is turned into a WPF
                // color for the property label.
                var jmenovka = System.Drawing.Color.FromName((string)vtcc.Convert(hsHodnota.Typ.Value, null, null, null));
                var jmenovkaColor = System.Windows.Media.Color.FromArgb(jmenovka.A, jmenovka.R, jmenovka.G, jmenovka.B);
                var ppd = new PropertyPanelData(inputControlType, hsHodnota.Nazev, hodnota, jmenovkaColor);
                VlastnostiDataStruct vs = new VlastnostiDataStruct();
                vs.Vlastnosti2StructID = hsHodnota.Vlastnosti2HotoveSestavyID;
                vs.StructID = hsHodnota.HotovaSestava;
                vs.Vlastnost = hsHodnota.VlastnostID;
                // Carries the property and assembly keys, so SaveVlastnostiData can build a record
                // without looking up the source row again.
                ppd.AdditionalData = vs;
                propList.Add(ppd);
            }
            ppcHotovaSestavaProp.PropertyItems = propList.ToList<IPropertyPanelData>();
        }

        void SaveVlastnostiData()
        {
            var structKey = HotoveSestavyID;
            var ppls = ppcHotovaSestavaProp.PropertyItems.Cast<PropertyPanelData>().ToList();
            var dataCount = ppls.Count();
            var VlastnostiHodnotyList = new List<HodnotaHotovychSestav>(dataCount);
            for (int i = 0; i < dataCount; i++)
            {
                if (ppls[i].Value != null)
                {
                    // ToString is the default stored text. List and interval types replace it
                    // below with their own encoding.
                    string hodnota = ppls[i].Value.ToString();
                    if (ppls[i].DisplayAs == PropertyControlType.List1)
                    {
                        var lVal = (PropertyList)ppls[i].Value;
                        // -1 means nothing is selected. In that case the ToString text of the list
                        // is left as the value.
                        var lIndex = (int)lVal.SelectedValue;
                        if (lIndex > -1)
                        {
                            // A list is saved as the Guid of the chosen option, not its display
                            // text or index.
                            hodnota = ((Guid)lVal.Items[lIndex].Val).ToString();
                        }
                    }
                    if (ppls[i].DisplayAs == PropertyControlType.Interval)
                    {
                        StringBuilder sb = new StringBuilder();
                        var intVal = (PropertyInterval)ppls[i].Value;
                        sb.Append(intVal.Min);
                        // Min and max are joined by a newline. For example, 10 and 20 are stored
                        // as "10\n20".
                        sb.Append('\n');
                        sb.Append(intVal.Max);
                        hodnota = sb.ToString();
                    }
                    if (ppls[i].DisplayAs == PropertyControlType.List)
                    {
                        var lVal = (PropertyList)ppls[i].Value;
                        var lIndex = (int)lVal.SelectedValue;
                        if (lIndex > -1)
                        {
                            hodnota = ((Guid)lVal.Items[lIndex].Val).ToString();
                        }
                    }
                    var subKey = (VlastnostiDataStruct)ppls[i].AdditionalData;
                    // Empty values produce no record, so the result may hold fewer items than the
                    // panel shows.
                    if (!String.IsNullOrEmpty(hodnota))
                    {
                        // Every save creates a new record Guid. The records are keyed to
                        // HotoveSestavyID, even when the data was loaded by order item.
                        HodnotaHotovychSestav hHS = new HodnotaHotovychSestav(Guid.NewGuid(), structKey, subKey.Vlastnost, hodnota);
                        VlastnostiHodnotyList.Add(hHS);
                    }
                }
            }

            // Replaces the whole list. Values from earlier saves that are now empty are dropped.
            HodnotyHotovychSestav = VlastnostiHodnotyList;

        }
    }

#if VLASTNOSTI_DATA_STRUCT // the class VlastnostiDataStruct of BaseStructures.cs is the one built
    /// <summary>
    /// struktura spojuje dohromady data z Vlastnosti2HotoveSestavy = Vlastnosti2StructID, HotovaSestava = StructID, Vlastnost (Vlastnosti)
    /// </summary>
    struct VlastnostiDataStruct
    {
        /// <summary>
        /// Vlastnosti2StructID (UNIQUEIDENTIFIER) NOT NULL
        /// </summary>
        public Guid Vlastnosti2StructID;
        /// <summary>
        /// Struct (HotovaSestava_ID) NOT NULL
        /// </summary>
        public Guid StructID;
        /// <summary>
        /// Vlastnost (Vlastnosti_ID) NOT NULL
        /// </summary>
        public Guid Vlastnost;
    }
#endif
}
