using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input;

using Soldafen.Common.WPF;

namespace Bralarex.PropertyPanel
{
    /// <summary>
    /// Carries who added the property (name and id) and a Typ on top of the base property data.
    /// GetItemPanel and Refresh cast every panel item to this type, so only instances of it may go
    /// into the panel.
    /// </summary>
    public class PropertyPanelDataEx : PropertyPanelData 
    {
        /// <summary>
        /// Zde ukládám název zákazníka - pro zobrazení v grafické editaci
        /// </summary>
        public string Zakaznik { get; set; }
        /// <summary>
        /// Uložím zde ID zákazníka, který mi přidal danou položku - při editaci se nezobrazí a nebude editovatelná
        /// Naopak je editovatelná adminem přímo - takže se zobrazí (přímo v článku Slovníku, kde je namapováno na položky slovníku) 
        /// </summary>
        public Guid ZakaznikID { get; set; }
        public int Typ { get; set; }

        public PropertyPanelDataEx() : base()
        {
            ZakaznikID = Guid.Empty;
            Typ = 0; // typ 0 - nemá nastaveno / typ 1 - module  Slovník, pole "property panel" -- sem se zadaná položka uloží
        }
        /// <summary>
        /// The customer is left unset here and ZakaznikID stays Guid.Empty.
        /// </summary>
        public PropertyPanelDataEx(PropertyControlType aControlType, string aName, object aValue, Color clr) : base(aControlType, aName, aValue, clr)
        {
            ZakaznikID = Guid.Empty;
            Typ = 0; // typ 0 - nemá nastaveno / typ 1 - module  Slovník, pole "property panel" -- sem se zadaná položka uloží
        }
        public PropertyPanelDataEx(PropertyControlType aControlType, string aName, object aValue, Color clr, Guid aZakaznikID, string aZakaznik)
          : base(aControlType, aName, aValue, clr)
        {
            Zakaznik = aZakaznik;
            ZakaznikID = aZakaznikID;
            Typ = 0; 	// typ 0 - nemá nastaveno / typ 1 - module  Slovník, pole "property panel" -- sem se zadaná položka uloží
        }
        /// <summary>
        /// Copies field by field, including DPID. Refresh gives each item a new DPID anyway, so the
        /// copied one only lasts until the next rebuild.
        /// </summary>
        public PropertyPanelDataEx(PropertyPanelDataEx ppd) 
        {
            AdditionalData = ppd.AdditionalData;
            Colour = ppd.Colour;
            DisplayAs = ppd.DisplayAs;
            DisplayName = ppd.DisplayName;
            DPID = ppd.DPID;
            Value = ppd.Value;
            Zakaznik = ppd.Zakaznik;
            ZakaznikID = ppd.ZakaznikID;
            Typ = ppd.Typ;
        }
    }

    public partial class PropertyPanelControlEx : PropertyPanelBasicControl
    {
        /// <summary>
        /// The editors are sized from LabelWidth. The default of 150 makes each editor 300 wide.
        /// </summary>
        public PropertyPanelControlEx() : base()
        {
            InitializeComponent();
            LabelWidth = 150; // 150 je default
            enumlists = new List<ObservableCollection<string>>();
            // Musíme provést toto, protože valná většina controlu, která na tomhle dědí
            //    v jednom z voidů (nejspíš Refresh) volá PropertyPanelPanelData, resp. ta je uvnitř jiná proměnná, než ta, kterou potřebuji!!!
            _propertyItems = new List<IPropertyPanelData>(new List<PropertyPanelDataEx>());
            List<PropertyPanelDataEx> tmp = new System.Collections.Generic.List<PropertyPanelDataEx>();
            PropertyItems = tmp.ToList<IPropertyPanelData>();
            DisplayAsSimplyList = false;
        }

