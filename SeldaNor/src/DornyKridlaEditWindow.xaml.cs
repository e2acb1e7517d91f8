/*
 * Shows one editable row per KridloDorn, PocetKridel rows in all, with the cbcDorn choices taken
 * from SelbeVanine.GetDornyList. Every row starts with one fixed Guid. On OK each row's Guid is
 * compared with the entry at the same index in Data. The caller must set PocetKridel and Data
 * before showing the dialog, and Data needs at least PocetKridel entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using SelbeVan;

namespace SeldaNor
{
    public partial class DornyKridlaEditWindow : Window
    {
        public int PocetKridel { get; set; }
        public List<KridloDorn> Data { get; set; }
        private ObservableCollection<KridloDorn> list;

        public DornyKridlaEditWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine eng = new SelbeVanine();
            List<Dorny> dorny = eng.GetDornyList();
            cbcDorn.ItemsSource = dorny;
            list = new ObservableCollection<KridloDorn>();

            for (int i = 0; i < PocetKridel; i++)
            {
                // Rows are numbered from 1. All of them start with the same Guid, so on OK a row
                // the user left alone still counts as changed unless Data already holds that Guid.
                list.Add(new KridloDorn(i + 1, new Guid("1BD87A2F-D963-4643-8CEE-932D05D8A8AA")));
            }
            dgKridlaDorn.ItemsSource = list;
        }

        public class KridloDorn
        {
            public int KridloIdx { get; set; }
            public Guid Dorn { get; set; }
            public int DornValue { get; set; }

            /// <summary>
            /// The parameterless form marks every field as unset: -1 for both numbers and
            /// Guid.Empty for Dorn.
            /// </summary>
            public KridloDorn()
            {
                KridloIdx = -1;
                Dorn = Guid.Empty;
                DornValue = -1;
            }

            public KridloDorn(int aKridloIdx, Guid aDorn, int aDornValue = -1)
            {
                KridloIdx = aKridloIdx;
                Dorn = aDorn;
                DornValue = aDornValue;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            SelbeVanine eng = new SelbeVanine();
            // Grid rows and Data are matched by index. Only DornValue is written back; Data's own
            // Dorn is left as it was.
            for (int dorn = 0, dornCount = PocetKridel; dorn < dornCount; dorn++)
            {
                Guid val = ((KridloDorn)dgKridlaDorn.Items[dorn]).Dorn;
                if (!val.Equals(Data[dorn].Dorn))
                {
                    // Only rows whose mandrel differs from the one in Data get a new value from
                    // the engine; the others keep theirs.
                    Data[dorn].DornValue = eng.GetDorn(val);
                }
            }

            DialogResult = true;
            Close();
        }
    }
}
