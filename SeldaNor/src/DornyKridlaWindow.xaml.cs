/*
 * Lets the user pick an entry from the customer's allowed list for each sash of an assembly, with
 * one panel, combo box and label per slot. Window_Loaded shows slots up to PocetKridel and picks
 * each combo's starting value, and SetData binds the combo and label and may hide the panel again.
 * The OK handler reads the visible combos back into the dlist property and closes with
 * DialogResult true. Callers set the properties before showing the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for DornyKridlaWindow.xaml
    /// </summary>
    public partial class DornyKridlaWindow : Window
    {
        public Guid ZakaznikID { get; set; }
        public Guid SestavaID { get; set; }
        public int PocetKridel { get; set; }
        public Guid PoziceZakazky { get; set; }
        public List<PoziceZakazekDorny> dlist { get; set; }
        public Guid DefaultDorn { get; internal set; }
        public DornyKridlaWindow()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine _eng = new SelbeVanine();
            var klist = _eng.GetSkupinyListWithOrder(this.SestavaID);
            // This local dlist holds the allowed entries and hides the property of the same name,
            // so the property is reached only as this.dlist.
            var dlist = _eng.GetPovoleneDorny(this.ZakaznikID);
            foreach (var item1 in Extensions.FindVisualChildren<StackPanel>(this))
            {
                if (item1 != null && item1.Name.StartsWith("sp"))
                {
                    Trace.WriteLine(String.Format("TabItem Name = {0}", item1.Name));
                    short slotCnt;
                    // The slot number comes from the panel name, so "sp3" gives 3, and panels
                    // whose suffix is not a number are skipped.
                    if (short.TryParse(item1.Name.Substring(2), out slotCnt))
                    {
                        // With PocetKridel 2, panels sp1 and sp2 are shown and sp3 onwards
                        // collapsed.
                        item1.Visibility = (slotCnt < (PocetKridel + 1)) ? Visibility.Visible : Visibility.Collapsed;
                        if (item1.Visibility == Visibility.Visible)
                        {
                            var DefKlika = this.DefaultDorn;
                            // An empty Guid here leaves DefaultDorn in place.
                            var zakR = _eng.GetPoziceZakazekDorny(this.PoziceZakazky, slotCnt);
                            if (!zakR.Equals(Guid.Empty))
                                DefKlika = zakR;
                            // A passed selection for the same sash takes precedence over the saved
                            // value, and the saved value over DefaultDorn. this.dlist must not be
                            // null.
                            var passedIdx = this.dlist.FindIndex(d => d.Kridlo == slotCnt);
                            var selKlika = (passedIdx >= 0) ? this.dlist[passedIdx].Dorn : DefKlika;
                            // Slots count from 1 but klist from 0, so slot 1 takes klist[0] and
                            // klist needs at least as many entries as the highest shown slot.
                            SetData(item1, dlist, selKlika, klist[slotCnt - 1]);
                        }
                    }
                }
            }
        }

        private void SetData(StackPanel spStack, List<Dorny> list, Guid KlikaID, Skupina kridlo)
        {
            short npSlot;
            if (short.TryParse(spStack.Name.Substring(2), out npSlot))
            {
                // The combo and label are found by the same number as the panel, so XAML names
                // must follow the sp/cb/lbl pattern.
                var combo = (ComboBox)this.FindName("cb" + npSlot.ToString());
                combo.ItemsSource = list;
                // With no chosen value the first list entry is selected, as long as the list is
                // not empty.
                if (KlikaID.Equals(Guid.Empty) && combo.Items.Count > 0)
                    combo.SelectedIndex = 0;
                else
                    combo.SelectedValue = KlikaID;
                var lbl = (Label)this.FindName("lbl" + npSlot.ToString());
                lbl.Content = kridlo.Nazev;
                // A group with Klika false hides its panel even within PocetKridel, so
                // okButton_Click will not save it.
                spStack.Visibility = kridlo.Klika ? Visibility.Visible : Visibility.Collapsed;

            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            List<PoziceZakazekDorny> zlist = new List<PoziceZakazekDorny>(8);
            SelbeVanine _eng = new SelbeVanine();
            foreach (var item1 in Extensions.FindVisualChildren<StackPanel>(this))
            {
                // Only visible panels count, so collapsed slots are left out of the result.
                if (item1 != null && item1.Name.StartsWith("sp") && item1.Visibility == Visibility.Visible)
                {
                    Trace.WriteLine(String.Format("StackPanel Name = {0}", item1.Name));
                    short slotCnt;
                    if (short.TryParse(item1.Name.Substring(2), out slotCnt))
                    {
                        PoziceZakazekDorny pzdorn = new PoziceZakazekDorny();
                        var selCombo = (ComboBox)this.FindName("cb" + slotCnt.ToString());
                        // A sash with nothing selected is left out rather than saved as empty.
                        if (selCombo.SelectedValue == null)
                            continue;
                        pzdorn.Dorn = (Guid)selCombo.SelectedValue;
                        pzdorn.PoziceZakazky = this.PoziceZakazky;
                        pzdorn.Kridlo = slotCnt;
                        zlist.Add(pzdorn);
                    }
                }
            }
            // Passing this list back in on a later opening restores these choices through the
            // passed-selection step in Window_Loaded.
            this.dlist = zlist;
            this.DialogResult = true;
            this.Close();
        }
    }
}
