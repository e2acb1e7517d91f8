/*
 * Shows a list of Vlastnosti records from a SelbeVanine engine in the dgVlastnosti grid and lets
 * the user add, edit or print them. Loading the window fills the grid, and each accepted add
 * dialog or non-enum edit dialog reloads the whole list from a new engine. The selected row
 * decides which edit dialog opens and whether the edit and delete buttons are enabled. Printing
 * exports the selected row to PDF in the configured export directory.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SeldaNor.ExportEng;
using SelbeVan;
using SelbeVan.ReportModel;


namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for vlastnostiWindow.xaml
    /// </summary>
    public partial class VlastnostiWindow : Window
    {
        public VlastnostiWindow()
        {
            InitializeComponent();
        }

      



        #region Event Handlers

        void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

      

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadData();
        }

        /// <summary>
        /// A new engine is created on every call and the grid is rebound to the returned list. The
        /// first column is marked as sorted ascending, and the first row is selected only when the
        /// list is not empty.
        /// </summary>
        private void LoadData()
        {

            SelbeVanine engine = new SelbeVanine();
            List<Vlastnosti> vlastnostilst = engine.GetVlastnostiList();
            dgVlastnosti.DataContext = vlastnostilst;
            dgVlastnosti.ColumnFromDisplayIndex(0).SortDirection = ListSortDirection.Ascending;

            if (vlastnostilst.Count > 0)
            {
                dgVlastnosti.SelectedIndex = 0;
            }
        }
        #endregion


        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            VlastnostEditWindow win = new VlastnostEditWindow
            {
                Owner = this
            };

            // ShowDialog returns a nullable bool, and only a true result refreshes the grid.
            if (win.ShowDialog().Value)
            {
                Trace.WriteLine("Editovano");
                LoadData();
            }
            else
            {
                Trace.WriteLine("NEeditovano");
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            Vlastnosti vlastnost = (Vlastnosti)dgVlastnosti.SelectedItem;
            if (vlastnost != null)
            {

                // Typ 3 goes to VlastnostEnumEditWindow, while any other type opens the general
                // edit dialog in edit mode with the selected record.
                if (vlastnost.Typ != 3)
                {
                    VlastnostEditWindow win = new VlastnostEditWindow
                    {
                        Owner = this,
                        EditMode = true,
                        Vlastnost = vlastnost
                    };

                    if (win.ShowDialog().Value)
                    {
                        LoadData();
                    }
                }
                else
                {
                    VlastnostEnumEditWindow win = new VlastnostEnumEditWindow();
                    win.Owner = this;
                    win.vlastnost = vlastnost;
                    // On acceptance, the name and type held by the dialog's vlastnost are saved
                    // through EditVlastnost under the same VlastnostID.
                    if (win.ShowDialog().Value)
                    {
                        SelbeVanine engine = new SelbeVanine();
                        engine.EditVlastnost(win.vlastnost.VlastnostID, win.vlastnost.Nazev, (int)win.vlastnost.Typ);
                    }
                }

            }

        }

      

        private void dgVlastnosti_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Vlastnosti vlastnost = (Vlastnosti)dgVlastnosti.SelectedItem;

            if (vlastnost != null)
            {

                // Rows with Typ above 1000 cannot be edited or deleted: Typ 1001 disables both
                // buttons, while Typ 3 enables them. With no selection, the buttons keep their
                // previous state.
                btEdit.IsEnabled = btDelete.IsEnabled = !(vlastnost.Typ > 1000);
            }


        }

        private void CanTiskVlastnosti(object sender, CanExecuteRoutedEventArgs e)
        {
            // Printing is always allowed, whatever is selected.
            e.CanExecute = true;
        }

        private void TiskVlastnostiExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The selected row, or null when nothing is selected, is passed to PrintVlastnosti
            // with the PDF format.
            Vlastnosti parModel = (Vlastnosti)this.dgVlastnosti.SelectedItem;
            new ExportEngineSpecVlastnosti()
            {
                ExportDir = SeldaNor.Properties.Settings.Default.ExportDir
            }.PrintVlastnosti(parModel, FormatExportSestavy.PDF);
        }
    }
}
