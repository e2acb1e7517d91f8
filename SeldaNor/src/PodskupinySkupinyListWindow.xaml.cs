/*
 * Lets the user pick one subgroup of SkupinaID from a grid. The grid always begins with a "[-]"
 * entry whose ID is Guid.Empty, followed by the engine's subgroups. OK exposes the selected row
 * through Podskupina.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SelbeVan;
using WpfExtensions.Comparers;

namespace SeldaNor
{
    public partial class PodskupinySkupinyListWindow : Window
    {
        public Guid SkupinaID { get; set; }
        public vw_PodskupinySkupiny Podskupina { get; private set; }

        public PodskupinySkupinyListWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Podskupina may be the "[-]" placeholder, which has ID Guid.Empty, or null if no row
            // is selected.
            vw_PodskupinySkupiny selVal = (vw_PodskupinySkupiny)dgPodskupiny.SelectedItem;
            Podskupina = selVal;
            DialogResult = true;
            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false, and Podskupina
            // stays unset.
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            var engine = new SelbeVanine();
            List<vw_PodskupinySkupiny> list = new List<vw_PodskupinySkupiny>();
            vw_PodskupinySkupiny undefined = new vw_PodskupinySkupiny()
            {
                PodskupinySkupinID = Guid.Empty
            };
            // Because this placeholder is always added, the list is never empty and the first row
            // is preselected.
            undefined.Klic = undefined.Nazev = "[-]";
            undefined.Poznamka = string.Empty;
            list.Add(undefined);
            // The engine's subgroups follow the placeholder, ordered by Klic with
            // StrLogicalComparer.
            list.AddRange(engine.GetPodskupinyList(SkupinaID).OrderBy(o => o.Klic, new StrLogicalComparer()).ToList());
            dgPodskupiny.DataContext = list;

            if (list.Count > 0)
            {
                dgPodskupiny.SelectedIndex = 0;
            }
        }
    }
}
