/*
 * Dialog for creating or editing a single Pozice record's Hodnota text. The caller assigns
 * EditMode and pozice before showing it, and Window_Loaded fills tbNazev from pozice.Hodnota.
 * okButton_Click requires a non-empty name and stops on a duplicate reported by SelbeVanine.
 * Otherwise it saves through AddPozice or EditPozice and closes with DialogResult true for the
 * owner's reload.
 */
using SelbeVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PoziceEditWindow.xaml
    /// </summary>
    public partial class PoziceEditWindow : Window
    {
        public Pozice pozice { get; set; }
        /// <summary>
        /// With true, the save uses EditPozice and pozice.PoziceID, so pozice must be set;
        /// otherwise AddPozice is called.
        /// </summary>
        public bool EditMode = false;

        public PoziceEditWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool close = true;
            // The loop acts only on the text box named tbNazev, focusing it and returning if its
            // text is "".
            foreach (var textBox in this.FindVisualChildren<TextBox>())
            {
                if ((textBox as TextBox != null) && textBox.Text == "" && textBox.Name=="tbNazev")
                {
                    textBox.Focus(); return;
                }
            }
            var name = this.tbNazev.Text;
            // A null pozice, as in add mode, sends Guid.Empty to the existence check.
            var id = (pozice != null) ? pozice.PoziceID : Guid.Empty;
            if (SelbeVanine.ExistsPoziceHodnota(name, id))
            {
                MessageBox.Show("Hodnota pozice již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                close = false;
            }
            else
            {
                var BL = new SelbeVanine();
                if (!EditMode)
                    BL.AddPozice(name);
                else
                    BL.EditPozice(pozice.PoziceID, name);
            }

            // The dialog closes only after a save; a duplicate leaves close false and the window
            // open.
            if (close == true)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (pozice != null)
            {
                tbNazev.Text = pozice.Hodnota;
            }
            tbNazev.Focus();
        }
    }
}
