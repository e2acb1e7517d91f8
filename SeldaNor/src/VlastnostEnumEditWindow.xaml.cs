/*
 * Manages the list of enumerated values of one property and lets the user rename the property. The
 * caller sets vlastnost. LoadData reloads the values sorted by Hodnota into the list box and
 * enables Edit and Delete only when at least one value exists. Add and Edit collect text through
 * InputWindow, save non-empty input and reload. Delete refuses a value that is already in use. OK
 * validates the name and only assigns it to vlastnost.Nazev; this window does not save the new
 * name itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VlastnostEnumEditWindow.xaml
    /// </summary>
    public partial class VlastnostEnumEditWindow : Window
    {
        #region Variables
        /// <summary>
        /// Must be set before loading; its VlastnostID keys every value operation and its Nazev is
        /// the baseline for the rename check.
        /// </summary>
        public Vlastnosti vlastnost { get; set; }
        #endregion

        #region Constructor
        public VlastnostEnumEditWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // edit mode = name of property
            tbNazev.Text = vlastnost.Nazev;
            // load data
            LoadData();
        }

        /// <summary>
        /// Called after every add, edit and delete, so the list box always shows freshly loaded
        /// data rather than being updated in place.
        /// </summary>
        private void LoadData()
        {
            SelbeVanine KovoDataEng = new SelbeVanine();

            // load values to enum
            List<VlastnostiVycet> itemVlastnostiVycet = KovoDataEng.GetVlastnostEnumList(vlastnost.VlastnostID).OrderBy(v => v.Hodnota).ToList();

            lbHodnoty.ItemsSource = itemVlastnostiVycet;
            lbHodnoty.DisplayMemberPath = "Hodnota";
            // Items are VlastnostiVycet objects, so the box shows Hodnota while SelectedValue
            // yields the value's ID.
            lbHodnoty.SelectedValuePath = "VlastnostiVycetID";

            // set active buttons if values
            if (itemVlastnostiVycet.Count > 0)
            {
                btEdit.IsEnabled = true;
                btDel.IsEnabled = true;

                // Selecting the first value means Edit and Delete always have a SelectedItem while
                // they are enabled.
                lbHodnoty.SelectedIndex = 0;
            }
            else
            {
                btEdit.IsEnabled = false;
                btDel.IsEnabled = false;
            }
        }


        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            InputWindow inputWindow = new InputWindow();
            inputWindow.VlastnostID = vlastnost.VlastnostID;

            inputWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (inputWindow.ShowDialog() == true)
            {
                // An empty input is ignored: nothing is saved and the list is not reloaded.
                if (!string.IsNullOrEmpty(inputWindow.tbValue.Text))
                {
                    Trace.WriteLine(inputWindow.tbValue.Text);

                    SelbeVanine KovoDataEng = new SelbeVanine();
                    KovoDataEng.AddVlastnostEnum(vlastnost.VlastnostID, inputWindow.tbValue.Text);
                    LoadData();
                }
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            InputWindow inputWindow = new InputWindow();
            inputWindow.VlastnostID = vlastnost.VlastnostID;
            inputWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            VlastnostiVycet currentValue = (VlastnostiVycet)lbHodnoty.SelectedItem;
            // Prefills InputWindow with the current value so the user edits it rather than
            // retyping it.
            inputWindow.Nazev = currentValue.Hodnota;

            if (inputWindow.ShowDialog() == true)
            {
                if (!string.IsNullOrEmpty(inputWindow.tbValue.Text))
                {
                    Trace.WriteLine(inputWindow.tbValue.Text);

                    SelbeVanine KovoDataEng = new SelbeVanine();
                    // Updates by the value's own ID, which is captured before the dialog opens.
                    KovoDataEng.EditVlastnostEnum(currentValue.VlastnostiVycetID, inputWindow.tbValue.Text);
                    LoadData();
                }
            }
        }

        private void btDel_Click(object sender, RoutedEventArgs e)
        {
            VlastnostiVycet currentValue = (VlastnostiVycet)lbHodnoty.SelectedItem;
            SelbeVanine KovoDataEng = new SelbeVanine();
            // Deletion only happens when the value is not used; otherwise a warning is shown and
            // the list stays unchanged.
            if (!KovoDataEng.IsVlastnostEnumUsed(currentValue.VlastnostiVycetID))
            {
                KovoDataEng.DeleteVlastnostEnum(currentValue.VlastnostiVycetID);
                LoadData();
            }
            else
            {
                MessageBox.Show("Hodnotu vlastnosti nelze odstranit, protože je již použita.", "Varování", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }
        }


        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool isOk = true;

            #region validations
            if (string.IsNullOrEmpty(tbNazev.Text))
            {
                tbNazev.Focus();
                isOk = false;
            }

            // The uniqueness check runs only when the name differs from the current one, so
            // keeping the same name passes.
            if (isOk && (tbNazev.Text.CompareTo(vlastnost.Nazev) != 0))
            {
                if (SelbeVanine.ExistsVlastnost(tbNazev.Text))
                {
                    MessageBox.Show("Název vlastnosti již existuje. Zadejte jiný název.", "Varování", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    isOk = false;
                }
            }
            #endregion

            if (isOk)
            {
                // Only the in-memory object changes; the DialogResult of true tells the caller
                // that the name was accepted.
                vlastnost.Nazev = tbNazev.Text;
                this.DialogResult = true;
                this.Close();
            }
        }
        #endregion
    }
}
