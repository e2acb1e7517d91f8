/*
 * Lets the user pick a handle variant for each sash of an assembly. Rows are matched by name:
 * panel spN, combo cbN and label lblN share the number N. On load, rows up to PocetKridel are
 * shown, each combo is filled with the assembly's handle variants, and a choice is preselected
 * from the passed list, a saved handle or the customer default. On OK, the selected value of each
 * visible row becomes a new klist that the caller reads. Set SestavaID, ZakaznikID, PocetKridel,
 * PoziceZakazky and a non-null klist first, because loading reads klist.Count.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SeldaNor;
using SelbeVan;
using System.Collections.Concurrent;


namespace SeldaNor
{
    public partial class KlikyKridlaWindow : Window
    {
        /// <summary>
        /// ID zakaznika
        /// </summary>
        public Guid ZakaznikID { get; set; }
        /// <summary>
        /// ID sestavy kille-kridla
        /// </summary>
        public Guid SestavaID { get; set; }
        /// <summary>
        /// Pocet kridel sestavy
        /// </summary>
        public int PocetKridel { get; set; }
        /// <summary>
        /// Poziceobjednavky VN/B
        /// </summary>
        public Guid PoziceZakazky { get; set; }
        /// <summary>
        /// On entry this holds earlier choices, and an empty list means the saved ones are used.
        /// After OK it holds one entry per visible row.
        /// </summary>
        public List<PoziceZakazekKliky> klist { get; set; }

        public KlikyKridlaWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine engine = new SelbeVanine();
            Guid defaultKlika = engine.GetKlikySestavyDefault(SestavaID, ZakaznikID);
            var Klikylist = engine.GetVariantyKlikyList();
            // This list is indexed by row number minus one, so it needs an entry for every visible
            // row.
            List<Skupina> skupinslist = engine.GetSkupinyListWithOrder(SestavaID);
            // An empty list loads the handles saved for the order position; otherwise the passed
            // choices are shown again. Both hold the Varianty2Kliky key, the combos' value.
            List<Guid> varianty = (klist.Count < 1 ? engine.GetPoziceZakazekKlikyList(PoziceZakazky) : klist).Select(s => s.Klika).ToList();
          

            foreach (var lOp in this.FindVisualChildren<StackPanel>())
            {
                // Substring(2) strips "sp", so only panels named sp plus a number are handled.
                if (lOp != null && lOp.Name.StartsWith("sp"))
                {
                    Trace.WriteLine(String.Format("TabItem Name = {0}", lOp.Name));
                    short spIndex;
                    if (short.TryParse(lOp.Name.Substring(2), out spIndex))
                    {
                        // One row per sash: with 3 sashes, sp1 to sp3 show and sp4 to sp8
                        // collapse.
                        lOp.Visibility = spIndex < PocetKridel + 1 ? Visibility.Visible : Visibility.Collapsed;
                        if (lOp.Visibility == Visibility.Visible)
                        {
                            // A handle stored for this sash's order (0-based, as okButton_Click
                            // stores it and Vypocet reads it) replaces the default and carries
                            // over to later sashes.
                            var temp = engine.GetPoziceZakazekKlikyList(PoziceZakazky).Where(w => w.Kridlo == skupinslist[spIndex - 1].PoradiKridla - 1).Select(s => s.Klika).FirstOrDefault();
                            // FirstOrDefault gives Guid.Empty when nothing is saved for this sash,
                            // and the current default is then kept.
                            if (!temp.Equals(Guid.Empty))
                            {
                                defaultKlika = temp;
                            }
                            // A passed or saved choice at this index wins over the default.
                            Guid klikatemp = spIndex - 1 < varianty.Count ? varianty[spIndex - 1] : defaultKlika;
                            // These are all handle variants of the assembly, and they become the
                            // combo's items.
                            var temp2 = engine.GetKlikySestavy(SestavaID);
                            // An empty choice falls back to the assembly's fresh customer default,
                            // not to a handle carried over from an earlier sash.
                            if (klikatemp.Equals(Guid.Empty))
                            {
                                klikatemp = engine.GetKlikySestavyDefault(SestavaID, ZakaznikID);
                            }
                            SetData(lOp, temp2, klikatemp, skupinslist[spIndex - 1]);
                        }
                    }
                }
            }
        }

        private void SetData(StackPanel spStack, List<VariantaKlikySkupina> list, Guid KlikaID, Skupina kridlo)
        {
            short spIndex;
            if (short.TryParse(spStack.Name.Substring(2), out spIndex))
            {
                ComboBox cb = (ComboBox)this.FindName("cb" + spIndex.ToString());
                cb.ItemsSource = list;
                // With no handle ID the first item is selected. Otherwise the combo selects the
                // item whose value equals KlikaID.
                if (KlikaID.Equals(Guid.Empty) && cb.Items.Count > 0)
                    cb.SelectedIndex = 0;
                else
                    cb.SelectedValue = KlikaID;
                Label l = (Label)this.FindName("lbl" + spIndex.ToString());
                l.Content = kridlo.Nazev;
                // This hides the row again when its group has no handle, even within PocetKridel.
                // okButton_Click then skips that row.
                spStack.Visibility = kridlo.Klika ? Visibility.Visible : Visibility.Collapsed;
            }
        }


       

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            List<PoziceZakazekKliky> temp = new List<PoziceZakazekKliky>(8);
            var Klikylist = new SelbeVanine().GetVariantyKlikyList();
            foreach (var lOp in this.FindVisualChildren<StackPanel>())
            {
                // Only visible rows are read, so hidden sashes get no entry.
                if (lOp != null && lOp.Name.StartsWith("sp") && lOp.Visibility == Visibility.Visible)
                {
                    Trace.WriteLine(String.Format("StackPanel Name = {0}", lOp.Name));
                    short spIndex;
                    if (short.TryParse(lOp.Name.Substring(2), out spIndex))
                    {
                        PoziceZakazekKliky klika = new PoziceZakazekKliky();
                        ComboBox cb = (ComboBox)this.FindName("cb" + spIndex.ToString());
                        klika.Klika = (Guid)cb.SelectedValue;
                        klika.PoziceZakazky = this.PoziceZakazky;
                        // The sash index is stored 0-based. For example, row sp2 is saved as sash
                        // 1, which matches the lookup in Window_Loaded.
                        klika.Kridlo = spIndex-1;
                        temp.Add(klika);
                    }
                }
            }
            // Replacing klist here is how the caller gets the selection after DialogResult is
            // true.
            klist = temp;
            this.DialogResult = true;
            this.Close();
        }
    } 
}
