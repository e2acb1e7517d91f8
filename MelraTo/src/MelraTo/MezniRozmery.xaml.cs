/*
 * Shows the limit dimensions of one wing shape as a drawing of the shape plus up to eight rows,
 * each with a name label, an interval label and a min and a max text box. ReloadData copies Nazev,
 * Dorn and the entries reached through Data into those rows and hides the rows the shape does not
 * use; it runs on Loaded and can be called again. Focusing a box makes HiLightRozmer redraw the
 * picture with that dimension marked. Leaving a box parses its text straight back into the
 * matching Rozmery entry as MinHodnota or MaxHodnota, so edits land in the objects reached through
 * Data with no separate save step.
 */
using SelbeVan;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MelraTo
{
    /// <summary>
    /// Interaction logic for MezniRozmery.xaml
    /// </summary>
    public partial class MezniRozmery : UserControl
    {
        /// <summary>
        /// Number of dimension rows the layout provides; ReloadData indexes exactly this many
        /// children of spAliases, so that panel must hold at least eight.
        /// </summary>
        public const int ROZMER_COUNT = 8;

        private int _dorn;
        public string Nazev { get; set; }
        /// <summary>
        /// The setter writes lDorn immediately, so the label is current even before ReloadData
        /// runs.
        /// </summary>
        public int Dorn { get => _dorn; set { _dorn = value; lDorn.Content = _dorn.ToString(); } }

        /// <summary>
        /// Must be set before the control loads for rows and drawing to appear; every focus handler
        /// and HiLightRozmer dereference it directly.
        /// </summary>
        public KridloEditData Data { get; set; }

        /// <summary>
        /// When true, interval labels get Visibility.Hidden rather than Collapsed, so they stay
        /// invisible but still take their space in the row.
        /// </summary>
        public bool HideInterval { get; set; }

        public MezniRozmery()
        {
            InitializeComponent();
            HideInterval = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ReloadData();
       }

        /// <summary>
        /// With Data null only the name and Dorn labels are filled. Otherwise it redraws the shape
        /// and then fills rows by matching child controls on their type and name prefix, so
        /// renaming controls in the XAML changes which values they receive.
        /// </summary>
        public void ReloadData()
        {
            lName.Content = Nazev;
            lDorn.Content = Dorn.ToString();

            if (Data != null)
            {
                // Výkres tvaru
                img.Source = Data.TvarKridla.GetImage(true);


                // Row i reads Data.Rozmery[i] whenever i is below TvarKridla.Rozmery.Count, so
                // Data.Rozmery needs at least as many entries as the shape has dimensions.
                for (int i = 0; i < ROZMER_COUNT; i++)
                {
                    // ukázat / schovat řádek
                    spAliases.Children[i].Visibility = (i < Data.TvarKridla.Rozmery.Count) ? Visibility.Visible : Visibility.Collapsed;

                    // plnění dat do uživ. rozhraní
                    if ((i < Data.TvarKridla.Rozmery.Count) && (spAliases.Children[i].GetType().Name == "DockPanel"))
                    {
                        var dp = spAliases.Children[i] as DockPanel;
                        for (int j = 0; j < dp.Children.Count; j++)
                        {
                            if (dp.Children[j].GetType().Name == "Label")
                            {
                                // With an empty alias the plain Nazev is shown with no suffix;
                                // with alias "A" on a computed dimension the label reads "A
                                // (Počítaný)", otherwise "A (Zadávaný)".
                                if (((Label)dp.Children[j]).Name.StartsWith("lRozmer"))
                                    ((Label)dp.Children[j]).Content = string.IsNullOrEmpty(Data.Rozmery[i].Alias)
                                        ? Data.Rozmery[i].Nazev : Data.Rozmery[i].Alias + (Data.Rozmery[i].Vypocitany == true ? " (Počítaný)" : " (Zadávaný)");
                                else if (((Label)dp.Children[j]).Name.StartsWith("lMeze"))
                                {
                                    ((Label)dp.Children[j]).Content = Data.Rozmery[i].Meze;
                                    ((Label)dp.Children[j]).Visibility = (HideInterval) ? Visibility.Hidden : Visibility.Visible;
                                }
                            }

                            if (dp.Children[j].GetType().Name == "TextBox")
                            {
                                // Boxes whose name ends in "a" hold the maximum and all others the
                                // minimum, matching the tbRozmerN and tbRozmerNa pairs used by the
                                // focus handlers.
                                if (((TextBox)dp.Children[j]).Name.EndsWith("a"))
                                    ((TextBox)dp.Children[j]).Text = Data.Rozmery[i].MaxHodnota.ToString();
                                else
                                {
                                    ((TextBox)dp.Children[j]).Text = Data.Rozmery[i].MinHodnota.ToString();
                                }
                                ((TextBox)dp.Children[j]).IsReadOnly = false;
                                ((TextBox)dp.Children[j]).Focusable = true;
                            }

                        }
                    }
                    // Moving focus to the first min box triggers its GotFocus handler, which
                    // highlights dimension index 0 in the drawing.
                    tbRozmer1.Focus();
                }
            }
        }

        /// <summary>
        /// Sets Zadany to true on every dimension of the shape and to false only on the chosen one,
        /// then redraws, so the drawing distinguishes exactly one dimension. Example: focusing
        /// tbRozmer3 clears Zadany on index 2 and sets it on all the others. CisloRozmeru must be
        /// below TvarKridla.Rozmery.Count.
        /// </summary>
        private void HiLightRozmer(int CisloRozmeru)
        {
            // zvýrazní ve výkresu rozměr podle zaostřeného textboxu
            // min i max textbox jednoho rozměru zvýrazňují stejný rozměr
            for (int i = 0; i < Data.TvarKridla.Rozmery.Count; i++ )
            {
                Data.TvarKridla.Rozmery[i].Zadany = true;
            }
            Data.TvarKridla.Rozmery[CisloRozmeru].Zadany = false; 
            img.Source = Data.TvarKridla.GetImage(true);
        }

        private void tbRozmer1_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(0);
        }

        private void tbRozmer2_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(1);
        }

        private void tbRozmer3_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(2);
        }

        private void tbRozmer4_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(3);
        }

        private void tbRozmer5_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(4);
        }

        private void tbRozmer6_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(5);
        }

        private void tbRozmer7_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(6);
        }

        private void tbRozmer8_GotFocus(object sender, RoutedEventArgs e)
        {
            HiLightRozmer(7);
        }

        /// <summary>
        /// Each min box writes MinHodnota of its own index when it loses focus; the eight handlers
        /// differ only in box and index.
        /// </summary>
        private void tbRozmer1_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            // Text that does not parse as a double under the current culture, including an empty
            // box, stores NaN and skips the refresh call, so the previous number is not kept.
            if (Double.TryParse(tbRozmer1.Text, out temp) == true)
            {
                Data.Rozmery[0].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[0].MinHodnota = Double.NaN;
        }

        private void tbRozmer2_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer2.Text, out temp) == true)
            {
                Data.Rozmery[1].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[1].MinHodnota = Double.NaN;
        }

        private void tbRozmer3_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer3.Text, out temp) == true)
            {
                Data.Rozmery[2].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[2].MinHodnota = Double.NaN;
        }

        private void tbRozmer4_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer4.Text, out temp) == true)
            {
                Data.Rozmery[3].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[3].MinHodnota = Double.NaN;
        }

        private void tbRozmer5_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer5.Text, out temp) == true)
            {
                Data.Rozmery[4].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[4].MinHodnota = Double.NaN;
        }

        private void tbRozmer6_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer6.Text, out temp) == true)
            {
                Data.Rozmery[5].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[5].MinHodnota = Double.NaN;
        }

        private void tbRozmer7_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer7.Text, out temp) == true)
            {
                Data.Rozmery[6].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[6].MinHodnota = Double.NaN;
        }

        private void tbRozmer8_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer8.Text, out temp) == true)
            {
                Data.Rozmery[7].MinHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[7].MinHodnota = Double.NaN;
        }

        /// <summary>
        /// The max boxes, whose names end in "a", follow the same pattern but write MaxHodnota of
        /// the same index.
        /// </summary>
        private void tbRozmer1a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer1a.Text, out temp) == true)
            {
                Data.Rozmery[0].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[0].MaxHodnota = Double.NaN;
        }

        private void tbRozmer2a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer2a.Text, out temp) == true)
            {
                Data.Rozmery[1].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[1].MaxHodnota = Double.NaN;
        }

        private void tbRozmer3a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer3a.Text, out temp) == true)
            {
                Data.Rozmery[2].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[2].MaxHodnota = Double.NaN;
        }

        private void tbRozmer4a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer4a.Text, out temp) == true)
            {
                Data.Rozmery[3].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[3].MaxHodnota = Double.NaN;
        }

        private void tbRozmer5a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer5a.Text, out temp) == true)
            {
                Data.Rozmery[4].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[4].MaxHodnota = Double.NaN;
        }

        private void tbRozmer6a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer6a.Text, out temp) == true)
            {
                Data.Rozmery[5].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[5].MaxHodnota = Double.NaN;
        }

        private void tbRozmer7a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer7a.Text, out temp) == true)
            {
                Data.Rozmery[6].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[6].MaxHodnota = Double.NaN;
        }

        private void tbRozmer8a_LostFocus(object sender, RoutedEventArgs e)
        {
            double temp;
            if (Double.TryParse(tbRozmer8a.Text, out temp) == true)
            {
                Data.Rozmery[7].MaxHodnota = temp;
                DisplayVypocteneRozmery();
            }
            else
                Data.Rozmery[7].MaxHodnota = Double.NaN;
        }

        protected void DisplayVypocteneRozmery()
        {
            
        }

        /// <summary>
        /// Writes stored values into the boxes of the dimensions from pocetZadavanychRozmeru up to,
        /// but not including, pocetRozmeru. Example: with 3 entered and 5 total dimensions, indices
        /// 3 and 4 fill the fourth and fifth rows.
        /// </summary>
        protected void FillVypocteneRozmery()
        {
            // Ze dat vyplnil do textboxu tj. na UI misto toho aby byly textboxy prázdné
            for (int j = Data.TvarKridla.pocetZadavanychRozmeru; j < Data.TvarKridla.pocetRozmeru; j++)
            {
                // NaN, which the LostFocus handlers store for unparsable input, is shown as an
                // empty box rather than the text "NaN".
                var temp = !double.IsNaN(Data.Rozmery[j].MinHodnota) ? Data.Rozmery[j].MinHodnota.ToString() : string.Empty;
                var temp2 = !double.IsNaN(Data.Rozmery[j].MaxHodnota) ? Data.Rozmery[j].MaxHodnota.ToString() : string.Empty;

                // Only indices 2 to 7 map to boxes; indices 0 and 1 fall through to default and
                // leave their rows untouched.
                switch (j)
                {
                    case 2:
                        tbRozmer3.Text = temp;
                        tbRozmer3a.Text = temp2;
                        break;
                    case 3:
                        tbRozmer4.Text = temp;
                        tbRozmer4a.Text = temp2;
                        break;
                    case 4:
                        tbRozmer5.Text = temp;
                        tbRozmer5a.Text = temp2;
                        break;
                    case 5:
                        tbRozmer6.Text = temp;
                        tbRozmer6a.Text = temp2;
                        break;
                    case 6:
                        tbRozmer7.Text = temp;
                        tbRozmer7a.Text = temp2;
                        break;
                    case 7:
                        tbRozmer8.Text = temp;
                        tbRozmer8a.Text = temp2;
                        break;
                    default:  // toto nikdy by nemělo nastat
                        break;
                }
            }
        }

    }
}
