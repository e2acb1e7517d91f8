/*
 * Dialog that creates or renames a part set (SadyDilu) and edits the parts in it, with all data
 * access going through SelbeVanine. Window_Loaded fills the name box from SadaDilu and fills the
 * grid through LoadDily. OK checks that the name is unique with ExistsSadyDilu, then adds or
 * renames the set depending on EditMode. Parts can only be attached to a saved set, so btAdd_Click
 * first creates a new set and switches to edit mode. After that, OK renames the set instead of
 * adding it a second time. Callers set SadaDilu, ZakaznikID and EditMode before showing the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for SadyDiluEditWindow.xaml
    /// </summary>
    public partial class SadyDiluEditWindow : Window
    {
        /// <summary>
        /// Null for a new set; btAdd_Click fills it once it has created the set.
        /// </summary>
        public SadyDilu SadaDilu { get; set; }
        protected bool _EditMode = false;
        /// <summary>
        /// Customer a new set is added for; the constructor starts it at Guid.Empty.
        /// </summary>
        public Guid ZakaznikID;

        /// <summary>
        /// Setting true hides Cancel and relabels OK as "Zavřít"; setting false later does not
        /// bring them back.
        /// </summary>
        public bool EditMode
        {
            get
            {
                return _EditMode;
            }
            set
            {
                _EditMode = value;
                if (_EditMode)
                {
                    this.CancelButton.Visibility = Visibility.Collapsed;
                    this.okButton.Content = "Zavřít";
                }
            }
        }



        public SadyDiluEditWindow()
        {
            this.InitializeComponent();
            ZakaznikID = Guid.Empty;
        }


        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool bOK = true;

            // Only tbNazev is checked: when it is empty it gets focus and nothing is saved.
            foreach (TextBox tb in Extensions.FindVisualChildren<TextBox>(this))
                if (tb != null && tb.Text == "" && tb.Name == "tbNazev") {
                tb.Focus();
                return;
            }
            string sNazev = tbNazev.Text;
            if (SelbeVanine.ExistsSadyDilu(sNazev, SadaDilu?.SadaDiluID ?? Guid.Empty))
            {
                MessageBox.Show("Název sady dílů již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                bOK = false;
                return;
            }
            SelbeVanine k = new SelbeVanine();
            // In edit mode the existing set is renamed, which needs SadaDilu to be set.
            if (!EditMode )
            {
                k.AddSadyDilu(sNazev, ZakaznikID);
            }
            else
            {
                k.EditSadyDilu(SadaDilu.SadaDiluID, sNazev);
            }
            
            if (bOK)
            {
                DialogResult = true;

                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            new SelbeVanine();

            if (SadaDilu != null)
            {
                tbNazev.Text = SadaDilu.Nazev;
            }
            else
                tbNazev.Text = string.Empty;

            // A new set also goes through LoadDily, which gives an empty grid and a disabled
            // Delete button.
            LoadDily();

            tbNazev.Focus();


        }

        private void LoadDily()
        {
            SelbeVanine k = new SelbeVanine();
            List <vw_DataSadyDilu> l;
            if (SadaDilu != null)
                l = k.GetDataSadyDiluList(SadaDilu.SadaDiluID);
            else
                l = new List<vw_DataSadyDilu>();
            dgDily.ItemsSource = l;
            // Delete is enabled only while the set has at least one part row.
            btDelete.IsEnabled = l.Count > 0;

        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            string nazev = tbNazev.Text;
            if (!string.IsNullOrEmpty(nazev))
            {
                if (SelbeVanine.ExistsSadyDilu(nazev, SadaDilu?.SadaDiluID ?? Guid.Empty))
                {
                    MessageBox.Show("Název sady dílů již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    
                    return;
                }
                SelbeVanine k = new SelbeVanine();
                // Part rows need a saved set, so a new set is added here and kept in a local
                // SadyDilu, and the window switches to edit mode. This happens before the part
                // picker opens, so the set stays even if the picker is cancelled.
                if (!EditMode)
                {
                    Guid g =  k.AddSadyDilu(nazev, ZakaznikID);
                    SadaDilu = new SadyDilu() { SadaDiluID = g, Nazev= nazev};
                    EditMode = true;
                }
                SadyDiluEditDilyWindow w = new SadyDiluEditDilyWindow();
                w.Owner = this;
                // ShowDialog returns null or false when the picker is dismissed; only true adds
                // the chosen DilID with quantity Pocet.
                if (w.ShowDialog() ?? false)
                {
                    k.AddDil2SadaDilu(SadaDilu.SadaDiluID, w.DilID, w.Pocet);
                    // Reloading refreshes the grid and the Delete button state.
                    LoadDily();
                }
                


            } else
            { 
                MessageBox.Show("Před přidáním dílů musí být vyplněn název sady.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                tbNazev.Focus();

            }
        }
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            vw_DataSadyDilu selected = dgDily.SelectedItem as vw_DataSadyDilu;
            // With no row selected nothing happens and no confirmation is asked.
            if (selected == null)
                return;
            Guid g = selected.Dil2SadaDiluID;
            SelbeVanine k = new SelbeVanine();
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The selected row's Dil2SadaDiluID is removed, and the reload then updates the
                // grid and the Delete button to match the remaining rows.
                k.DeleteDataSadyDilu(g);
                LoadDily();
            }

            
        }
    }
}
