/*
 * Lets the user pick a property that is not yet assigned to a variant and assigns it. The caller
 * sets VariantaID, Window_Loaded lists the unassigned properties, and OK saves the selected one,
 * if any, then closes.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VlastnostiListWindow.xaml
    /// </summary>
    public partial class VlastnostiListWindow : Window
    {
        #region Variables
        /// <summary>
        /// Target variant; it filters the list and receives the chosen property.
        /// </summary>
        public Guid VariantaID { get; set; }
        #endregion

        #region Constructor
        public VlastnostiListWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // validation
            Vlastnosti selectedVlastnost = (Vlastnosti)dgVlastnosti.SelectedItem;
            // With no row selected, OK just closes without saving.
            if (selectedVlastnost != null)
            {
                SelbeVanine KovoDataEng = new SelbeVanine();
                KovoDataEng.AddVlastnost2Varianta(selectedVlastnost.VlastnostID, VariantaID);
            }

            // close window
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
            // load data
            SelbeVanine KovoDataEng = new SelbeVanine();

            // Only properties not yet linked to VariantaID are offered, so a property cannot be
            // added twice from here.
            List<Vlastnosti> itemsVlastnosti = KovoDataEng.GetVlastnostiVariantyNotAssignedList(VariantaID);

            // OK is disabled when nothing is left to assign.
            okButton.IsEnabled = (itemsVlastnosti.Count >= 1);
            // Rows reach the grid through DataContext, so the grid's ItemsSource binding is
            // expected to come from the XAML.
            dgVlastnosti.DataContext = itemsVlastnosti;

            // set sorting on first column
            dgVlastnosti.ColumnFromDisplayIndex(0).SortDirection = ListSortDirection.Ascending;
        }
        #endregion
    }
}
