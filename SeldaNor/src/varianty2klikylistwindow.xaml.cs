/*
 * Shows the Varianty from GetVarianty2KlikyNotAssignedList in a grid, ordered by Klic with
 * StrLogicalComparer, once the window has loaded. OK passes the selected row's VariantaID to
 * AddVarianta2Kliky and closes the window, while Cancel just closes it.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WpfExtensions.Comparers;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for Varianty2KlikyListWindow.xaml
    /// </summary>
    public partial class Varianty2KlikyListWindow : Window
    {
        public Guid PodskupinaID { set; get; }

        public Varianty2KlikyListWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            WPFUtils.HourGlass hg = new WPFUtils.HourGlass();
            // The hourglass stays visible only while the engine call runs, and it is hidden before
            // the window closes.
            hg.Show(true);
            Varianty var = (Varianty)dgVarianty.SelectedItem;
            SelbeVanine engine = new SelbeVanine();
            engine.AddVarianta2Kliky(var.VariantaID);
            hg.Show(false);
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void LoadData()
        {
            SelbeVanine engine = new SelbeVanine();
            List<Varianty> list = engine.GetVarianty2KlikyNotAssignedList().OrderBy(o => o.Klic, new StrLogicalComparer()).ToList();
            // With an empty list OK stays disabled, so the cast of SelectedItem is not reached
            // without rows.
            okButton.IsEnabled = list.Count >= 1;
            dgVarianty.DataContext = list;
            // Preselecting the first row gives OK a variant to add without a click.
            if (list.Count > 0) {
                dgVarianty.SelectedIndex = 0;
            }
        }
    }
}
