/*
 * Edits TvaryLimitRozmery limits through the mrEdit control, which is loaded with Data on load. On
 * OK each edited minimum and maximum is copied back into LimitRozmery by index. With ViewOnly set,
 * the editor is disabled and OK is hidden.
 */
using System.Collections.Generic;
using System.Windows;
using SelbeVan;
using MelraTo;

namespace SeldaNor
{
    public partial class MezniRozmeryWindow : Window
    {
        public KridloEditData Data { get; set; }
        public List<TvaryLimitRozmery> LimitRozmery { get; set; }
        public bool ViewOnly { get; set; }

        public MezniRozmeryWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // LimitRozmery and mrEdit.Data.Rozmery are walked by the same index, so both must be
            // in the same order and length.
            int count = LimitRozmery.Count;
            for (int i = 0; i < count; i++)
            {
                // MezniRozmery keeps an empty box as NaN, which is stored as no limit (null).
                double min = mrEdit.Data.Rozmery[i].MinHodnota, max = mrEdit.Data.Rozmery[i].MaxHodnota;
                LimitRozmery[i].MinHodnota = double.IsNaN(min) ? (decimal?)null : (decimal)min;
                // A maximum not above the minimum is raised to it: min 10 and max 5 are stored as
                // 10 and 10.
                LimitRozmery[i].MaxHodnota = double.IsNaN(max) ? (decimal?)null : (decimal)(double.IsNaN(min) || min < max ? max : min);
            }
            DialogResult = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            mrEdit.Data = Data;
            mrEdit.ReloadData();
            mrEdit.IsEnabled = !ViewOnly;
            okButton.IsEnabled = !ViewOnly;
            okButton.Visibility = ViewOnly ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
