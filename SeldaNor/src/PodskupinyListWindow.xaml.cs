/*
 * Lists all Podskupiny records sorted by key and links the selected one to the group in SkupinaID
 * through AddPodskupina2Skupina. SkupinaID must be set before OK is pressed. DialogResult is never
 * set, so ShowDialog returns false whether the user links a record or cancels.
 */
using SelbeVan;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WpfExtensions.Comparers;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PodskupinyListWindow.xaml
    /// </summary>
    public partial class PodskupinyListWindow : Window
    {
        /// <summary>
        /// ID skupiny, ke které mají být přidány vybrané podskupiny
        /// </summary>
        public Guid SkupinaID { get; set; }

        public PodskupinyListWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Podskupiny transfer = (Podskupiny)dgPodskupiny.SelectedItem;
            // With no row selected, OK does nothing and the window stays open.
            if (transfer == null)
                return;

            SelbeVanine engine = new SelbeVanine();
            engine.AddPodskupina2Skupina(transfer.PodskupinaID, SkupinaID);

            Close();
        }


        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {


            StrLogicalComparer comparer = new StrLogicalComparer();
            // The records are sorted by Klic using StrLogicalComparer instead of the default
            // string order, and the result is materialised so Count can be read.
            var list = new SelbeVanine().GetPodskupinyList().OrderBy(o => o.Klic, comparer).ToList();



            dgPodskupiny.DataContext = list;
            if (list.Count > 0)
            {
                // Preselecting the first row lets OK work without a click.
                dgPodskupiny.SelectedIndex = 0;
            }
        }

    }
}
