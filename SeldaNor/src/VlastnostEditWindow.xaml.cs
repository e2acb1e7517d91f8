/*
 * Creates a property or renames an existing one. The caller sets EditMode, and for editing also
 * Vlastnost. Window_Loaded fills the type combo with the codes 0 to pocetTypu-1. In edit mode it
 * selects the stored type, locks the combo and shows the current name. OK requires every TextBox
 * to be non-empty and rejects a name that already exists, then calls AddVlastnost or EditVlastnost
 * and returns DialogResult true.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VlastnostEditWindow.xaml
    /// </summary>
    public partial class VlastnostEditWindow : Window
    {
        #region Variables
        public Vlastnosti Vlastnost { get; set; }
        /// <summary>
        /// Holds the integers 0 to pocetTypu-1, so a combo index equals the type code saved with
        /// the property.
        /// </summary>
        protected List<int> Typy;
        protected const int pocetTypu = 6;

        /// <summary>
        /// False creates a new property; true edits Vlastnost, which must then be set before
        /// loading.
        /// </summary>
        public bool EditMode;
        #endregion

        #region Constructor
        public VlastnostEditWindow()
        {
            InitializeComponent();

            Typy = new List<int>();

            EditMode = false;
        }
        #endregion

        #region Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
            // list types of properties
            for (int i = 0; i < pocetTypu; i++)
            {
                Typy.Add(i);
            }
            cbTypy.DataContext = Typy;

            if (!EditMode)
            {
                cbTypy.SelectedIndex = 0;
            }
            else
            {
                // Typ is nullable and its value is used directly as the combo index, which relies
                // on Typy holding 0..5.
                cbTypy.SelectedIndex = Vlastnost.Typ.Value;
                cbTypy.IsEnabled = false;

                tbNazev.Text = Vlastnost.Nazev;
            }

            // focus to edit box
            tbNazev.Focus();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // validation
            foreach (var item in Extensions.FindVisualChildren<TextBox>(this))
            {
                if (item != null && item.Text == "")
                {
                    item.Focus();
                    return;
                }
            }

            // get values
            string nVlastnost = tbNazev.Text;
            // Because Typy holds 0..n in order, SelectedIndex is the type code itself.
            int tVlastnost = cbTypy.SelectedIndex;

            // Static name lookup that runs before any data engine instance is created; on a hit
            // the dialog stays open.
            if (SelbeVanine.ExistsVlastnostNazev(nVlastnost))
            {
                MessageBox.Show("Název vlastnosti již existuje. Zadejte jiný název.", "Varování", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            else
            {
                SelbeVanine KovoDataEng = new SelbeVanine();

                // save new property
                if (!EditMode)
                {
                    KovoDataEng.AddVlastnost(nVlastnost, tVlastnost);
                }
                else
                {
                    KovoDataEng.EditVlastnost(this.Vlastnost.VlastnostID, nVlastnost, tVlastnost);
                }

                this.DialogResult = true;
                this.Close();
            }
        }
        #endregion
    }
}
