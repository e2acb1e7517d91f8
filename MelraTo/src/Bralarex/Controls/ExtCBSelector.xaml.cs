/*
 * Pairs a typed code with a list choice: tbValue takes a code, and cbName shows the Data items as
 * a fixed-width DataIndex column beside the DisplayDataName text. Typing a code selects the item
 * whose DataIndex value matches it, and choosing an item writes that value back into the text box.
 * Setting cbName.SelectedValue or tbValue.Text raises the other control's handler synchronously,
 * so the two flags acceptTChange and acceptCMBChange stop each update from echoing back to its
 * source. Data, DisplayDataName, DataIndex, LabelText and SelectedItem are read on Loaded, so they
 * must be set before then; UpdateData reapplies Data and SelectedItem afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Bralarex.Controls
{
    /// <summary>
    /// Interaction logic for ExtCBSelector.xaml
    /// </summary>
    public partial class ExtCBSelector : UserControl
    {
        public object[] Data { get; set; }
        public string DisplayDataName { get; set; }
        public string DataIndex { get; set; }
        public string LabelText { get; set; }
        public object SelectedItem { get; set; }
        /// <summary>
        /// Hides the inherited ToolTip and routes it to the label instead; reading it calls
        /// ToString on lblName.ToolTip, so a tooltip must have been set first.
        /// </summary>
        public string ToolTip {
            get
            {
                return lblName.ToolTip.ToString();
            }
            set
            {
                lblName.ToolTip = value;
            }
        }
        private string code;

        private object thisLock = new Object();
        /// <summary>
        /// True while combo selection changes may be copied into the text box; cleared only while
        /// tbValue_TextChanged itself sets the selection.
        /// </summary>
        private bool acceptCMBChange;
        /// <summary>
        /// Set to false by cbName_SelectionChanged just before it writes the text, so the
        /// TextChanged raised by that write is consumed instead of being pushed back into the
        /// combo.
        /// </summary>
        private bool acceptTChange;

        public ExtCBSelector()
        {
            InitializeComponent();
            acceptCMBChange = true;
            acceptTChange = true;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            lblName.Content = LabelText;
            cbName.ItemsSource = Data;
            // The template is built in code because its binding paths come from DisplayDataName
            // and DataIndex, and SelectedValuePath uses the same DataIndex so SelectedValue can be
            // matched against the typed code.
            cbName.ItemTemplate = CreateDataTemplate(DisplayDataName, DataIndex);
            cbName.SelectedValuePath = DataIndex;
            // A preset SelectedItem wins; otherwise the first item is selected, and that selection
            // change fills the text box through cbName_SelectionChanged.
            if (SelectedItem != null)
                cbName.SelectedItem = SelectedItem;
            else
                cbName.SelectedIndex = 0;
            tbValue.Focus();
        }

        private void tbValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            code = tbValue.Text;
            System.Diagnostics.Trace.WriteLine(string.Format("TextChanged > this.code {0}", ((string.IsNullOrEmpty(code) ? "null" : code))));
            // Empty text leaves the current combo selection untouched.
            if (!string.IsNullOrEmpty(code))
            {                
                // C# locks are reentrant, so the handler that runs nested on the same thread can
                // enter thisLock again without blocking.
                lock (thisLock)
                {
                    if (acceptTChange)
                    {
                        // Cleared before assigning SelectedValue because the assignment raises
                        // cbName_SelectionChanged at once; with the flag false, that handler skips
                        // writing the text box and only resets the flag. It is reset again below
                        // in case the selection did not change and the handler never ran.
                        acceptCMBChange = false;
                        System.Diagnostics.Trace.WriteLine("Prirazeni > this.cbName.SelectedValue");
                        cbName.SelectedValue = code;
                        acceptCMBChange = true;
                    }
                    else
                    {
                        // This change came from cbName_SelectionChanged writing the text, so it is
                        // not copied back; the flag is re-armed for the next user edit.
                        acceptTChange = true;
                    }
                }
                
            }
            
        }

        public event SelectionChangedEventHandler SelectionChanged;


        private void cbName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps SelectedItem in step with the combo, so UpdateData can restore it.
            SelectedItem = cbName.SelectedItem;
            System.Diagnostics.Trace.WriteLine(string.Format("SelectionChanged > this.code {0}", ((cbName.SelectedValue == null ? "null" : cbName.SelectedValue.ToString()))));
            System.Diagnostics.Trace.WriteLine(string.Format("SelectionChanged > this.code {0}", ((((ComboBox)sender).SelectedValue == null ? "null" : ((ComboBox)sender).SelectedValue.ToString()))));
            if (cbName.SelectedValue != null)
            {
                lock (thisLock)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("acceptCMBChange : {0}",acceptCMBChange));
                    if (acceptCMBChange)
                    {
                        System.Diagnostics.Trace.WriteLine("Prirazeni < this.tbValue.Text");
                        // For example, picking the item whose DataIndex is 12 writes "12";
                        // tbValue_TextChanged then sees the flag false and only sets it back to
                        // true.
                        acceptTChange = false;
                        tbValue.Text = cbName.SelectedValue.ToString();
                    }
                    else
                    {
                        acceptCMBChange = true;
                    }
                }                       

                // The event is forwarded after the text sync, with this control as sender and the
                // combo's own arguments, and it is also forwarded when the selection is cleared.
                if (SelectionChanged != null)
                    SelectionChanged(this, e);
            }
            else if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }
        /// <summary>
        /// Each item row is a horizontal StackPanel holding a TextBlock 40 units wide bound to the
        /// DataIndex path, followed by a TextBlock bound to the DisplayDataName path. The
        /// parameters shadow the properties of the same names.
        /// </summary>
        private DataTemplate CreateDataTemplate(string DisplayDataName, string DataIndex)
        {
            var template = new DataTemplate();
            var sp = new FrameworkElementFactory(typeof(StackPanel));
            sp.Name = "myComboFactory";
            sp.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var id = new FrameworkElementFactory(typeof(TextBlock));
            id.SetBinding(TextBlock.TextProperty, new Binding(DataIndex));
            Double iwidth = 40;
            id.SetValue(TextBlock.WidthProperty, iwidth);
            sp.AppendChild(id);

            var value = new FrameworkElementFactory(typeof(TextBlock));
            value.SetBinding(TextBlock.TextProperty, new Binding(DisplayDataName));
            sp.AppendChild(value);
            template.VisualTree = sp;

            return template;
        }

        /// <summary>
        /// Nastavi barvu textu labelu podle zadaneho brushe.
        /// </summary>
        /// <param name="brush"></param>
        public void SetForeground(Brush brush)
        {
            lblName.Foreground = brush;
        }
        
        /// <summary>
        /// Reapplies Data and SelectedItem after they change once the control has loaded; the
        /// label, template and SelectedValuePath set in UserControl_Loaded are kept.
        /// </summary>
        public void UpdateData()
        {
            cbName.ItemsSource = Data;
            if (SelectedItem != null)
                cbName.SelectedItem = SelectedItem;
            else
                cbName.SelectedIndex = 0;
            tbValue.Focus();
        }
    }
}