        /// <summary>
        /// Hotová metoda -- nevím, proč by bylo vhodné tady tohle provádět vícekrát
        /// Ale zase je sympatické, že se to dá vyvolat ručně a v runtime
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Builds the rows only when the panel is empty, so a repeated Loaded event does not
            // add a second set of rows.
            if (spPanel.Children.Count == 0)
            {
                Refresh();
            }
        }
        protected override  StackPanel GetStackPanel()
        {
            return spPanel;
        }
        /// <summary>
        /// Tato metoda mě celkem vyhovuje
        /// Pro mé účely ji nechám z větší části a pouze ji přidávám možnost zobrazit zákazníka
        /// 
        /// 2020-09-15 -- Přidávání nových komponent
        /// 
        /// </summary>
        protected DockPanel GetItemPanel(PropertyPanelDataEx item)
        {
            DockPanel dp = new DockPanel();
            dp.Margin = new Thickness(1.5);
            dp.LastChildFill = true;

            if(!DisplayAsSimplyList) // Pokud chceme jenom hodnoty
            {
                Label lbl = new Label();
                lbl.Content = item.DisplayName;
                lbl.Width = LabelWidth;
                lbl.Margin = new Thickness(5, 5, 0, 5);
                dp.Children.Add(lbl);
                DockPanel.SetDock(lbl, Dock.Left);
            }
            else // Pokud chceme zobrazit názvy a pod nimi texty
            {
                TextBox tbLbl = new TextBox();
                tbLbl.Text = item.DisplayName;
                tbLbl.IsReadOnly = true;
                tbLbl.Background = CreateBrush(item.Colour, false);
                tbLbl.Margin = new Thickness(1);
                dp.Children.Add(tbLbl);
                DockPanel.SetDock(tbLbl, Dock.Left);
            }

            // GotFocus eventhandler
            dp.GotFocus += new RoutedEventHandler(dp_GotFocus);
            dp.LostFocus += new RoutedEventHandler(dp_LostFocus);

            // The row name comes from the GUID. Hyphens are not allowed in an element Name, so
            // they become underscores, giving "dp_" followed by the GUID with '_' in place of '-'.
            string nameId = "dp_" + item.DPID.ToString();
            nameId = nameId.Replace('-', '_');
            dp.Name = nameId;
            dp.Background = CreateBrush(item.Colour, false);

            switch (item.DisplayAs)
            {
                #region TextBox
                case PropertyControlType.TextBox:
                    if (!DisplayAsSimplyList)
                    {
                        TextBox tb = new TextBox();
                        tb.Width = LabelWidth * 2;
                        tb.Text = item.Value as string;
                        dp.Children.Add(tb);
                    }
                    dp.ToolTip = "Typ Obecná editace - text";
                    break;
                #endregion
                #region NumberBox
                case PropertyControlType.NumberBox:
                    if (!DisplayAsSimplyList)
                    {
                        TextBox tb = new TextBox();
                        tb.Width = LabelWidth * 2;
                        // A Value that is not a double gives null, and null shows as an empty box.
                        double? di = item.Value as double?;
                        TextBoxMaskBehavior.SetMask(tb, MaskType.Decimal);
                        tb.Text = di.ToString();
                        dp.Children.Add(tb);
                    }
                    dp.ToolTip = "Typ Numerická editace - pouze čísla";
                    break;
                #endregion
                #region CheckBox
                case PropertyControlType.CheckBox:
                    if (!DisplayAsSimplyList)
                    {
                        CheckBox cb = new CheckBox();
                        cb.Width = LabelWidth * 2;
                        // A Value that is not a bool leaves the box unchecked.
                        bool? bo = item.Value as bool?;
                        cb.IsChecked = bo.HasValue ? bo.Value : false;
                        cb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        cb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        dp.Children.Add(cb);
                    }
                    dp.ToolTip = "Typ Ano/Ne";
                    break;
                #endregion
                #region ComboBox
                case PropertyControlType.ComboBox:
                    if (!DisplayAsSimplyList)
                    {
                        ComboBox cb = new ComboBox();
                        cb.Width = LabelWidth * 2;
                        // Value must be a PropertyList, and SelectedValue must unbox to int. The
                        // selection is applied only when the list has entries.
                        PropertyList pl = item.Value as PropertyList;
                        List<PropertyPair> lrr = pl.Items;
                        cb.ItemsSource = lrr;
                        cb.DisplayMemberPath = "Text";
                        if (lrr.Count > 0)
                        {
                            cb.SelectedIndex = (int)pl.SelectedValue;
                        }
                        dp.Children.Add(cb);
                    }
                    dp.ToolTip = "Typ Výběr z možností";
                    break;
                #endregion
                #region IntervalBox
                case PropertyControlType.IntervalBox:
                    if (!DisplayAsSimplyList)
                    {
                        ((Label)dp.Children[0]).VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        StackPanel spr = new StackPanel();
                        spr.Width = LabelWidth * 2;
                        spr.Orientation = Orientation.Vertical;
                        for (int i = 0; i < 2; i++)
                        {
                            DockPanel dpr = new DockPanel();
                            dpr.LastChildFill = true;
                            Label lbl = new Label();
                            lbl.Content = i == 0 ? "od" : "do";
                            lbl.Width = 40;
                            dpr.Children.Add(lbl);
                            // A missing interval shows the Min and Max of a default
                            // PropertyInterval.
                            PropertyInterval pl = item.Value as PropertyInterval;
                            if (pl == null)
                            {
                                pl = new PropertyInterval();
                            }
                            TextBox tb = new TextBox();
                            tb.Text = i == 0 ? pl.Min.ToString() : pl.Max.ToString();
                            dpr.Children.Add(tb);
                            spr.Children.Add(dpr);
                        }
                        dp.Children.Add(spr);
                    }
                    dp.ToolTip = "Typ Interval";
                    break;
                #endregion
                #region EnumBox
                case PropertyControlType.EnumBox:
                    if (!DisplayAsSimplyList)
                    {
                        Button btn = new Button();
                        btn.Content = "...";
                        btn.Width = 30;
                        btn.Click += new RoutedEventHandler(bt_Click);
                        // Docked right, so the "..." button sits beside the combo box.
                        DockPanel.SetDock(btn, Dock.Right);
                        dp.Children.Add(btn);
                        ComboBox cb = new ComboBox();
                        cb.Width = LabelWidth * 2;
                        ObservableCollection<string> lrr; // typ obol
                        List<string> z = item.Value as List<string>;
                        if (z != null)
                        {
                            lrr = new ObservableCollection<string>(z);
                        }
                        else
                            lrr = new ObservableCollection<string>();
                        enumlists.Add(lrr);
                        // pos is the 1-based count after the add. For the third EnumBox it is 3,
                        // enumlistmap maps this DPID to 3, and the row name gets the suffix "_3".
                        int pos = enumlists.Count;
                        enumlistmap.Add(item.DPID, pos);	//tady se udává jEnum –  je na shodném pořadí jako v enumlists
                        //a v prvku list<List<string>> je uloženo, kolik prvků disponuje jednotlivý prvek EnumBox
                        //Position v EnumListMap rovněž koresponduje s pozicí v Enumlists
                        Binding bndng = new Binding();
                        // Binds to the original list, not to the ObservableCollection kept in
                        // enumlists. A null list leaves the combo box empty.
                        bndng.Source = z;
                        cb.SetBinding(ComboBox.ItemsSourceProperty, bndng);
                        dp.Children.Add(cb);
                        if (z != null && z.Count > 0)
                        {
                            cb.SelectedIndex = 0;
                        }
                        dp.Name = dp.Name + "_" + pos.ToString();
                    }
                    dp.ToolTip = "Výčtový typ";
                    break; 
                #endregion
            }
            // The customer name is shown only outside simple-list mode.
            if (!DisplayAsSimplyList)
            {
                Label lbl = new Label();
                lbl.Content = item.Zakaznik;
                lbl.Width = LabelWidth * 2;
                lbl.Margin = new Thickness(5, 5, 0, 5);
                dp.Children.Add(lbl);
                DockPanel.SetDock(lbl, Dock.Right);
            }
            return dp;
        }
        /// <summary>
        /// 2020-09-15 -- Doplňuji tuto metodu, abych mohl do toho přidávat hodnotu rovnou z výběru
        /// </summary>
        public void AddItem(PropertyPanelDataEx ppd)
        {
            // Refresh below clears and rebuilds every row in sorted order, so the new item ends up
            // in its alphabetical place.
            _propertyItems.Add(ppd);
            var next = _propertyItems.Count;
            PropertyPanelDataEx ppdExt = (PropertyPanelDataEx)_propertyItems[next - 1];
            DockPanel dpNew = GetItemPanel(ppdExt);
            GetStackPanel().Children.Add(dpNew);
            Refresh();
        }
        public override void Refresh()
        {
            // Rebuilds every row from scratch. Items are sorted by DisplayName, and items with
            // equal names keep their existing order.
            GetStackPanel().Children.Clear();
            // Nejdřív udělám do _propertyItems seřazení!!!
            _propertyItems = _propertyItems.OrderBy(p => p.DisplayName).ToList<IPropertyPanelData>();
            for (int i = 0; i < _propertyItems.Count; i++)
            {
                // Each rebuild gives every item a new DPID, so row names and enumlistmap keys
                // change on every Refresh.
                _propertyItems[i].DPID = Guid.NewGuid();  // 10.02.2021 -- potřebuji kvůli správnému nastavení // 11.02.2021 - Hotovo!
                DockPanel dp = GetItemPanel((PropertyPanelDataEx)_propertyItems[i]);
                GetStackPanel().Children.Add(dp);
            }
            // Toto celkem vyřešilo problém s focusem
            FocusManager.SetIsFocusScope(this, true);
        }
    }
}
