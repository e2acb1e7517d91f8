/*
 * A dialog that shows an image from tvar and up to eight rows of minimum and maximum text boxes,
 * one row per entry in tvar.Rozmery. The caller must set tvar, LimitRozmery and asPreview before
 * the window loads, because Window_Loaded reads them. Rows are matched to data by position: child
 * i+1 of spAliases belongs to Rozmery[i] and LimitRozmery[i]. On OK the box texts are parsed back
 * into the LimitRozmery entries, then DialogResult is set to true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using SeldaNor.DataEng;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for LimitRozmeryWindow.xaml
    /// </summary>
    public partial class LimitRozmeryWindow : Window
    {
        /// <summary>
        /// Must be set before Window_Loaded runs; its Rozmery count decides how many of the eight
        /// rows show.
        /// </summary>
        public Tvar tvar { get; set; }
        /// <summary>
        /// Indexed in parallel with tvar.Rozmery; okButton_Click writes parsed limits into these
        /// entries.
        /// </summary>
        public List<TvaryLimitRozmery> LimitRozmery { get; set; }
        /// <summary>
        /// When true, the text boxes are read-only and OK is collapsed and disabled, so nothing is
        /// written back.
        /// </summary>
        public bool asPreview { get; set; }
        public LimitRozmeryWindow()
        {
            InitializeComponent();
            asPreview = false;
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            img.Source = (System.Windows.Media.ImageSource)tvar.GetImage(true, true);
            // Rows are fixed at eight. With 3 Rozmery, children 1 to 3 are Visible and 4 to 8 are
            // Hidden, which keeps their layout space, unlike Collapsed.
            for (int i = 0; i < 8; i++)
            {
                spAliases.Children[i + 1].Visibility = i < tvar.Rozmery.Count ? Visibility.Visible : Visibility.Hidden;
                // The check by type name means only DockPanel rows are walked; other children only
                // get their visibility set.
                if (i < tvar.Rozmery.Count && spAliases.Children[i + 1].GetType().Name == "DockPanel")
                {
                    DockPanel dp = spAliases.Children[i + 1] as DockPanel;
                    for (int j = 0; j < dp.Children.Count; j++)
                    {
                        // Labels named from lRozmer get the alias plus a suffix chosen by
                        // Vypocitany.
                        if (dp.Children[j].GetType().Name == "Label" && ((Label)dp.Children[j]).Name.StartsWith("lRozmer"))
                        {
                            ((Label)dp.Children[j]).Content = tvar.Rozmery[i].Alias + (tvar.Rozmery[i].Vypocitany ? " (Počítaný)" : " (Zadávaný)");
                        }
                        if (dp.Children[j].GetType().Name == "TextBox")
                        {
                            // A null limit shows as an empty box, and okButton_Click turns empty
                            // text back into null, so "no limit" survives the round trip.
                            if (((TextBox)dp.Children[j]).Name.StartsWith("tbRozmerMin"))
                            {
                                ((TextBox)dp.Children[j]).Text = LimitRozmery[i].MinHodnota.HasValue ? LimitRozmery[i].MinHodnota.ToString() : string.Empty;
                            }
                            if (((TextBox)dp.Children[j]).Name.StartsWith("tbRozmerMax"))
                            {
                                ((TextBox)dp.Children[j]).Text = LimitRozmery[i].MaxHodnota.HasValue ? LimitRozmery[i].MaxHodnota.ToString() : string.Empty;
                            }
                            ((TextBox)dp.Children[j]).IsReadOnly = this.asPreview;
                        }
                    }
                }
            }
            this.okButton.Visibility = this.asPreview ? Visibility.Collapsed : Visibility.Visible;
            this.okButton.IsEnabled = !this.asPreview;
            
            // Focus goes to the first minimum box in preview mode as well.
            tbRozmerMin1.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < 8; i++)
            {
                // The visibility set in Window_Loaded decides which rows are read back.
                if (spAliases.Children[i + 1].Visibility == Visibility.Visible)
                {
                    if (i < tvar.Rozmery.Count && spAliases.Children[i + 1].GetType().Name == "DockPanel")
                    {
                        DockPanel dp = spAliases.Children[i + 1] as DockPanel;
                        for (int j = 0; j < dp.Children.Count; j++)
                        {
                            if (dp.Children[j].GetType().Name == "TextBox")
                            {
                                decimal theDecimal;
                                if (((TextBox)dp.Children[j]).Name.StartsWith("tbRozmerMin"))
                                {
                                    // TryParse uses the current culture; any text that fails,
                                    // including empty text, clears the limit without any message.
                                    if (decimal.TryParse(((TextBox)dp.Children[j]).Text, out theDecimal))
                                    {
                                        LimitRozmery[i].MinHodnota = theDecimal;
                                    }
                                    else
                                    {
                                        LimitRozmery[i].MinHodnota = null;
                                    }
                                }
                                if (((TextBox)dp.Children[j]).Name.StartsWith("tbRozmerMax"))
                                {
                                    if (decimal.TryParse(((TextBox)dp.Children[j]).Text, out theDecimal))
                                    {
                                        LimitRozmery[i].MaxHodnota = theDecimal;
                                    }
                                    else
                                    {
                                        LimitRozmery[i].MaxHodnota = null;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Rows beyond tvar.Rozmery.Count get both limits cleared. For example, with 3
                    // dimensions, indices 3 to 7 are set to null.
                    LimitRozmery[i].MaxHodnota = LimitRozmery[i].MinHodnota = null;
                }
                
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}
