/*
 * Edits one row of default values: assembly type, finished set, Dorn and an optional handle, each
 * picked from lists the caller assigns before the control loads. On Loaded the pickers get their
 * sources and are preset from VHodnoty, and the handle list is loaded for the chosen set; picking
 * another set reloads it. GetVHodnoty reads the current choices into a new VychoziHodnoty that
 * keeps the original ID.
 */
using SelbeVan;
using Bralarex.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MelraTo
{
    /// <summary>
    /// Interaction logic for VychoziHodnotyLine.xaml
    /// </summary>
    public partial class VychoziHodnotyLine : UserControl
    {
        /// <summary>
        /// While true, the next set selection change is ignored and only clears the flag, because
        /// Loaded already loaded the handles for the initial set.
        /// </summary>
        bool FirstRun;
        public VychoziHodnotyLine()
        {
            InitializeComponent();
            FirstRun = true;
        }

        public List<TypySestav> TypySestav { get; internal set; }
        public int SelectedTypSestavyIdx { get; internal set; }
        public List<HotovaSestava> HotoveSestavy  { get; internal set; }
        public List<GuidString> Dorny { get; internal set; }
        public List<Varianty> Kliky { get; internal set; }

        public VychoziHodnoty VHodnoty { get; set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            cbTyp.ItemsSource = TypySestav;
            cbTyp.SelectedIndex = SelectedTypSestavyIdx;


            // Sets are offered sorted by their numeric designation HOznaceniInt.
            ecbHotovaSestava.Data = (from o in HotoveSestavy
                                    orderby o.HOznaceniInt
                                    select o).ToArray();
            ecbHotovaSestava.DisplayDataName = "HNazev";
            ecbHotovaSestava.DataIndex = "HOznaceni";

            cbDorn.ItemsSource = Dorny;


            //defaultní roletky
            cbTyp.SelectedValue = VHodnoty.TypSestavy;
            var hs = HotoveSestavy.FirstOrDefault(f => f.HSestavaID.Equals(VHodnoty.HotovaSestava));
            ecbHotovaSestava.SelectedItem = hs;
            // With no stored set found there is no initial load to protect, so the flag is cleared
            // and the next selection change reloads the handles.
            if (hs == null)
                FirstRun = false;

            if (Dorny.Count > 0)
                cbDorn.SelectedValue = VHodnoty.Dorn;

            InitKliky(hs == null ? Guid.Empty : hs.SestavaID);
            chbKlika.IsChecked = !VHodnoty.Klika.Equals(Guid.Empty);

            // Applied after InitKliky so the stored handle replaces the default first-item
            // selection.
            if (!VHodnoty.Klika.Equals(Guid.Empty))
                cbKlika.SelectedValue = VHodnoty.Klika;
        }

        public VychoziHodnoty GetVHodnoty()
        {
            // A finished set and an assembly type must be selected, and with the handle box
            // checked a handle too, or the casts throw; an unselected Dorn becomes Guid.Empty.
            VychoziHodnoty vh = new VychoziHodnoty()
            {
                VychoziHodnotaID = VHodnoty.VychoziHodnotaID,
                HotovaSestava = ((HotovaSestava)ecbHotovaSestava.SelectedItem).HSestavaID,
                TypSestavy = (Guid)cbTyp.SelectedValue,
                Dorn = cbDorn.SelectedValue == null ? Guid.Empty : (Guid)cbDorn.SelectedValue,
                Klika = (bool)chbKlika.IsChecked ? (Guid)cbKlika.SelectedValue : Guid.Empty
            };

            return vh;
        }

        private void ecbHotovaSestava_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!FirstRun)
            {
                HotovaSestava hs = (HotovaSestava)ecbHotovaSestava.SelectedItem;
                InitKliky(hs == null ? Guid.Empty : hs.SestavaID);
            }
            else
                FirstRun = false;
        }

        private void InitKliky(Guid SestavaID)
        {
            SelbeVanine cE = new SelbeVanine();
           
            // Clearing the source first drops the old items and selection before the new list is
            // bound; an empty list leaves no handle selected.
            cbKlika.ItemsSource = null;
            var kliky = cE.GetKlikySestavy(SestavaID);
            cbKlika.ItemsSource = kliky;

            if (kliky.Count > 0)
                cbKlika.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Pairs a Guid with display text; the Dorny list is built from these.
    /// </summary>
    public class GuidString
    {
        public Guid ID { get; set; }
        public string Text { get; set; }
    }
}
