/*
 * Builds a WPF property editor that shows one row per IPropertyPanelData item inside a StackPanel
 * that a subclass supplies through GetStackPanel. Items come in through PropertyItems or AddItem.
 * Refresh sorts them by DisplayName, gives each a fresh DPID, and builds each row with
 * GetItemPanel: a DockPanel named after that DPID, holding a caption and an editor chosen by
 * DisplayAs. The focus and click handlers decode a row's name back into a Guid to track the
 * current row, which GetCurrentItem and DeleteCurrent use. GetCurrentItems reads the editors back
 * into copies of the items. EnumBox rows keep their values in enumlists, found through the 1-based
 * indices in enumlistmap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text;
using System.Windows.Data;
using System.Windows.Input;
using Soldafen.Common.WPF;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace Bralarex.PropertyPanel

{
    /// <summary>
    /// Interaction logic for PropertyPanel.xaml
    /// </summary>
    public partial class PropertyPanelControl : PropertyPanelBasicControl
    {
        /// <summary>
        /// The order here matters. enumlists and _propertyItems must exist before the PropertyItems
        /// setter runs, because its CleanData clears both, and LabelWidth must be set before
        /// Refresh builds the caption labels. The setter leaves an empty panel.
        /// </summary>
        public PropertyPanelControl()
        {
            InitializeComponent();
            this.LabelWidth = 95;
            enumlists = new List<ObservableCollection<string>>();
            this._propertyItems = new List<PropertyPanelData>().Cast<IPropertyPanelData>().ToList();
            var items = new List<PropertyPanelData>();
            PropertyItems = items.Cast<IPropertyPanelData>().ToList();
            this.DisplayAsSimplyList = false;
        }

        /// <summary>
        /// Rows are built only when the panel is still empty, so a panel filled before loading is
        /// not rebuilt; a rebuild would give every item a new DPID.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (spPanel.Children.Count == 0)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Hands the XAML StackPanel to the base class, which adds and removes all rows in it.
        /// </summary>
        protected override StackPanel GetStackPanel()
        {
            return spPanel;
        }
    }

    /// <summary>
    /// Holds the row-building and focus logic. Every method reaches the rows through GetStackPanel,
    /// which returns null here, so a subclass must override it.
    /// </summary>
    public class PropertyPanelBasicControl : UserControl
    {
        /// <summary>
        /// The 36-character id part of the focused row's name, with underscores in place of
        /// hyphens; set by dp_GotFocus and read by GetCurrentItem and DeleteCurrent.
        /// </summary>
        protected string currentItem;
        protected List<IPropertyPanelData> _propertyItems;
        /// <summary>
        /// Maps an EnumBox item's DPID to its 1-based position in enumlists, so the first EnumBox
        /// row gets 1 and uses enumlists[0].
        /// </summary>
        protected Dictionary<Guid, int> enumlistmap = new Dictionary<Guid, int>();
        /// <summary>
        /// One observable list per EnumBox row, holding the strings its combo box shows and the
        /// "..." button extends.
        /// </summary>
        protected List<ObservableCollection<string>> enumlists;

        /// <summary>
        /// When true, each row shows only a read-only name box with no editor, and GetCurrentItems
        /// returns each copied value as it was.
        /// </summary>
        public bool DisplayAsSimplyList
        {
            get;
            set;
        }

        public int LabelWidth
        {
            get;
            set;
        }

        /// <summary>
        /// The getter returns copies whose values are read from the editors. The setter keeps the
        /// given items but not the list object, since Refresh swaps in a new sorted list and
        /// overwrites each item's DPID.
        /// </summary>
        public List<IPropertyPanelData> PropertyItems
        {
            get
            {
                return this.GetCurrentItems();
            }
            set
            {
                this.CleanData();
                this._propertyItems = value;
                Refresh();
            }
        }

        public PropertyPanelBasicControl()
        {
        }

        /// <summary>
        /// Handles the "..." button of an EnumBox row. If the input dialog is confirmed, its text
        /// is appended to that row's list and becomes the selected entry.
        /// </summary>
        protected void bt_Click(object sender, RoutedEventArgs e)
        {
            var addItem = new InputWindow();
            addItem.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var result = addItem.ShowDialog();
            if (result != true) return;
            // The button's parent is the row. GetItemPanel adds the caption, then the button, then
            // the combo box, so the combo box sits at index 2.
            var dp = ((sender as System.Windows.Controls.Button).Parent as DockPanel);
            var cb = dp.Children[2] as ComboBox;

            // Skips the 3-character "dp_" prefix and takes the 36-character id, leaving out the
            // "_n" suffix that EnumBox rows carry.
            string name = dp.Name.Substring(3, 36);

            // Row names hold underscores because hyphens are not allowed in WPF element names, so
            // they are turned back into hyphens for the Guid parser.
            name = name.Replace('_', '-');
            var gi = new Guid(name);

            var listid = enumlistmap[gi];

            enumlists[listid - 1].Add(addItem.tbValue.Text);
            var pi = _propertyItems.Where(p => p.DPID.Equals(gi)).FirstOrDefault();
            // Stores a plain List<string> snapshot on the item, the form GetItemPanel reads when
            // the row is rebuilt.
            if (pi != null)
                pi.Value = new List<string>(this.enumlists[listid - 1]);

            // GetItemPanel bound the combo box to the item's original list, so it is rebound to
            // the observable list that now holds the new entry.
            Binding myBinding = new Binding();
            myBinding.Source = this.enumlists[listid - 1];
            cb.SetBinding(ComboBox.ItemsSourceProperty, myBinding);
            
            // The new entry is the last one, so Count - 1 selects it.
            cb.SelectedIndex = this.enumlists[listid - 1].Count - 1;
        }

        protected virtual StackPanel GetStackPanel()
        {
            return null;
        }

        /// <summary>
        /// Clears the rows, items, enum lists and index map together, so no index in enumlistmap is
        /// left pointing into a changed enumlists.
        /// </summary>
        protected void CleanData()
        {
            this.GetStackPanel().Children.RemoveRange(0, this.GetStackPanel().Children.Count);
            this._propertyItems.Clear();
            this.enumlists.Clear();
            this.enumlistmap.Clear();
        }

        /// <summary>
        /// GotFocus bubbles up from the editor inside a row, so the sender is the row DockPanel
        /// whose name encodes the item's DPID.
        /// </summary>
        protected void dp_GotFocus(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("GotFocus...");
            var dp = sender as DockPanel;
            var id = dp.Name;
            currentItem = dp.Name.Substring(3, 36);

            Trace.WriteLine(string.Format("{0} - {1}", sender.GetType().ToString(), dp.Name));

            string temp = currentItem.Replace('_', '-');

            Guid gi = new Guid(temp);

            // Both branches pass selected as true, so CreateBrush returns the system highlight
            // brush whether or not the item is found.
            var pi = _propertyItems.Where(p => p.DPID.Equals(gi)).FirstOrDefault();
            if (pi != null)
            {
                dp.Background = CreateBrush(pi.Colour, true);
            }
            else
            {
                dp.Background = CreateBrush(Colors.DarkOrange, true);
            }
        }

        /// <summary>
        /// Restores the item's own colour when focus leaves the row; a row whose id matches no item
        /// keeps its current background.
        /// </summary>
        protected void dp_LostFocus(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("LostFocus...");
            var dp = sender as DockPanel;
            var id = dp.Name;

            Trace.WriteLine(string.Format("{0} - {1}", sender.GetType().ToString(), dp.Name));

            String temp = dp.Name.Substring(3, 36);
            temp = temp.Replace('_', '-');
            Guid gi = new Guid(temp);
            var pi = _propertyItems.Where(p => p.DPID.Equals(gi)).FirstOrDefault();
            if (pi != null)
            {
                dp.Background = CreateBrush(pi.Colour, false);
            }
        }

        /// <summary>
        /// Lets a click on a row's caption label act like a click on its field by focusing the
        /// row's first editable control.
        /// </summary>
        protected void SpPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if(e.Source is Label)
            {
                var my = ((Label)e.Source).Parent;
                // Follows Parent links up to the nearest DockPanel; a caption label's parent is
                // its row directly.
                while(!(my is DockPanel))
                    my = ((ContentControl)my).Parent;

                if(my is DockPanel)
                {
                    var my2 = (DockPanel)my;
                    // Searches the whole visual tree for DockPanels with that name and stops at
                    // the first one in which a control accepts focus.
                    var myrs = FindVisualChildren<DockPanel>(this);
                    foreach (var myr in myrs)
                    {
                        if (myr != null && myr.Name == my2.Name)
                        {
                            if (SetFocusOnFirstControl(myr)) return;
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Preview pass for clicks that land on a row's own background rather than on a child, with
        /// the same focus search as the label handler.
        /// </summary>
        protected void SpPanel_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) 
        {
            if(e.Source is DockPanel)
            {
                var my = (DockPanel)e.Source;

                var myrs = FindVisualChildren<DockPanel>(this);
                foreach (var myr in myrs)
                {
                    if (myr != null && myr.Name == my.Name)
                    {
                        if (SetFocusOnFirstControl(myr)) return;
                    };
                }
            }
        }

        /// <summary>
        /// Depth-first search through StackPanel and DockPanel children that focuses the first
        /// TextBox, CheckBox, ListBox or ComboBox and returns true once one is found. In a TextBox
        /// row the caption is skipped and the editor is focused. In an EnumBox row the button is
        /// skipped and the combo box is focused. In simple-list mode the read-only name box comes
        /// first and takes focus, which marks its row as current.
        /// </summary>
        private bool SetFocusOnFirstControl(Object aControl)
        {
            bool ret = false;
            if (aControl is StackPanel mysp)
            {
                for (int i = 0, l = mysp.Children.Count; i < l; i++)
                {
                    ret = this.SetFocusOnFirstControl(mysp.Children[i]);
                    if (ret)
                        break;
                }
            }

            if (aControl is DockPanel mydp)
            {

                for (int i = 0, l = mydp.Children.Count; i < l; i++)
                {

                    ret = this.SetFocusOnFirstControl(mydp.Children[i]);
                    if (ret)
                        break;
                }
            }

            if (aControl is TextBox mytb)
            {
                mytb.Focus();
                ret = true;
            }

            if (aControl is CheckBox mycb)
            {
                mycb.Focus();
                ret = true;
            }

            if (aControl is ListBox mylb)
            {
                mylb.Focus();
                ret = true;
            }

            if (aControl is ComboBox myco)
            {
                myco.Focus();
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Lazily walks the visual tree depth-first, yielding each match of type T before its
        /// descendants; a null root yields nothing.
        /// </summary>
        private IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one row: the caption is child 0, docked left, and the editor is added last so
        /// LastChildFill stretches it. GetCurrentItems expects the editor at index 1, except for
        /// EnumBox, whose value is read from enumlists.
        /// </summary>
        protected virtual DockPanel GetItemPanel(IPropertyPanelData item)
        {
            var dp = new DockPanel();
            dp.Margin = new Thickness(1.5);
            dp.LastChildFill = true;

            if (DisplayAsSimplyList == false)
            {
                var lbl = new Label();
                lbl.Content = item.DisplayName;
                lbl.Width = this.LabelWidth;
                lbl.Margin = new Thickness(5, 5, 0, 5);
                dp.Children.Add(lbl);
                DockPanel.SetDock(lbl, Dock.Left);
            }
            else
            {
                // In simple-list mode the name appears in a read-only text box tinted with the
                // item colour, with no editor after it.
                var tb = new TextBox();
                tb.Text = item.DisplayName;
                tb.IsReadOnly = true;
                tb.Background = CreateBrush(item.Colour);
                tb.Margin = new Thickness(1);
                dp.Children.Add(tb);
                DockPanel.SetDock(tb, Dock.Left);
            }
            // These handlers highlight the row and record it as current whenever any control
            // inside it has focus.
            dp.GotFocus += dp_GotFocus;
            dp.LostFocus += dp_LostFocus;

            // The name encodes the DPID so the handlers can find the item; hyphens become
            // underscores because WPF element names may not contain them.
            var my_guid = "dp_" + item.DPID.ToString();
            my_guid = my_guid.Replace('-', '_');
            dp.Name = my_guid;
            dp.Background = CreateBrush(item.Colour);

            switch (item.DisplayAs)
            {
                case PropertyControlType.TextBox:
                    {
                        if (DisplayAsSimplyList == false)
                        {
                            var txtBox = new TextBox();

                            // A Value that is not a string gives null here.
                            txtBox.Text = item.Value as string;
                            dp.Children.Add(txtBox);
                        }
                        dp.ToolTip = "Typ Obecná editace - text";
                    }
                    break;
                case PropertyControlType.NumberBox:
                    {
                        if (DisplayAsSimplyList == false)
                        {
                            var txtBox = new TextBox();

                            // A Value that is not a double gives a null nullable, whose ToString
                            // is an empty string.
                            double? res = item.Value as double?;
                            TextBoxMaskBehavior.SetMask(txtBox, MaskType.Decimal);
                            txtBox.Text = res.ToString();
                            dp.Children.Add(txtBox);
                        }
                        dp.ToolTip = "Typ Numerická editace - pouze čísla";
                    }
                    break;
                case PropertyControlType.CheckBox:
                    {
                        if (DisplayAsSimplyList == false)
                        {
                            var chkBox = new CheckBox();
                            // A Value that is not a bool leaves the box unchecked.
                            bool? res = item.Value as bool?;
                            chkBox.IsChecked = res ?? false;
                            chkBox.VerticalAlignment = VerticalAlignment.Center;
                            chkBox.HorizontalAlignment = HorizontalAlignment.Left;
                            dp.Children.Add(chkBox);
                        }
                        dp.ToolTip = "Typ Ano/Ne";
                    }
                    break;
                case PropertyControlType.ComboBox:
                    {
                        if (DisplayAsSimplyList == false)
                        {
                            var cb = new ComboBox();
                            // Value must be a PropertyList with a non-null Items list; each entry
                            // shows its Text through DisplayMemberPath.
                            var l = item.Value as PropertyList;
                            var pl = l.Items;

                            cb.ItemsSource = pl;
                            cb.DisplayMemberPath = "Text";

                            if (pl.Count > 0)
                            {
                                // SelectedValue must hold a boxed int to unbox here; it is applied
                                // only when the list has entries.
                                cb.SelectedIndex = (int)l.SelectedValue;
                            }
                            dp.Children.Add(cb);
                        }
                        dp.ToolTip = "Typ Výběr z možností";
                    }
                    break;
                case PropertyControlType.IntervalBox:
                    {
                        if (DisplayAsSimplyList == false)
                        {
                            ((Label)dp.Children[0]).VerticalAlignment = VerticalAlignment.Center;
                            // Stacks two inner rows, the first showing Min and the second Max,
                            // each a 40-wide label followed by a text box.
                            var sp = new StackPanel();
                            sp.Orientation = Orientation.Vertical;
                            for (int i = 0; i < 2; i++)
                            {
                                var imp = new DockPanel();
                                imp.LastChildFill = true;
                                var lbl = new Label();
                                lbl.Content = i == 0 ? "od" : "do";
                                lbl.Width = 40;
                                imp.Children.Add(lbl);

                                // A missing or wrongly typed value falls back to a new
                                // PropertyInterval, so the boxes show 0 and 1.
                                var intv = item.Value as PropertyInterval;

                                if (intv == null)
                                {
                                    intv = new PropertyInterval();
                                }

                                var txt = new TextBox();
                                // Uses the current culture's number format; GetCurrentItems turns
                                // a typed dot back into that culture's decimal separator before
                                // parsing.
                                txt.Text = i == 0 ? intv.Min.ToString() : intv.Max.ToString();
                                imp.Children.Add(txt);
                                sp.Children.Add(imp);

                            }
                            dp.Children.Add(sp);
                        }
                        dp.ToolTip = "Typ Interval";
                    }
                    break;

                case PropertyControlType.EnumBox:
                    {
                        if (DisplayAsSimplyList == false)
                        {
                            // The button is added before the combo box and docked right, so the
                            // combo box fills the space between the caption and the button.
                            var btn = new Button();
                            btn.Content = "...";
                            btn.Width = 30;
                            btn.Click += new RoutedEventHandler(bt_Click);
                            DockPanel.SetDock(btn, Dock.Right);
                            dp.Children.Add(btn);

                            var cb = new ComboBox();
                            // Value is expected to be a List<string>. Its strings are copied into
                            // a new observable list, which is empty when Value is anything else.
                            var vals = item.Value as List<string>;
                            ObservableCollection<string> olist;
                            if (vals != null)
                                olist = new ObservableCollection<string>(vals);
                            else
                                olist = new ObservableCollection<string>();

                            this.enumlists.Add(olist);

                            // The list's 1-based position: for the third EnumBox row, cnt is 3 and
                            // its list is enumlists[2].
                            var cnt = this.enumlists.Count;
                            this.enumlistmap.Add(item.DPID, cnt);
                            Binding myBinding = new Binding();
                            // The combo box shows the item's original list, or nothing if Value
                            // was not a List<string>, until bt_Click rebinds it to the observable
                            // list.
                            myBinding.Source = vals;
                            cb.SetBinding(ComboBox.ItemsSourceProperty, myBinding);
                            dp.Children.Add(cb);

                            if (vals != null)
                            {
                                if (vals.Count > 0) cb.SelectedIndex = 0;
                            }
                            // Appends the list number, giving a name such as "dp_<id>_3".
                            // Substring(3, 36) still reads the id, and DeleteCurrent matches it
                            // with StartsWith.
                            dp.Name = dp.Name + "_" + cnt.ToString();
                        }
                        dp.ToolTip = "Výčtový typ";
                    }
                    break;
            }

            return dp;
        }

        /// <summary>
        /// Appends the item and builds a row for it, then Refresh rebuilds every row in name order,
        /// so the new item ends up at its sorted place with a new DPID.
        /// </summary>
        public void AddItem(IPropertyPanelData ppd)
        {
            this._propertyItems.Add(ppd);
            int cnt = this._propertyItems.Count;

            var item = this._propertyItems[cnt - 1];

            var dp = GetItemPanel(item);
            this.GetStackPanel().Children.Add(dp);
            Refresh();
        }

        /// <summary>
        /// Removes all items and rows, then leaves an empty panel.
        /// </summary>
        public void CleanAll()
        {
            this.CleanData();
            this.Refresh();
        }

        /// <summary>
        /// Gives the item colour as a brush, or the system highlight brush when selected, whatever
        /// the colour.
        /// </summary>
        public SolidColorBrush CreateBrush(Color color, bool selected = false)
        {
            if (!selected)
                return new SolidColorBrush(color);
            else
                return SystemColors.HighlightBrush;
        }

        /// <summary>
        /// Picks a fixed colour per control type, and Silver for any type not listed; with selected
        /// true every listed type gets the system highlight brush.
        /// </summary>
        public Brush CreateBrush(PropertyControlType type, bool selected = false)
        {
            Brush ret = new SolidColorBrush(Colors.Silver);
            Color c = Colors.Silver;
            switch (type)
            {
                case PropertyControlType.TextBox:
                    {
                        c = Colors.Cornsilk;
                        ret = selected ? SystemColors.HighlightBrush : CreateBrush(c);
                    }
                    break;
                case PropertyControlType.NumberBox:
                    {
                        c = Colors.Wheat;
                        ret = selected ? SystemColors.HighlightBrush : CreateBrush(c);
                    }
                    break;
                case PropertyControlType.IntervalBox:
                    {
                        c = Colors.PaleGreen;
                        ret = selected ? SystemColors.HighlightBrush : CreateBrush(c);
                    }
                    break;
                case PropertyControlType.CheckBox:
                    {
                        c = Colors.LightPink;
                        ret = selected ? SystemColors.HighlightBrush : CreateBrush(c);
                    }
                    break;
                case PropertyControlType.ComboBox:
                    {
                        c = Colors.PaleGreen;
                        ret = selected ? SystemColors.HighlightBrush : CreateBrush(c);
                    }
                    break;
                case PropertyControlType.EnumBox:
                    {
                        c = Colors.LightCyan;
                        ret = selected ? SystemColors.HighlightBrush : CreateBrush(c);
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Removes the focused row and its item, plus the row's enum list for an EnumBox, and then
        /// rebuilds the panel.
        /// </summary>
        public void DeleteCurrent()
        {
            string c0 = currentItem;
            // A prefix so the "_n" suffix of EnumBox row names still matches.
            string curritem = "dp_" + c0;
            IPropertyPanelData ppd = this.GetCurrentItem();

            for (int i = 0; i < this.GetStackPanel().Children.Count; i++)
            {
                // With no row focused, or a stale id, ppd is null and no row is removed.
                if (ppd != null && ((DockPanel)this.GetStackPanel().Children[i]).Name.StartsWith(curritem))
                {
                    this.GetStackPanel().Children.RemoveAt(i);
                    if (ppd.DisplayAs == PropertyControlType.EnumBox)
                    {
                        // Removes the row's list and shifts later indices down. With A→1, B→2, C→3
                        // and B deleted, enumlists[1] goes and C becomes 2, which again points at
                        // its list.
                        var groupid = enumlistmap[ppd.DPID];
                        enumlists.RemoveAt(groupid - 1);
                        enumlistmap.Remove(ppd.DPID);
                        var keys = enumlistmap.Keys.ToList();
                        foreach (var key in keys)
                        {
                            if (enumlistmap[key] >= groupid)
                                enumlistmap[key] -= 1;
                        }
                    }
                    this._propertyItems.Remove(ppd);
                    break;
                }
            };
            // The rebuild gives every item a new DPID, so the stored currentItem no longer matches
            // any row.
            Refresh();
        }

        /// <summary>
        /// Turns the stored row id back into a Guid and returns the matching item, or null when no
        /// row has been focused or no item has that DPID.
        /// </summary>
        public IPropertyPanelData GetCurrentItem()
        {
            IPropertyPanelData ret = null;
            string c0 = this.currentItem;
            if (c0 != null)
            {
                c0 = c0.Replace('_', '-');
                Guid gi = new Guid(c0);
                ret = this._propertyItems.Where(pi => pi.DPID.Equals(gi)).FirstOrDefault();
            }

            return ret;
        }

        /// <summary>
        /// Relies on row i in the StackPanel belonging to item i, which Refresh keeps by building
        /// the rows in list order.
        /// </summary>
        public List<IPropertyPanelData> GetCurrentItems()
        {
            List<IPropertyPanelData> retVal = new List<IPropertyPanelData>(this._propertyItems.Count);

            for (int i = 0; i < this._propertyItems.Count; i++)
            {
                IPropertyPanelData colItem = null;
                var dp = (DockPanel)this.GetStackPanel().Children[i];

                // Each item is copied with the constructor for its runtime type; a
                // PropertyPanelData copy has an empty DPID and shares the original's Value object.
                switch (this._propertyItems[i])
                {
                    case PropertyPanelDataEx pi:
                        colItem = new PropertyPanelDataEx(pi); 
                        break;
                    case PropertyPanelData ppd:
                        colItem = new PropertyPanelData(ppd);
                        break;
                }
                if (DisplayAsSimplyList == false)
                {
                    switch (this._propertyItems[i].DisplayAs)
                    {
                        case PropertyControlType.TextBox:
                            {
                                if (DisplayAsSimplyList == false)
                                {
                                    // The editor is child 1, right after the caption.
                                    var txb = (TextBox)dp.Children[1];
                                    colItem.Value = txb.Text;
                                }
                                else
                                {
                                    colItem.Value = string.Empty;
                                }
                            }
                            break;
                        case PropertyControlType.NumberBox:
                            {
                                if (DisplayAsSimplyList == false)
                                {
                                    var txb = (TextBox)dp.Children[1];
                                    // A '.' is turned into the current culture's decimal
                                    // separator, so decimal text typed with a dot parses. If
                                    // parsing fails, the copied original value is kept.
                                    if (double.TryParse(txb.Text.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out double v))
                                    {
                                        colItem.Value = v;
                                    }
                                }
                                else
                                {
                                    colItem.Value = 0.0;
                                }
                            }
                            break;
                        case PropertyControlType.CheckBox:
                            {
                                if (DisplayAsSimplyList == false)
                                {
                                    var chb = (CheckBox)dp.Children[1];
                                    colItem.Value = chb.IsChecked;
                                }
                                else
                                {
                                    colItem.Value = false;
                                }
                            }
                            break;
                        case PropertyControlType.ComboBox:
                            {
                                if (DisplayAsSimplyList == false)
                                {
                                    var l = (ComboBox)dp.Children[1];
                                    // SelectedIndex is -1 when nothing is selected, and that is
                                    // stored as is.
                                    var ind = l.SelectedIndex;

                                    // The PropertyList is the same object as the original item's,
                                    // so the new index is written to the original as well.
                                    var itemval = (PropertyList)colItem.Value;
                                    itemval.SelectedValue = ind;
                                }
                                else
                                {
                                    var itemval = (PropertyList)colItem.Value;
                                    itemval.SelectedValue = -1;
                                }
                            }
                            break;
                        case PropertyControlType.IntervalBox:
                            {
                                if (DisplayAsSimplyList == false)
                                {
                                    var sp0 = (StackPanel)dp.Children[1];
                                    var inval = new PropertyInterval();
                                    for (int k = 0; k < 2; k++)
                                    {
                                        var sp1 = (DockPanel)sp0.Children[k];
                                        var sp2 = (TextBox)sp1.Children[1];
                                        // On a culture with a comma separator, "2.5" becomes "2,5"
                                        // and parses to 2.5; text that does not parse gives 0.0
                                        // for that end.
                                        string t = sp2.Text.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                        if (k == 0)
                                        {
                                            if (double.TryParse(t, out double d))
                                                inval.Min = d;
                                            else
                                                inval.Min = 0.0;
                                        }
                                        else
                                        {
                                            if (double.TryParse(t, out double d))
                                                inval.Max = d;
                                            else
                                                inval.Max = 0.0;
                                        }
                                    }
                                    colItem.Value = inval;
                                }
                                else
                                {
                                    colItem.Value = new PropertyInterval { Min = 0, Max = 0 };
                                }
                            }
                            break;
                        case PropertyControlType.EnumBox:
                            {
                                if (DisplayAsSimplyList == false)
                                {
                                    string c0 = dp.Name.Substring(3, 36);
                                    c0 = c0.Replace('_', '-');
                                    Guid gi = new Guid(c0);

                                    var listid = enumlistmap[gi];

                                    // Returns the live observable list the panel uses, not a copy
                                    // of it.
                                    colItem.Value = this.enumlists[listid - 1];
                                }
                                else
                                {
                                    colItem.Value = new ObservableCollection<string>();
                                }
                            }
                            break;
                    }
                }
                retVal.Add(colItem);
            }
            return retVal;
        }

        /// <summary>
        /// Rebuilds every row from _propertyItems. Each rebuild gives each item a new DPID, so row
        /// names and any earlier currentItem no longer match.
        /// </summary>
        public virtual void Refresh()
        {
            this.GetStackPanel().Children.Clear();
            // OrderBy is stable, so items with the same DisplayName keep their relative order.
            this._propertyItems = this._propertyItems.OrderBy(p => p.DisplayName).ToList();
            for (int i = 0; i < this._propertyItems.Count; i++)
            {
                this._propertyItems[i].DPID = Guid.NewGuid();
                var dp = GetItemPanel(this._propertyItems[i]);
                this.GetStackPanel().Children.Add(dp);
            }
            // Makes the control its own focus scope, so it tracks its own logically focused
            // element.
            System.Windows.Input.FocusManager.SetIsFocusScope(this, true);
        }
    }

    /// <summary>
    /// Plain data for one row. DisplayAs picks the editor, Value holds the edited value in the form
    /// that editor expects, and Colour tints the row.
    /// </summary>
    public class PropertyPanelData : IPropertyPanelData
    {
        public PropertyControlType DisplayAs { get; set; }
        public object Value { get; set; }
        public string DisplayName { get; set; }
        public Guid DPID { get; set; }
        public Color Colour { get; set; }
        public object AdditionalData { get; set; }

        public PropertyPanelData()
        {
            // DPID stays empty until Refresh gives the item a fresh one.
            this.DPID = Guid.Empty;
        }

        /// <summary>
        /// Copies every field except DPID, which is left empty. Value is assigned by reference, so
        /// a reference-type value is shared with the source.
        /// </summary>
        public PropertyPanelData(PropertyPanelData propertyPanelData)
        {
            this.DisplayAs = propertyPanelData.DisplayAs;

            this.DisplayName = propertyPanelData.DisplayName;
            this.Value = propertyPanelData.Value;
            this.DPID = Guid.Empty;
            
            this.Colour = propertyPanelData.Colour;
            this.AdditionalData = propertyPanelData.AdditionalData;
        }

        public PropertyPanelData(PropertyControlType aControlType, string aName, object aValue, Color clr)
        {
            DisplayAs = aControlType;
            DisplayName = aName;
            Value = aValue;
            DPID = Guid.Empty;
            Colour = clr;
            AdditionalData = null;
        }

        /// <summary>
        /// Turns Value into text according to DisplayAs; a type not listed gives an empty string.
        /// </summary>
        public string GetValueAsDisplay()
        {
            string ret = string.Empty;

            switch (this.DisplayAs)
            {
                case PropertyControlType.TextBox:
                    {
                        ret = this.Value as string;
                    }
                    break;
                case PropertyControlType.NumberBox:
                    {
                        // Empty text when Value is not a double.
                        ret = (this.Value as double?).ToString();
                    }
                    break;
                case PropertyControlType.IntervalBox:
                    {
                        // Value must be a PropertyInterval; the result is Min and Max on two
                        // lines, so the default interval gives "0\n1".
                        var l = this.Value as PropertyInterval;
                        StringBuilder sb = new StringBuilder();
                        sb.Append(l.Min);
                        sb.Append('\n');
                        sb.Append(l.Max);
                        ret = sb.ToString();
                    }
                    break;
                case PropertyControlType.CheckBox:
                    {
                        var l = this.Value as bool?;
                        // Gives "True" or "False", and "False" when Value is not a bool.
                        ret = l.HasValue ? l.Value.ToString() : false.ToString();
                    }
                    break;
                case PropertyControlType.ComboBox:
                    {
                        var l = this.Value as PropertyList;
                        // The selected PropertyPair's Val must be a Guid; its text is returned.
                        Guid g = (Guid)l.Items[(int)l.SelectedValue].Val;
                        ret = g.ToString();
                    }
                    break;
                case PropertyControlType.EnumBox:
                    {
                        var l = this.Value as PropertyList;
                        // A Value that is not a PropertyList counts as having no selection.
                        var id = l != null ? (int)l.SelectedValue : -1;
                        if (id > -1)
                            ret = ((Guid)l.Items[id].Val).ToString();
                        // The panel itself keeps an EnumBox value as a list of strings, given one per line.
                        else if (this.Value is IEnumerable<string> s)
                            ret = String.Join("\n", s);
                    }
                    break;
            }
            return ret;
        }
    }

    /// <summary>
    /// One option of a choice list. Text is what the combo box shows, and Val is read back as a
    /// Guid by GetValueAsDisplay.
    /// </summary>
    public class PropertyPair
    {
        public object Val
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Choice list state: SelectedValue holds the selected index as a boxed int, -1 meaning none,
    /// and Items holds the options.
    /// </summary>
    public class PropertyList
    {
        public object SelectedValue
        {
            get;
            set;
        }

        public List<PropertyPair> Items
        {
            get;
            set;
        }
    }

    public class PropertyInterval
    {
        public double Min
        {
            get;
            set;
        }

        public double Max
        {
            get;
            set;
        }

        /// <summary>
        /// The default interval runs from 0 to 1.
        /// </summary>
        public PropertyInterval()
        {
            this.Min = 0.0;
            this.Max = 1.0;
        }

        public PropertyInterval(double aMin, double aMax)
        {
            this.Min = aMin;
            this.Max = aMax;
        }
    }

 
}
