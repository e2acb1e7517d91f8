/*
 * Lists all variants, sorted by Klic with StrLogicalComparer, and returns the selected row in
 * Varianta when OK is pressed. The search button steps through the rows whose Klic starts with the
 * typed text. It keeps the match indices between clicks and wraps from the last match back to the
 * first.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows;

namespace SeldaNor
{
    /// <summary>
    /// Interakční logika pro VariantyListAllWindow.xaml
    /// </summary>
    public partial class VariantyListAllWindow
    {
        /// <summary>
        /// hledaný výraz
        /// </summary>
        protected string find { get; set; }

        /// <summary>
        /// Vybraná varianta
        /// </summary>
        public Varianty Varianta { get; set; }

        /// <summary>
        /// seznam nalezených vyhovujících položek
        /// </summary>
        private List<int> findIndex = new List<int>();

        /// <summary>
        /// konstruktor okna
        /// </summary>
        public VariantyListAllWindow()
        {
            InitializeComponent();
            find = string.Empty;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            var engine = new SelbeVanine();
            // Sorting before binding means the grid rows, and so the search indices, follow this
            // sorted order.
            var varianty = engine.GetVariantyList()
                .OrderBy(o => o.Klic, new WpfExtensions.Comparers.StrLogicalComparer()).ToList();
            // With no variants, OK stays disabled, so Varianta is set only from a real list.
            okButton.IsEnabled = varianty.Count >= 1;
            dgVarianty.DataContext = varianty;
            dgVarianty.SelectedIndex = 0;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Varianta = (Varianty)dgVarianty.SelectedItem;
            DialogResult = true;
            Close();
        }

        private void btHledat_Click(object sender, RoutedEventArgs e)
        {
            // Matches are rebuilt only when the search text changed. A repeated click with the
            // same text advances to the next match.
            if (find != tbHledat.Text)
            {
                find = tbHledat.Text;
                // The DataContext is the sorted list set in LoadData, so IndexOf returns grid row
                // numbers. Because the list is scanned in order, the indices ascend.
                var res = (List<Varianty>)dgVarianty.DataContext;
                var cl = res.Where(v => v.Klic.StartsWith(find)).ToList();
                findIndex = new List<int>();
                cl.ForEach(d => findIndex.Add(res.IndexOf(d)));
            }

            var postFind = dgVarianty.SelectedIndex;
            var newIndex = 0;
            bool isSelected = false;
            // The loop picks the first match after the current row. Example: matches [1,4] with
            // row 4 selected find nothing larger, so the search wraps to row 1 below.
            for (int i = 0; i < findIndex.Count; i++)
            {
                if (findIndex.ElementAt(i) > postFind)
                {
                    isSelected = true;
                    newIndex = findIndex.ElementAt(i);
                    break;
                }
            }
            if (!isSelected && findIndex.Count > 0)
            {
                newIndex = findIndex.ElementAt(0);
                isSelected = true;
            }

            // When nothing matches, the selection stays put and only a beep is given.
            if (isSelected)
            {
                dgVarianty.SelectedIndex = newIndex;
                dgVarianty.ScrollIntoView(dgVarianty.SelectedItem);
                dgVarianty.Focus();
            }
            else
                SystemSounds.Exclamation.Play();
        }
    }
}
