/*
 * Collects the settings for copying a group into a target group. The target is either an existing
 * group, found by key, to merge into, or a new group. Each change of the key text, including one
 * made by picking from SkupinyListWindow, runs SetChoices. SetChoices looks the key up and
 * switches between merge and copy defaults. OK checks that the required boxes are filled and
 * writes the target key, name, note and the copy modes for structure, Kliky and Zavery into
 * kopieSkupiny. The caller reads kopieSkupiny after a true DialogResult.
 */
using System.Windows;
using SelbeVan;
using System.Windows.Controls;
using WpfExtensions;
using System.Data.Entity;

namespace SeldaNor
{
    /// <summary>
    /// SkupinaCopyWindow.xaml - umožňuje kopii skupiny a definici nové skupiny
    /// </summary>
    public partial class SkupinaCopyWindow
    {
        /// <summary>
        /// vlastnost vracející buď kopírovanou a naplněnou skupinu nebo novou skupinu s definovaným nazvem
        /// </summary>
        public KopirovatSkupinu kopieSkupiny { get; private set; }

        /// <summary>
        /// konstruktor window SkupinaCopyWindow
        /// </summary>
        public SkupinaCopyWindow()
        {
            InitializeComponent();
            kopieSkupiny = new KopirovatSkupinu();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the initial state from whatever the key box holds when the window opens.
            SetChoices();
        }

        private void btSkupinyList_Click(object sender, RoutedEventArgs e)
        {
            var win = new SkupinyListWindow
            {
                Owner = this
            };
            bool? res = win.ShowDialog();
            if (res == true)
            {
                // Writing tbKlic.Text raises TextChanged when the text differs, which runs
                // SetChoices again. That call looks the key up and rewrites TargetID, name and
                // note.
                kopieSkupiny.TargetID = win.Skupina.SkupinaID;
                tbKlic.Text = win.Skupina.Klic;
                tbNazev.Text = win.Skupina.Nazev;
                tbPoznamka.Text = win.Skupina.Poznamka;
            }
        }

        private void tbKlic_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            SetChoices();
        }

        private void SetChoices()
        {
            // The key is trimmed for the lookup, but TargetKey later takes the untrimmed text.
            string klic = tbKlic.Text.Trim();

            if (SelbeVanine.ExistsSkupinaKlic(klic))
            {
                var engine = new SelbeVanine();
                // For an existing key, both radio groups switch to merging. Name and note are
                // locked and show the stored values, and structure copying is turned off and
                // disabled.
                rbKlikySloucit.IsChecked = rbZaverySloucit.IsChecked = true;
                tbNazev.IsEnabled = tbPoznamka.IsEnabled = false;
                cbKopieStruktury.IsEnabled = false;
                cbKopieStruktury.IsChecked = false;
                Skupiny skupina = engine.GetSkupiny(klic);
                kopieSkupiny.TargetID = skupina.SkupinaID;
                tbNazev.Text = skupina.Nazev;
                tbPoznamka.Text = skupina.Poznamka;
            }
            else
            {
                // For a new key, both radio groups switch to copying and structure copying is on.
                // TargetID Empty marks the target as new. The name is cleared, but the note keeps
                // its text.
                rbKlikyKopirovat.IsChecked = rbZaveryKopirovat.IsChecked = true;
                tbNazev.IsEnabled = tbPoznamka.IsEnabled = true;
                cbKopieStruktury.IsEnabled = true;
                cbKopieStruktury.IsChecked = true;
                kopieSkupiny.TargetID = System.Guid.Empty;
                tbNazev.Text = string.Empty;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool ret = true;

            //kontrola, že jsou zadány všechny nezbytné parametry
            foreach (var item in this.FindVisualChildren<TextBox>())
            {
                // Any empty text box except tbPoznamka receives focus and stops OK. Only exactly
                // empty text fails, so whitespace passes.
                if (item is TextBox tb)
                    if (tb.Text == "" & tb.Name != "tbPoznamka")
                    {
                        tb.Focus();
                        return;
                    }
            }

            kopieSkupiny.TargetKey = tbKlic.Text;
            kopieSkupiny.TargetName = tbNazev.Text;
            kopieSkupiny.TargetPoznamka = tbPoznamka.Text;
            // A disabled but unchecked structure box in merge mode yields Nekopirovat.
            kopieSkupiny.KopieStruktury = cbKopieStruktury.IsChecked == true ? ZpusobKopirovani.Kopirovat_Prepsat : ZpusobKopirovani.Nekopirovat;
            // An unchecked Kliky box overrides the radio choice; otherwise the radio picks
            // Kopirovat_Prepsat or Sloucit.
            kopieSkupiny.KopieKlik = cbKliky.IsChecked == true ? (rbKlikyKopirovat.IsChecked == true ? ZpusobKopirovani.Kopirovat_Prepsat : ZpusobKopirovani.Sloucit) : ZpusobKopirovani.Nekopirovat; ;
            // Zavery follows the same rule as Kliky.
            kopieSkupiny.KopieZaveru = cbZavery.IsChecked == true ? (rbZaveryKopirovat.IsChecked == true ? ZpusobKopirovani.Kopirovat_Prepsat : ZpusobKopirovani.Sloucit) : ZpusobKopirovani.Nekopirovat; ;

            if (ret)
            {
                DialogResult = true;
                Close();
            }
        }
    }
}
