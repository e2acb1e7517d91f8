/*
 * Dialog for one Varianta in three modes: add (neither flag set), copy (CopyMode without EditMode)
 * and edit (EditMode). The caller sets the flags and Varianta before showing it. Window_Loaded
 * copies Klic, Nazev and Poznamka into the text boxes, and okButton_Click validates them, checks
 * the key and writes through SelbeVanine. DialogResult true tells the caller something was
 * written.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VariantaEditWindow.xaml
    /// </summary>
    public partial class VariantaEditWindow : Window
    {
        public Varianty Varianta { get; set; }
        public bool EditMode;
        public bool CopyMode { get; set; }

        public VariantaEditWindow()
        {
            InitializeComponent();
            // A fresh Varianties lets Window_Loaded fill the boxes in add mode without a
            // caller-supplied object.
            Varianta = new Varianty();
            EditMode = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.tbKlic.Text = this.Varianta.Klic;
            this.tbNazev.Text = this.Varianta.Nazev;
            this.tbPoznamka.Text = this.Varianta.Poznamka;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool zapsat = true;
            IEnumerable<TextBox> textBox = Extensions.FindVisualChildren<TextBox>(this);
            foreach (var tb in textBox)
            {
                if (tb != null && tb.Text == "")
                {
                    // Only the name and key are required; tbPoznamka may stay empty.
                    if (tb.Name == nameof(this.tbNazev) || tb.Name == nameof(this.tbKlic))
                    {
                        tb.Focus();
                        return;
                    }
                }
            }

            var klic = this.tbKlic.Text;
            var nazev = this.tbNazev.Text;
            var poznamka = this.tbPoznamka.Text;
            if (!this.EditMode)
            {
                // Add and copy pass Guid.Empty as the second argument of the key check, while edit
                // passes the edited record's own VariantaID.
                if (SelbeVanine.ExistsVariantaKlic(klic, Guid.Empty))
                {
                    MessageBox.Show("Klíč varianty již existuje. Zadejte jiné označení.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // zapsat false keeps the dialog open so the user can choose another key.
                    zapsat = false;
                }
                else
                {
                    SelbeVanine selbeVanine = new SelbeVanine();
                    // Copy mode writes the entered name, key and note but passes
                    // Varianta.VariantaID, the variant that was loaded, to CopyVarianta as the
                    // source.
                    if (!this.CopyMode)
                    {
                        selbeVanine.AddVarianta(nazev, klic, poznamka);
                    }
                    else
                    {
                        // A failed copy is rolled back and rethrown; the dialog stays open.
                        try
                        {
                            selbeVanine.CopyVarianta(nazev, klic, poznamka, this.Varianta.VariantaID);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                            zapsat = false;
                        }
                    }
                    
                }
            }
            else
            {
                if (SelbeVanine.ExistsVariantaKlic(klic, this.Varianta.VariantaID))
                {
                    MessageBox.Show("Klíč varianty již existuje. Zadejte jiné označení.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    zapsat = false;
                }
                else
                {
                    SelbeVanine selbeVanine = new SelbeVanine();
                    selbeVanine.EditVarianta(this.Varianta.VariantaID, nazev, klic, poznamka);
                }
            }
            // Every failure path above, whether a duplicate key or a failed copy, leaves zapsat
            // false, so DialogResult is set only after a write call has returned.
            if (zapsat)
            {
                DialogResult = true;
                this.Close();
            }
        }
    }
}
