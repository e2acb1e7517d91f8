/*
 * A modal dialog that adds a new opening-type record or edits an existing one, holding a code and
 * an image read from a file. The caller sets EditMode and TypOtvirky before calling ShowDialog,
 * and Window_Loaded uses them to prefill the code. okButton_Click checks the input in order: empty
 * text boxes, a duplicate code, then whether the file exists. Only then does it read the file's
 * bytes, call AddTypOtvirky or EditTypOtvirky, and close with DialogResult true.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace SeldaNor
{
    /// <summary>
    ///     Interaction logic for TypOtvirkyEditWindow.xaml
    /// </summary>
    public partial class TypOtvirkyEditWindow : Window
    {
        /// <summary>
        /// Read by Window_Loaded and okButton_Click, so it must be set before the window is shown;
        /// when true, an empty file path is accepted.
        /// </summary>
        public bool EditMode = false;

        public TypOtvirkyEditWindow()
        {
            InitializeComponent();
            // Starts with a blank record whose ID is Guid.Empty, which is the ID that
            // okButton_Click passes to ExistsTypOtvirky when adding.
            TypOtvirky = new SelbeVan.TypyOtvirky();
            TypOtvirky.TypOtvirkyID=System.Guid.Empty;
        }

        public SelbeVan.TypyOtvirky TypOtvirky { get; set; }


        /// <summary>
        /// Reads the whole file into an array sized to its length; okButton_Click calls it only for
        /// a non-empty path that File.Exists has confirmed.
        /// </summary>
        public static byte[] ImageToBinary(string imagePath)
        {
           FileStream fs=new FileStream(imagePath, FileMode.Open, FileAccess.Read);
           byte[] ret=new byte[fs.Length];
           fs.Read(ret,0,(int)fs.Length);
           fs.Close();
           return ret;
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (EditMode)
            {
                tbOznaceni.Text = TypOtvirky.Kod;
            }
            tbOznaceni.Focus();
        }

        private void bFile_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog();

            // Launch OpenFileDialog by calling ShowDialog method
            bool? result = openDialog.ShowDialog();

            // Cancelling or closing the file dialog gives false or null, which leaves tbSoubor
            // unchanged.
            if (result != null && result == true)
                tbSoubor.Text = openDialog.FileName;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Every TextBox in the window must be filled; the first empty one gets focus and stops
            // the save. The one exception is tbSoubor in edit mode, where an empty path means no
            // new image.
            var lstTb = Extensions.FindVisualChildren<TextBox>(this);
            foreach (var tb in lstTb)
            {
                if (tb != null && tb.Text == "")
                {
                    if (tb.Name == "tbSoubor" && EditMode)
                    {
                    }
                   else{
                        tb.Focus();
                        return;
                    }
                  
                }
            }

            string oznaceni = tbOznaceni.Text;

            // Passes the record's ID along with the code; when adding, that ID is Guid.Empty from
            // the constructor.
            if (SelbeVan.SelbeVanine.ExistsTypOtvirky(oznaceni,TypOtvirky.TypOtvirkyID))
            {
                MessageBox.Show("Označení typu otvírky již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return;
            }

            // In edit mode an empty path skips the existence check; a non-empty path must exist.
            if (File.Exists(tbSoubor.Text) || (EditMode && string.IsNullOrEmpty(tbSoubor.Text)))
            {
                // Stays null only when the path is empty, which reaches here only in edit mode, so
                // EditTypOtvirky then receives null image bytes.
                byte[] bin = null;
                if(!string.IsNullOrEmpty(tbSoubor.Text))
                         bin = ImageToBinary(tbSoubor.Text);
                var rt = new SelbeVan.SelbeVanine();
                if (!EditMode)
                    rt.AddTypOtvirky(oznaceni, bin);
                else
                    rt.EditTypOtvirky(TypOtvirky.TypOtvirkyID, oznaceni, bin);
                // Makes the caller's ShowDialog return true, which is what triggers its list
                // reload.
                DialogResult = true;
                Close();
            }
            else
            {
                MessageBox.Show("Soubor neexistuje. Zadejte jiný.","Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
