// Stand-in for the Data Connection Dialog (Microsoft.Data.ConnectionUI.Dialog), which is not served
// here: a plain Windows Forms dialog in which the connection string is edited as text. It shows the
// data source and provider that DataConnectionConfiguration fixes and saves.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
    public class DataConnectionDialog : Form
    {
        private readonly Label lblSource = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly TextBox tbConnectionString = new TextBox { Dock = DockStyle.Fill, Multiline = true };

        public DataConnectionDialog()
        {
            Text = "Připojení k databázi";
            Size = new Size(520, 200);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.AddRange(new Control[] { tbConnectionString, lblSource, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string SelectedDataSource { get; set; }

        public string SelectedDataProvider { get; set; }

        public string ConnectionString
        {
            get { return tbConnectionString.Text; }
            set { tbConnectionString.Text = value; }
        }

        public static DialogResult Show(DataConnectionDialog dialog)
        {
            dialog.lblSource.Text = string.Format("{0} ({1})", dialog.SelectedDataSource, dialog.SelectedDataProvider);
            return dialog.ShowDialog();
        }
    }
}
