/*
 * When the panel loads, builds one VychoziHodnotyLine per entry in TypySestav, each paired with
 * its default values; GetVychoziHodnotyList later reads the edited values back out of those lines.
 * All list properties must be set before Loaded fires, because the handler sorts and indexes them
 * without null checks.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace MelraTo
{
    /// <summary>
    /// Interaction logic for VychoziHodnotyContainer.xaml
    /// </summary>
    public partial class VychoziHodnotyContainer : UserControl
    {
        public VychoziHodnotyContainer()
        {
            InitializeComponent();
        }

        public Guid ZakaznikID { get; set; }

        public List<TypySestav> TypySestav { get; set; }

        public List<HotovaSestava> HotoveSestavy { get; set; }

        public List<GuidString> Dorny { get; set; }

        public List<Varianty> Kliky { get; set; }

        public List<VychoziHodnoty> VychoziHodnoty { get; set; }

        public bool EditMode { get; set; }

        private void spContainer_Loaded(object sender, RoutedEventArgs e)
        {
            spContainer.Children.Clear();
            TypySestav = TypySestav.OrderBy(o => o.Nazev).ToList();
            // Reorders defaults by their type's position in the sorted TypySestav, so
            // VychoziHodnoty[i] matches type i; a default whose type is absent gets IndexOf -1 and
            // sorts first, and fewer defaults than types makes the loop throw.
            VychoziHodnoty = VychoziHodnoty
                .OrderBy(o => TypySestav.Select(s => s.TypSestavyID).ToList().IndexOf(o.TypSestavy)).ToList();
            for (var i = 0; i < TypySestav.Count; i++)

            {
                var line = new VychoziHodnotyLine
                {
                    TypySestav = TypySestav,
                    SelectedTypSestavyIdx = i,
                    HotoveSestavy = HotoveSestavy,
                    Dorny = Dorny,
                    Kliky = Kliky,
                    VHodnoty = VychoziHodnoty[i],
                };
                spContainer.Children.Add(line);
            }
            // Throws when TypySestav is empty, since no line was added.
            spContainer.Children[0].Focus();
            svContainer.ScrollToTop();
            svContainer.UpdateLayout();

        }

        /// <summary>
        /// Results follow the panel order, and each one has its Zakaznik overwritten with
        /// ZakaznikID.
        /// </summary>
        public List<VychoziHodnoty> GetVychoziHodnotyList()
        {
            var retSel = spContainer.Children.OfType<VychoziHodnotyLine>().ToList()
                .Select(s => s.GetVHodnoty()).ToList();
            retSel.ForEach(item => { item.Zakaznik = ZakaznikID; });

            return retSel;
        }

    }
}
