/*
 * Lists the Zaver records of one group in a grid, with filtering by subgroup, prefix search on the
 * part designation, and add, edit, delete and delete-all actions. The caller sets SkupinaID, and
 * optionally ReadOnly, before showing the window. Each change goes through ZaveryEditWindow or a
 * confirmation box. SaveSortParams then captures the grid's sort, and UploadData reloads
 * everything from SelbeVanine and reapplies that sort. The search keeps an index list of matches
 * among the current grid items, and that list is dropped whenever the items are reloaded or
 * refiltered.
 */
#pragma warning disable CS1591
using SelbeVan;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor {
    /// <summary>
    /// Interaction logic for ZaveryWindow.xaml
    /// </summary>
    public partial class ZaveryWindow : Window {
        /// <summary>
        /// ID skupiny
        /// </summary>
        public Guid SkupinaID { get; set; }

        /// <summary>
        /// Zďapalátko určující zda okno umožňuje editovat
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Full, unfiltered list for the group; the filter builds its views from this list without
        /// reloading.
        /// </summary>
        private List<Zaver> zlist;

        /// <summary>
        /// Sort column and direction carried across reloads; both start at their defaults, so the
        /// first load sorts by column 0 ascending.
        /// </summary>
        private int SortColumnIdx;
        private ListSortDirection SortDirect;

        /// <summary>
        /// Sentinel ID given to the "Vše" filter entry and compared in cbFilter_SelectionChanged to
        /// show every row.
        /// </summary>
        private Guid FilterAll = new Guid("00000000-0000-0000-0000-000000000001");

        public ZaveryWindow() {
            InitializeComponent();
            zlist = new List<Zaver>();
            ReadOnly = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // Hides the four modifying buttons; ReadOnly must be set before the window loads to
            // take effect.
            if (ReadOnly) {
                btDeleteAllZak.Visibility = btDeleteZak.Visibility = btEditZak.Visibility = btAddZak.Visibility = Visibility.Collapsed;
            }
            UploadData();
        }

        private void UploadData() {
            SelbeVanine ne = new SelbeVanine();
            List<Zakaznici> zaks = ne.GetZakazniciList();
            zaks = new List<Zakaznici>();
            zaks.Add(new Zakaznici() { ZakaznikID = Guid.Empty, Nazev = "[-]", CisloOdberatele = 0 });
            zaks.AddRange(ne.GetZakazniciList());
            // Customer list for the grid's customer column, with the "[-]" placeholder for
            // Guid.Empty first.
            dgZavery_ZakazniciColumn.ItemsSource = zaks;

            zlist = ne.GetZaverList(SkupinaID);
            dgZavery.ItemsSource = zlist;
            // Clearing find forces the next search to rebuild its index against the reloaded rows.
            find = null;

            // Delete, edit and the filter are enabled only when the group has rows, since the edit
            // and delete handlers read the selected item.
            btDeleteZak.IsEnabled = btEditZak.IsEnabled = cbFilter.IsEnabled = zlist.Count > 0;
            if (zlist.Count > 0) {
                // One filter entry per subgroup: Distinct uses PodskupinaFilter's hash and Equals,
                // so rows sharing a subgroup ID and text collapse into one entry.
                List<PodskupinaFilter> pstmp = zlist.Select(s => new PodskupinaFilter { PodskupinaID = s.PodskupinaID, Text = "[" + s.PodskupinaKlic + "] " + s.PodskupinaNazev + " (" + s.PodskupinaPoznamka + ")" }).Distinct().ToList();
                List<PodskupinaFilter> ps = new List<PodskupinaFilter>();
                ps.Add(new PodskupinaFilter() { PodskupinaID = FilterAll, Text = "Vše" });
                ps.AddRange(pstmp);
                cbFilter.ItemsSource = ps;

                // The saved sort column and direction are reapplied to the reloaded grid.
                Extensions.SortDataGrid(this, dgZavery, SortColumnIdx, SortDirect);
                cbFilter.SelectedIndex = 0;
                dgZavery.SelectedIndex = 0;
                dgZavery.Focus();
            }
        }
        /// <summary>
        /// Metoda ukládá aktuální filtry a pořadí pro řazení
        /// </summary>
        private void SaveSortParams() {
            var result = Extensions.GetSortParams(this, dgZavery);
            // A negative column index from GetSortParams, such as -1, is stored as 0.
            this.SortColumnIdx = result.Item1 < 0 ? 0 : result.Item1;
            this.SortDirect = result.Item2;
        }

        private void btAddZak_Click(object sender, RoutedEventArgs e) {
            ZaveryEditWindow zvwedit = new ZaveryEditWindow();
            zvwedit.Owner = this;
            zvwedit.SkupinaID = SkupinaID;
            // The grid is reloaded even when the dialog is cancelled; only a true result writes
            // the new record.
            if (zvwedit.ShowDialog() == true) {
                SelbeVanine ne = new SelbeVanine();
                ne.AddZavery(SkupinaID, zvwedit.Dil.DilID, zvwedit.PodskupinaSkupiny.PodskupinySkupinID, zvwedit.Mnozstvi, zvwedit.Varianta.VariantaID, zvwedit.ZakaznikID);
            }
            SaveSortParams();
            UploadData();
        }

        private void btEditZak_Click(object sender, RoutedEventArgs e) {
            ZaveryEditWindow zvwedit = new ZaveryEditWindow();
            zvwedit.Owner = this;
            zvwedit.SkupinaID = SkupinaID;
            // The ID is taken before the dialog opens, so the update targets the record that was
            // opened for editing.
            Guid ZaverID = ((Zaver)dgZavery.SelectedItem).ZaveryID;
            zvwedit.Zaver = (Zaver)dgZavery.SelectedItem;
            zvwedit.EditMode = true;
            if (zvwedit.ShowDialog() == true) {
                SelbeVanine ne = new SelbeVanine();
                ne.EditZavery(ZaverID, SkupinaID, zvwedit.Dil.DilID, zvwedit.PodskupinaSkupiny.PodskupinySkupinID, zvwedit.Mnozstvi, zvwedit.Varianta.VariantaID, zvwedit.ZakaznikID);
            }
            SaveSortParams();
            UploadData();
        }

        private void btDeleteZak_Click(object sender, RoutedEventArgs e) {
            // The selected row is deleted only after a Yes answer, and the grid is then reloaded
            // with its sort kept.
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes) {
                SelbeVanine ne = new SelbeVanine();
                Guid id = ((Zaver)dgZavery.SelectedItem).ZaveryID;
                ne.DeleteZaver(id);
                SaveSortParams();
                UploadData();
            }
        }


        private void okButton_Click(object sender, RoutedEventArgs e) {
            DialogResult = true;
            Close();
        }

        private void cbFilter_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (cbFilter.SelectedValue != null) {
                // Any other ID shows a new list holding just that subgroup's rows; find is cleared
                // because row positions change.
                Guid Filter = (Guid)cbFilter.SelectedValue;
                if (Filter.Equals(FilterAll)) {
                    dgZavery.ItemsSource = zlist;
                } else {
                    dgZavery.ItemsSource = zlist.Where(w => w.PodskupinaID.Equals(Filter)).ToList();
                }
                find = null;
                dgZavery.SelectedIndex = 0;
                dgZavery.Focus();
            }
        }

        private void btDeleteAllZak_Click(object sender, RoutedEventArgs e) {
            if (MessageBox.Show("Opravdu chcete smazat všechny závěry z dané skupiny?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes) {
                SelbeVanine ne = new SelbeVanine();
                // Removes every record of SkupinaID in one call, including rows hidden by the
                // current filter.
                ne.DeleteZaverySkupiny(SkupinaID);
                SaveSortParams();
                UploadData();
            }

        }
        /// <summary>
        /// Last searched text; null means the match index must be rebuilt.
        /// </summary>
        protected string find { get; set; }
        /// <summary>
        /// Slouží k hledání indexů v gridu
        /// </summary>
        private List<int> findIndex = new List<int>();
        private void btHledat_Click(object sender, RoutedEventArgs e) {
            //naplnění indexu výskytu hledaného stringu
            if (find != tbHledat.Text) {
                find = tbHledat.Text;
                // Matches are positions in the grid's current items, following the active filter
                // and sort; the test is a case-sensitive prefix match on DilOznaceni.
                var vls = dgZavery.Items.Cast<Zaver>().ToList();
                var searchedValue = vls.Where(v => v.DilOznaceni.StartsWith(find)).ToList();
                findIndex = new List<int>();
                searchedValue.ForEach(d => findIndex.Add(vls.IndexOf(d)));
            }
            //nalezení dalšího výskytu hledaného Stringu podle označení
            int selectedIndex = dgZavery.SelectedIndex;
            int ret = 0; bool found = false;
            // Takes the first match after the selected row. Example: with matches [2, 5, 9] and
            // row 5 selected the result is 9; with row 9 selected no later match exists, so the
            // search wraps to 2.
            for (int i = 0; i < findIndex.Count; i++) {
                if (findIndex.ElementAt(i) > selectedIndex) {
                    found = true;
                    ret = findIndex.ElementAt(i);
                    break;
                }
            }
            if (!found && findIndex.Count > 0) {
                ret = findIndex.ElementAt(0);//začíná od začátku nalezení
                found = true;
            }
            //zobrazení výsledků hledání
            if (found) {
                dgZavery.SelectedIndex = ret;
                dgZavery.ScrollIntoView(dgZavery.SelectedItem);
                dgZavery.Focus();
            } else {
                // With no match at all, a warning sound plays and the selection stays unchanged.
                SystemSounds.Exclamation.Play();
            }
        }

        /// <summary>
        /// Entry of the filter combo; equality looks only at PodskupinaID, while the hash also
        /// mixes in Text.
        /// </summary>
        protected class PodskupinaFilter : IEquatable<PodskupinaFilter> {
            public Guid PodskupinaID { get; set; }
            public string Text { get; set; }
            public bool Equals(PodskupinaFilter other) {
                if (other == null)
                    return false;
                if (object.ReferenceEquals(this, other))
                    return true;
                return this.PodskupinaID.Equals(other.PodskupinaID);
            }

            public override int GetHashCode() {
                int hashText = this.Text == null ? 0 : this.Text.GetHashCode();

                int hashPS = this.PodskupinaID.GetHashCode();

                return hashText ^ hashPS;
            }
        }

    }
}
#pragma warning restore CS1591
