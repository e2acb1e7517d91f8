/*
 * Fills cbTvar on load with the items SelbeVanine.GetTvarAliasy returns for
 * InternalDataEng.GetTvaryList and selects the first one. Each selection shows one alias row per
 * entry in that Tvar's Rozmery, relabels those rows, clears their Zadany flags and shows the
 * Tvar's image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SelbeVan;
using SeldaNor.DataEng;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for RozmeryDefWindow.xaml
    /// </summary>
    public partial class RozmeryDefWindow : Window
    {
        public RozmeryDefWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVan.SelbeVanine enig = new SelbeVan.SelbeVanine();
            List<Tvar> tvary = InternalDataEng.GetTvaryList();
            cbTvar.ItemsSource = enig.GetTvarAliasy(tvary);

            // Setting index 0 raises SelectionChanged, so the rows and image appear for the first
            // item without user input.
            cbTvar.SelectedIndex = 0;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbTvar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Tvar tvar = cbTvar.SelectedItem as Tvar;

            // The loop walks exactly eight rows. With three Rozmery, rows 0–2 become visible and
            // rows 3–7 become Hidden, which still keeps their layout space.
            for (int i = 0; i < 8; i++)
            {
                spAliases.Children[i].Visibility = i < tvar.Rozmery.Count ? Visibility.Visible : Visibility.Hidden;

                //Zmenit alias
                if (i < tvar.Rozmery.Count)
                {
                    // Only rows whose runtime type name is exactly DockPanel are relabeled and
                    // reset.
                    if (spAliases.Children[i].GetType().Name == "DockPanel")
                    {
                        DockPanel dock = spAliases.Children[i] as System.Windows.Controls.DockPanel;
                        for (int j = 0; j < dock.Children.Count; j++)
                        {
                            // Only Labels named with the lRozmer prefix get the entry's Nazev plus
                            // a suffix chosen by Vypocitany.
                            if (dock.Children[j].GetType().Name == "Label")
                                if (((Label)(dock.Children[j])).Name.StartsWith("lRozmer"))
                                {
                                    
                                        ((Label)(dock.Children[j])).Content = tvar.Rozmery[i].Nazev + (tvar.Rozmery[i].Vypocitany ? " (Počítaný)" : " (Zadávaný)");
                                }
                        }
                        // This changes the selected Tvar object itself, so the flag stays cleared
                        // after the selection moves on.
                        tvar.Rozmery[i].Zadany = false;
                    }
                }
            }

            img.Source = tvar.GetImage(true);
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
