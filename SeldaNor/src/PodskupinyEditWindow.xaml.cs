/*
 * Creates or edits one Podskupiny record, which holds a key (Klic) and a name (Nazev). The caller
 * sets EditMode and Podskupina before showing the window, and Window_Loaded copies that record
 * into the two text boxes. The OK handler requires every text box to be filled and checks that the
 * key is not already in use through SelbeVanine.ExistsPodskupinaKlic. It then calls AddPodskupina
 * or EditPodskupina. The window closes with DialogResult true only after a save; a duplicate key
 * keeps it open.
 */
using SelbeVan;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PodskupinyEditWindow.xaml
    /// </summary>
    public partial class PodskupinyEditWindow : Window
    {
        /// <summary>
        /// False adds a new record on OK; true edits the record identified by
        /// Podskupina.PodskupinaID, so Podskupina must then be set by the caller.
        /// </summary>
        public bool EditMode = false;

        public Podskupiny Podskupina { get; set; }


        public PodskupinyEditWindow()
        {
            InitializeComponent();
            // Default empty record, so Window_Loaded has Klic and Nazev to read when the caller
            // supplies none.
            Podskupina = new Podskupiny();
            EditMode = false;

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on load, so a Podskupina assigned after construction but before the window is
            // shown is what appears in the boxes.
            tbKlic.Text = Podskupina.Klic;
            tbNazev.Text = Podskupina.Nazev;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool ok = true;

            //kontrola neprázdnosti políček
            foreach (var item in Extensions.FindVisualChildren<TextBox>(this))
            {
                if (item != null)
                {
                    // Only an exactly empty string fails, so text made of spaces passes. The first
                    // empty box takes focus and the handler returns without saving or closing.
                    if (item.Text == "")
                    {
                        item.Focus();
                        return;
                    }
                }
            }

            //načtení položek
            string klic = tbKlic.Text;
            string nazev = tbNazev.Text;

            //uložení podskupiny

            if (!EditMode)   //nová skupina
            {
                // Guid.Empty is passed because no record exists yet; the edit branch passes the
                // record's own ID here instead.
                if (SelbeVanine.ExistsPodskupinaKlic(klic, Guid.Empty) == true)  
                {
                    MessageBox.Show("Klíč podskupiny již existuje. Zadejte jiné označení.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Leaving ok false keeps the window open so the user can enter another key.
                    ok = false;
                }
                else
                {
                    SelbeVanine engine = new SelbeVanine();
                    engine.AddPodskupina(nazev, klic);
                }
            }
            else  //editace existující skupiny
            {
                if (SelbeVanine.ExistsPodskupinaKlic(klic, Podskupina.PodskupinaID) == true)
                {
                    MessageBox.Show("Klíč podskupiny již existuje. Zadejte jiné označení.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    ok = false;
                }
                else
                {
                    SelbeVanine engine = new SelbeVanine();
                    engine.EditPodskupina(Podskupina.PodskupinaID, nazev, klic);
                }
            }



            //pokud je vše ok, zavřít okno
            if (ok)
            {
                // True tells the caller that a record was written.
                DialogResult = true;
                Close();
            }

        }
    }
}
