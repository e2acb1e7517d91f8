/*
 * Modal dialog that creates or edits one accessory record linking a part, a variant, a type value
 * and a customer. The caller sets EditMode and, for editing, Doplnek before ShowDialog.
 * Window_Loaded then fills the type combo and the customer control and, in edit mode, loads the
 * existing part and variant from the engine and preselects them. Part and variant are chosen
 * through separate list dialogs that write Dil and Varianta. OK requires both picker textboxes to
 * be filled, calls AddDoplnek or EditDoplnek and closes with DialogResult true, which the caller
 * uses to reload.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DoplnkyEditWindow.xaml
    /// </summary>
    public partial class DoplnkyEditWindow : Window
    {
        public List<TypDoplnku> tdlist;
        public Dily Dil
        {
            get; set;
        }
        public Varianty Varianta
        {
            get; set;
        }
        /// <summary>
        /// Read in Window_Loaded and in okButton_Click; it decides both the preloading and which
        /// engine call saves.
        /// </summary>
        public bool EditMode;
        /// <summary>
        /// Row being edited, needed when EditMode is true; only its ids and TypDoplnku are read.
        /// </summary>
        public vw_Doplnky Doplnek
        {
            get; internal set;
        }

        public DoplnkyEditWindow()
        {
            InitializeComponent();
            EditMode = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tdlist = new List<TypDoplnku>();
            tdlist.Add(new TypDoplnku() { Val = 0, Nazev = "Jiný" });
            tdlist.Add(new TypDoplnku() { Val = 1, Nazev = "Krytka" });

            // OK casts cbTyp.SelectedValue to int, so the combo's value has to come from Val.
            cbTyp.ItemsSource = tdlist;

            //combo box zákazníka
            SelbeVanine engine = new SelbeVanine();
            List<Zakaznici> zak = new List<Zakaznici>();
            zak.Add(new Zakaznici() { ZakaznikID = Guid.Empty, Nazev = "[-]", CisloOdberatele = 0 });
            zak.AddRange(engine.GetZakazniciList());
            // The control gets the list as an array and is told which Zakaznici properties to
            // display and to index by.
            ucZakaznik.Data = zak.ToArray();
            ucZakaznik.DisplayDataName = "Nazev";
            ucZakaznik.DataIndex = "CisloOdberatele";
            // The placeholder is first, so the default selection is "[-]" with Guid.Empty.
            Zakaznici start = zak?.FirstOrDefault();
            if (start != null) ucZakaznik.SelectedItem = start;

            if (!EditMode)
            {
                // In new mode Varianta stays null until the variant picker sets it; the required
                // tbVarianta check in OK is what forces that pick before AddDoplnek reads it.
                Dil = new Dily();
                cbTyp.SelectedIndex = 0;
            }
            else
            {
                cbTyp.SelectedValue = Doplnek.TypDoplnku;

                Dil = engine.GetDil(Doplnek.Dil);
                tbDil.Text = "[" + Dil.Oznaceni + "] " + Dil.Nazev;

                Varianta = engine.GetVarianty(Doplnek.Varianta);
                tbVarianta.Text = "[" + Varianta.Klic + "] " + Varianta.Nazev;

                // Matches by ZakaznikID; a record stored with Guid.Empty selects the "[-]"
                // placeholder.
                ucZakaznik.SelectedItem = zak.FirstOrDefault(f => f.ZakaznikID.Equals(Doplnek.Zakaznik));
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
            // Only tbDil and tbVarianta are required; other empty textboxes pass. The first empty
            // required one gets focus and OK returns without saving or closing.
            foreach (TextBox textBox in textBoxes)
            {
                if (textBox == null)
                    continue;

                if ((textBox.Text == "") && ((textBox.Name == "tbDil") || (textBox.Name == "tbVarianta")))
                {
                    textBox.Focus();
                    return;
                }
            }

            SelbeVanine engine = new SelbeVanine();

            if (!EditMode)
            {
                // Customer id is Guid.Empty when the placeholder is selected and is passed on
                // unchanged; the type is 0 or 1 from tdlist.
                engine.AddDoplnek(Dil.DilID, (int)cbTyp.SelectedValue, ((Zakaznici)ucZakaznik.SelectedItem).ZakaznikID, Varianta.VariantaID);
            }
            else
            {
                engine.EditDoplnek(Doplnek.DoplnkyID, Dil.DilID, (int)cbTyp.SelectedValue, ((Zakaznici)ucZakaznik.SelectedItem).ZakaznikID, Varianta.VariantaID);
            }


            if (pass)//ok
            {
                // A true DialogResult is the signal the list window uses to reload its grid.
                DialogResult = true;
                Close();
            }
        }
        private void btDily_Click(object sender, RoutedEventArgs e)
        {
            DilyListAllWindow window = new DilyListAllWindow();
            window.Owner = this; //window navazuje na toto
            var dlgResult = window.ShowDialog();

            if (dlgResult.HasValue && dlgResult.Value)
            {
                // A confirmed pick replaces Dil and its "[Oznaceni] Nazev" text; cancelling keeps
                // the previous part.
                Dil = window.Dil;
                tbDil.Text = "[" + Dil.Oznaceni + "] " + Dil.Nazev;
            }
        }
        private void btVarianty_Click(object sender, RoutedEventArgs e)
        {
            VariantyListAllWindow window = new VariantyListAllWindow();
            window.Owner = this; //window navazuje na toto
            var dlgResult = window.ShowDialog();

            if (dlgResult.HasValue && dlgResult.Value)
            {
                Varianta = window.Varianta;
                tbVarianta.Text = "[" + Varianta.Klic + "] " + Varianta.Nazev;
            }
        }

        /// <summary>
        /// Value and label pair for the type combo: Val is what gets passed to the engine, Nazev is
        /// what is shown.
        /// </summary>
        public class TypDoplnku
        {
            public int Val { get; set; }
            public string Nazev { get; set; }
        }
    }
}
