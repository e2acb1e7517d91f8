/*
 * Window that lists all shapes in a grid. LoadData fetches the shape records from SelbeVanine and
 * maps each one to a nested Tvar row. It decodes the stored image bytes into a BitmapImage through
 * DbImageConvertor and copies the five R aliases, then binds the list. The list is loaded when the
 * window opens and again after the add dialog confirms.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using SelbeVan;

namespace SeldaNor
{
    public partial class TvaryWindow : Window
    {
        /// <summary>
        /// Replaced by a new list on every LoadData call, and the grid is rebound to that new
        /// instance.
        /// </summary>
        public List<Tvar> tvary;
        /// <summary>
        /// Display row: the image already decoded for binding, with the R1 to R5 aliases under
        /// short names.
        /// </summary>
        public class Tvar
        {
            public string Nazev { get; set; }
            public BitmapImage Obrazek { get; set; }
            public string R1 { get; set; }
            public string R2 { get; set; }
            public string R3 { get; set; }
            public string R4 { get; set; }
            public string R5 { get; set; }
        }

        public TvaryWindow()
        {
            InitializeComponent();
        }

        void LoadData()
        {
            var eng = new SelbeVanine();
            var data = eng.GetTvaryList();
            tvary = new List<Tvar>();
            foreach (var d in data)
            {
                Tvar t = new Tvar();
                t.Nazev = d.Nazev;
                t.Obrazek = DbImageConvertor.GetBitmapImageFromBytes(d.Obr);
                t.R1 = d.R1alias;
                t.R2 = d.R2alias;
                t.R3 = d.R3alias;
                t.R4 = d.R4alias;
                t.R5 = d.R5alias;
                tvary.Add(t);
            }
            dgTvary.ItemsSource = tvary;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var dia = new TvaryEditWindow();
            dia.Owner = this;
            // Only a confirmed add triggers a reload; a cancelled dialog leaves the grid as it
            // was.
            if (dia.ShowDialog().Value == true)
            {
                LoadData();
            }
        }
    }
}
