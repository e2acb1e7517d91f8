/*
 * Dialog for adding or renaming one Opracovani record by its Typ text. The owner sets EditMode and
 * opracovani before calling ShowDialog. Window_Loaded fills tbNazev from Typ. okButton_Click
 * rejects an empty name and asks SelbeVanine whether the name already exists. It then adds or
 * edits the record and closes with DialogResult true, which tells the list window to reload.
 */
using SelbeVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for OpracovaniEditWindow.xaml
    /// </summary>
    public partial class OpracovaniEditWindow : Window
    {
        public Opracovani opracovani { get; set; }
        /// <summary>
        /// When true, OK calls EditOpracovani with opracovani.OpracovaníID, so opracovani must be
        /// assigned first; when false, the name is added as a new record.
        /// </summary>
        public bool EditMode = false;

        public OpracovaniEditWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool close = true;
            // Of all the text boxes found, only the one named tbNazev is tested. If its text is
            // exactly "", it gets focus and nothing is saved; a name of spaces passes.
            foreach (var textBox in this.FindVisualChildren<TextBox>())
            {
                if ((textBox as TextBox != null) && textBox.Text == "" && textBox.Name=="tbNazev")
                {
                    textBox.Focus(); return;
                }
            }
            var name = this.tbNazev.Text;
            // In add mode opracovani is null, so Guid.Empty goes to the existence check.
            var id = (opracovani != null) ? opracovani.OpracovaníID : Guid.Empty;
            if (SelbeVanine.ExistsOpracovaniHodnota(name, id))
            {
                MessageBox.Show("Typ opracování již existuje. Zadejte jiný typ.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                close = false;
            }
            else
            {
                var BL = new SelbeVanine();
                if (!EditMode)
                    BL.AddOpracovani(name);
                else
                    BL.EditOpracovani(opracovani.OpracovaníID, name);
            }

            // close stays true only when the save branch ran; a duplicate name leaves the dialog
            // open for another try.
            if (close == true)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (opracovani != null)
            {
                tbNazev.Text = opracovani.Typ;
            }
            tbNazev.Focus();
        }
    }
}
