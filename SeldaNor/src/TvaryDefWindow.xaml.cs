/*
 * Lets the user view and edit the Alias of each Rozmery entry of a Tvar. On load, the combo box is
 * filled from GetTvarAliasy over the internal Tvar list, and selecting the first item fires the
 * selection handler. That handler shows the Tvar's image and fills one row of spAliases for each
 * Rozmery entry. The save button reads those rows back into the selected Tvar's Rozmery and passes
 * them to EditTvarAliasy. Both handlers rely on row i of spAliases belonging to Rozmery[i].
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;
using SeldaNor.DataEng;
using System.Diagnostics;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for TvaryDefWindow.xaml
    /// </summary>
    public partial class TvaryDefWindow : Window
    {
        public TvaryDefWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine selbeVanine = new SelbeVanine();
            List<Tvar> tvarList = InternalDataEng.GetTvaryList();
            this.cbTvar.ItemsSource = selbeVanine.GetTvarAliasy(tvarList);
            // Setting the index raises cbTvar_SelectionChanged, so the rows are filled before the
            // user touches the combo box.
            this.cbTvar.SelectedIndex = 0;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cbTvar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Tvar tvar = ((ComboBox)sender).SelectedItem as Tvar;
            this.img.Source = tvar.GetImage(true, false);
            // spAliases is expected to hold at least eight rows. A Tvar with three Rozmery shows
            // rows 0 to 2 and hides rows 3 to 7, and any Rozmery past the eighth get no row.
            for (int i = 0; i < 8; i++)
            {
                // Hidden, unlike Collapsed, keeps the space of the unused rows in the layout.
                this.spAliases.Children[i].Visibility = i < tvar.Rozmery.Count ? Visibility.Visible : Visibility.Hidden;
                if (i < tvar.Rozmery.Count && this.spAliases.Children[i].GetType().Name == nameof(DockPanel))
                {
                    DockPanel dockPanel = this.spAliases.Children[i] as DockPanel;
                    for (int j = 0; j < dockPanel.Children.Count; j++)
                    {
                        // Only labels whose name starts with lRozmer get the caption, so other
                        // labels in the row keep their text. The suffix depends on Vypocitany.
                        if (dockPanel.Children[j].GetType().Name == nameof(Label) && ((Label)dockPanel.Children[j]).Name.StartsWith("lRozmer"))
                        {
                            ((Label)dockPanel.Children[j]).Content = tvar.Rozmery[i].Nazev + (tvar.Rozmery[i].Vypocitany ? " (Počítaný)" : " (Zadávaný)");
                        }
                        if (dockPanel.Children[j].GetType().Name == nameof(TextBox))
                        {
                            ((TextBox)dockPanel.Children[j]).Text = tvar.Rozmery[i].Alias;
                        }
                    }
                }
            }
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            Tvar tvar = this.cbTvar.SelectedItem as Tvar;
            int count = tvar.Rozmery.Count;
            // Only rows below Rozmery.Count are read. In each row the first TextBox wins, and its
            // text overwrites the Alias of the matching Rozmery entry and is logged through Trace.
            for (int i = 0; i < tvar.Rozmery.Count; i++)
            {
                if (this.spAliases.Children[i].GetType().Name == nameof(DockPanel))
                {
                    DockPanel dockPanel = this.spAliases.Children[i] as DockPanel;
                    for (int j = 0; j < dockPanel.Children.Count; j++)
                    {
                        if (dockPanel.Children[j].GetType().Name == nameof(TextBox))
                        {
                            string alias = ((TextBox)dockPanel.Children[j]).Text;
                            Trace.WriteLine(string.Format("Alias {0} : {1}", i, alias));
                            tvar.Rozmery[i].Alias = alias;
                            break;
                        }
                    }
                }
                // EditTvarAliasy is called inside the loop, once per row, each time with the combo
                // box position and the whole Rozmery list as updated so far.
                SelbeVanine selbeVanine = new SelbeVanine();
                selbeVanine.EditTvarAliasy(this.cbTvar.SelectedIndex, tvar.Rozmery);
            }
        }
    }
}
