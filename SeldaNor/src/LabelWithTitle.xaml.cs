/*
 * User control pairing a title label with a text label, exposing both captions as string
 * properties that write to and read from the labels' Content.
 */
using System.Windows;
using System.Windows.Controls;

using System.Drawing;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for LabelWithTitle.xaml
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    public partial class LabelWithTitle : UserControl
    {
        public string Text
        {
            // Reading calls ToString on whatever Content holds, so a non-string value comes back
            // in its string form.
            get { return lText.Content.ToString(); }
            set { this.lText.Content = value; }
        }

        public string Title
        {
            get { return lTitle.Content.ToString(); }
            set { this.lTitle.Content = value; }
        }

        public LabelWithTitle()
        {
            InitializeComponent();
        }
    }
}
