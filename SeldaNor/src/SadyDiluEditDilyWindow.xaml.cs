/*
 * Modal dialog that picks one part and a quantity for a part set entry and hands them back through
 * DilID and Pocet instead of saving them. For editing, the caller sets EditMode and DilID before
 * showing, and Window_Loaded fetches that part to display it; otherwise the quantity starts at 1.
 * The part is chosen through DilyListAllWindow. OK requires tbDil to be filled, copies the spinner
 * value and the chosen part's id into the public properties and closes with DialogResult true.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for SadyDiluEditDilyWindow.xaml
    /// </summary>
    public partial class SadyDiluEditDilyWindow : Window
    {
        /// <summary>
        /// Current part; DilID is synced from it only when OK succeeds.
        /// </summary>
        protected Dily Dil;

        public Guid DilID
        {
            get;
            set;
        }
        public int Pocet
        {
            get;
            set;
        }

        /// <summary>
        /// Must be set before ShowDialog, since Window_Loaded reads it to choose between a new part
        /// and loading DilID.
        /// </summary>
        public bool EditMode
        {
            get;
            set;
        }

        public SadyDiluEditDilyWindow()
        {
            InitializeComponent();

            EditMode = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine engine = new SelbeVanine();

            if (!EditMode)
            {
                Dil = new Dily();

                //default nastavení
                snPocet.Value = 1;
            }
            else
            {
                // DilID must hold an existing part id at this point; the text uses the same
                // "[Oznaceni] Nazev" format as the picker.
                Dil = engine.GetDil(DilID);
                tbDil.Text = "[" + Dil.Oznaceni + "] " + Dil.Nazev;
            }
        }
        /// <summary>
        /// Po kliknutí na ok je provedena kontrola prázdných textboxů a následně se provede potvrzení, uzavření okna
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool pass = true;

            //Kontrola prázdných textboxů
            IEnumerable<TextBox> textBoxes = this.FindVisualChildren<TextBox>();
            foreach (TextBox textBox in textBoxes)
            {
                if (textBox == null)
                    continue;

                // Only tbDil is required; if it is empty it gets focus and OK returns with
                // DialogResult unset.
                if ((textBox.Text == "") && (textBox.Name == "tbDil"))
                {
                    textBox.Focus();
                    return;
                }
            }

            SelbeVanine engine = new SelbeVanine();

            //ukládání dat
            Pocet = snPocet.Value;
            // OK gets this far only with tbDil filled, which in new mode happens only when the
            // picker also sets Dil.
            DilID = Dil.DilID;

            if (pass)//ok
            {
                DialogResult = true;
                Close();
            }
        }
        /// <summary>
        /// show window, vyber díl
        /// </summary>
        private void btDily_Click(object sender, RoutedEventArgs e)
        {

            DilyListAllWindow window = new DilyListAllWindow();
            window.Owner = this; //window navazuje na toto
            var dlgResult = window.ShowDialog();

            if (dlgResult.HasValue && dlgResult.Value)
            {
                // A confirmed pick replaces the part; cancelling keeps the previous one.
                Dil = window.Dil;
                tbDil.Text = "[" + Dil.Oznaceni + "] " + Dil.Nazev;
            }
        }
    }
}
