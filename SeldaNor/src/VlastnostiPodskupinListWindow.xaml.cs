/*
 * Works like the variant property picker but for a subgroup: the caller sets PodskupinaSkupinyID,
 * Window_Loaded lists the properties not yet assigned to it, and OK links the selected property,
 * if any, and closes.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VlastnostiPodskupinListWindow.xaml
    /// </summary>
    public partial class VlastnostiPodskupinListWindow : Window
    {
        #region Variables
        /// <summary>
        /// Subgroup that both filters the offered properties and receives the selection.
        /// </summary>
        public Guid PodskupinaSkupinyID { get; set; }
        #endregion

        #region Constructor
        public VlastnostiPodskupinListWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            SelbeVanine KovoDataEng = new SelbeVanine();
            var selectedVlastnost = (Vlastnosti)dgVlastnosti.SelectedItem;
            // A null selection skips the save, so OK then only closes.
            if (selectedVlastnost != null)
            {
                KovoDataEng.AddVlastnost2Podskupina(selectedVlastnost.VlastnostID, PodskupinaSkupinyID);
            }
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }
        #endregion

        #region Methods
        private void LoadData()
        {
            SelbeVanine KovoDataEng = new SelbeVanine();
            List<Vlastnosti> vlastnosti = KovoDataEng.GetVlastnostiPodskupinyNotAssignedList(PodskupinaSkupinyID);
            // OK stays disabled when every property is already assigned.
            okButton.IsEnabled = (vlastnosti.Count >= 1);
            dgVlastnosti.DataContext = vlastnosti;
            // Marks the first column as ascending in the header only; the list order comes from
            // the data engine.
            dgVlastnosti.ColumnFromDisplayIndex(0).SortDirection = ListSortDirection.Ascending;
        }
        #endregion
    }
}
