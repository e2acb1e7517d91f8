/*
 * Administers parts, variants, subgroups, groups and assemblies, each on its own tab backed by
 * SelbeVanine. Window_Loaded fills every tab under the hourglass, then opens the tab chosen by
 * startTab. Each Load method fills a grid, selects the first row, enables the controls that need a
 * row, and then loads what depends on that row. Variants lead to their property panel, their parts
 * and the selected part's values. Groups fill cbSkupina, whose group leads to subgroups, their
 * properties and their variants. Assemblies lead to their groups. Property panels are built by
 * PolozkaPanelu and read back by HodnotaPolozky, and rows without a value are dropped before
 * saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Bralarex.PropertyPanel;
using SeldaNor.DataEng;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ObjectTabWindow.xaml - objekty (díly, varianty, podskupiny, skupiny, sestavy), jedna záložka na druh
    /// </summary>
    public partial class ObjectTabWindow : Window
    {
        /// <summary>
        /// záložka otevřená po startu; záložky jsou v pořadí hodnot StartTab, takže index je hodnota - 1
        /// </summary>
        public StartTab startTab;

        public ObjectTabWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // All four loads run under the wait cursor. Show(false) restores the cursor that was
            // in use before.
            var hg = new WPFUtils.HourGlass();
            hg.Show(true);
            LoadDily();
            LoadVarianty();
            LoadSkupiny();
            LoadSestavy();
            hg.Show(false);

            // For example, a startTab of value 1 opens the first tab. The tab is set after all
            // lists are filled.
            tcObjekty.SelectedIndex = (int)startTab - 1;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Dotaz před smazáním; použitou položku smazat nelze.
        /// </summary>
        private static bool CanDelete(bool used)
        {
            // Passing true shows a warning and returns false. Passing false only asks for
            // confirmation, which is how unlinking handlers call it.
            if (used)
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        #region Hodnoty vlastností
        /// <summary>
        /// Řádek panelu vlastností s uloženou hodnotou; editor podle typu jako v HotovaSestavaWindow.GetValue.
        /// Číslo z vazby (typ 4) je u varianty, jejího dílu a podskupiny interval "od\ndo", jak ho čte výpočet,
        /// a výběr bez uložené hodnoty zůstane prázdný (prázdná hodnota znamená bez omezení).
        /// </summary>
        private static PropertyPanelDataEx PolozkaPanelu(Guid vazba, Guid vlastnost, string nazev, int typ, string hodnota)
        {
            Tuple<PropertyControlType, object> value;
            if (typ == 4)
            {
                double od = 0, @do = 0;
                // If there is no stored value, or ParseInterval rejects the text, the editor gets
                // null and shows an interval with no value. Otherwise od and do come from the
                // parsed text.
                value = new Tuple<PropertyControlType, object>(PropertyControlType.Interval, hodnota != null && SelbeVanine.ParseInterval(hodnota, ref od, ref @do) ? new PropertyInterval(od, @do) : null);
            }
            else
            {
                // Every type other than 4 gets its editor and value from
                // HotovaSestavaWindow.GetValue, which receives the property's name, type, text and
                // ID.
                value = HotovaSestavaWindow.GetValue(new HotovaSestavaWindow.DoplVlastnosti { Nazev = nazev, Typ = typ, Hodnota = hodnota, Vlastnost = vlastnost });
                // A list with no stored value is set to -1, so nothing is selected. HodnotaPolozky
                // reads a negative selection as no value.
                if (hodnota == null && value.Item2 is PropertyList pl)
                    pl.SelectedValue = -1;
            }
            // The converter gives a colour name for the type. It is resolved through
            // System.Drawing and then copied channel by channel into a WPF colour for the row.
            System.Drawing.Color clr = System.Drawing.Color.FromName((string)new VlastnostTyp2ColorConverter().Convert(typ, null, null, null));
            // AdditionalData carries both IDs. The save handlers read Vlastnost from it, and the
            // delete handlers read Vlastnosti2StructID, which is the link row passed as vazba.
            return new PropertyPanelDataEx(value.Item1, nazev, value.Item2, System.Windows.Media.Color.FromArgb(clr.A, clr.R, clr.G, clr.B))
            {
                Typ = typ,
                AdditionalData = new VlastnostiDataStruct { Vlastnosti2StructID = vazba, Vlastnost = vlastnost }
            };
        }

        /// <summary>
        /// Hodnota řádku tak, jak se ukládá (GetValueAsDisplay). Prázdný text, výběr bez volby a interval 0 až 1,
        /// který panel ukazuje u intervalu bez hodnoty, hodnotu nemají.
        /// </summary>
        private static string HodnotaPolozky(IPropertyPanelData polozka)
        {
            // The cast assumes a list's SelectedValue is an int. The -1 set by PolozkaPanelu
            // therefore returns null here.
            if ((polozka.Value is PropertyList pl && (int)pl.SelectedValue < 0) || (polozka.Value is PropertyInterval i && i.Min == 0 && i.Max == 1))
                return null;
            string hodnota = polozka.GetValueAsDisplay();
            // An empty display text also becomes null. The save handlers filter nulls out, so such
            // rows are never sent to the engine.
            return string.IsNullOrEmpty(hodnota) ? null : hodnota;
        }
        #endregion

        #region Díly
        private void LoadDily()
        {
            var dily = new SelbeVanine().GetDilyList();
            dgDily.ItemsSource = dily;
            if (dily.Count > 0)
                dgDily.SelectedIndex = 0;
            // Disabling spDil on an empty list keeps the part handlers from running, since they
            // cast dgDily.SelectedItem to Dily.
            spDil.IsEnabled = dily.Count > 0;
        }

        private void btAddDil_Click(object sender, RoutedEventArgs e)
        {
            var win = new DilyEditWindow() { Owner = this };
            // The grid is reloaded only when the dialog confirms with true.
            if (win.ShowDialog() == true)
                LoadDily();
        }

        private void btEditDil_Click(object sender, RoutedEventArgs e)
        {
            var win = new DilyEditWindow() { Owner = this, EditMode = true, Dil = (Dily)dgDily.SelectedItem };
            if (win.ShowDialog() == true)
                LoadDily();
        }

        private void btDeleteDil_Click(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();
            var dilID = ((Dily)dgDily.SelectedItem).DilID;
            // A part that IsDilUsed reports as used gets only the warning. Otherwise the user must
            // confirm.
            if (CanDelete(eng.IsDilUsed(dilID)))
            {
                eng.DeleteDil(dilID);
                // seznam dílů pro přidání k variantě se čte z cache
                new FileCache().Clear();
                // The grid is reloaded after the cache is cleared, so it reflects the deletion.
                LoadDily();
            }
        }

        private void btOblibeneDil_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets the part's ID and the full customer list, and it is given nothing
            // else.
            var win = new ZakazniciOperatoraCheckListWindow() { Owner = this, DilID = ((Dily)dgDily.SelectedItem).DilID, Zakaznici = new SelbeVanine().GetZakazniciList() };
            win.ShowDialog();
        }
        #endregion

        #region Varianty
        private void LoadVarianty()
        {
            var varianty = new SelbeVanine().GetVariantyList();
            dgVarianty.ItemsSource = varianty;
            if (varianty.Count > 0)
                dgVarianty.SelectedIndex = 0;
            spVarianta.IsEnabled = varianty.Count > 0;
            // The explicit calls also cover an empty list, where no row becomes selected. With no
            // row, both dependent areas are cleared.
            LoadVlastnostiVarianty();
            LoadVariantyDily();
        }

        /// <summary>
        /// Vlastnosti vybrané varianty s jejími hodnotami.
        /// </summary>
        private void LoadVlastnostiVarianty()
        {
            var varianta = dgVarianty.SelectedItem as Varianty;
            // With no selected variant the list is empty, so the panel is cleared and its save
            // area is disabled.
            var vlastnosti = varianta != null ? new SelbeVanine().GetPropDataVarianty(varianta.VariantaID) : new List<vw_DataPropVariantyHodnoty>();
            // Each row's vazba is the Vlastnosti2VariantyID link, which property deletion needs.
            // Typ is nullable, and .Value assumes it is set.
            ppcVarianta.PropertyItems = vlastnosti.Select(v => (IPropertyPanelData)PolozkaPanelu(v.Vlastnosti2VariantyID, v.Vlastnost, v.NazevVlastnosti, v.Typ.Value, v.Hodnota)).ToList();
            spVlastnostiVarianta.IsEnabled = vlastnosti.Count > 0;
        }

        /// <summary>
        /// Díly vybrané varianty: vazba Dily2Varianty (množství) s dílem (označení, název).
        /// </summary>
        private void LoadVariantyDily()
        {
            var varianta = dgVarianty.SelectedItem as Varianty;
            var dily = new List<Tuple<Dily2Varianty, Dily>>();
            if (varianta != null)
            {
                var eng = new SelbeVanine();
                // GetDilyIDList and GetDilyList(ids) load the part records of the variant.
                // GetDilyList(variantaID) returns the Dily2Varianty link rows.
                var dilyVarianty = eng.GetDilyList(eng.GetDilyIDList(varianta.VariantaID));
                // The inner join pairs each link row with its part through Dil == DilID. A link
                // row whose part is not found in dilyVarianty is left out.
                dily = eng.GetDilyList(varianta.VariantaID).Join(dilyVarianty, dv => dv.Dil, d => d.DilID, (dv, d) => new Tuple<Dily2Varianty, Dily>(dv, d)).ToList();
            }
            dgVariantyDily.ItemsSource = dily;
            if (dily.Count > 0)
                dgVariantyDily.SelectedIndex = 0;
            // Adding a part needs a selected variant. Deleting a part and saving quantities need
            // at least one row.
            btAddVariantaDil.IsEnabled = varianta != null;
            btDeleteVariantaDil.IsEnabled = btSaveMnozstvi.IsEnabled = dily.Count > 0;
            LoadHodnotyDilu();
        }

        /// <summary>
        /// Hodnoty vlastností varianty u vybraného dílu, řádek za každou vlastnost varianty
        /// (díl přidaný dřív než vlastnost pro ni ještě nemá data).
        /// </summary>
        private void LoadHodnotyDilu()
        {
            var dil = dgVariantyDily.SelectedItem as Tuple<Dily2Varianty, Dily>;
            var polozky = new List<IPropertyPanelData>();
            if (dil != null)
            {
                var eng = new SelbeVanine();
                // Of all the variant's stored values, only those of this part's link row are kept.
                var hodnoty = eng.GetHodnotyVarianty(dil.Item1.Varianta).Where(h => h.Dily2VariantyID == dil.Item1.Dily2VariantyID).ToList();
                // One row per property of the variant. The value is the first stored value for
                // that property, or null when the part has none yet, which gives an empty editor.
                // Here vazba is the Dily2Varianty link, not a property link.
                polozky = eng.GetPropDataVarianty(dil.Item1.Varianta).Select(v => (IPropertyPanelData)PolozkaPanelu(dil.Item1.Dily2VariantyID, v.Vlastnost, v.NazevVlastnosti, v.Typ.Value,
                    hodnoty.Where(h => h.Vlastnost == v.Vlastnost).Select(h => h.Hodnota).FirstOrDefault())).ToList();
            }
            ppcDilVarianty.PropertyItems = polozky;
            // Saving part values is possible only when the variant has properties.
            btSaveHodnotyDilu.IsEnabled = polozky.Count > 0;
        }

        private void dgVarianty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the variant reloads both its property panel and its part list, and the part
            // list then reloads the part values.
            LoadVlastnostiVarianty();
            LoadVariantyDily();
        }

        private void dgVariantyDily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadHodnotyDilu();
        }

        private void btAddVarianta_Click(object sender, RoutedEventArgs e)
        {
            var win = new VariantaEditWindow() { Owner = this };
            // The grid is reloaded only when the dialog returns true. The same holds for edit and
            // copy.
            if (win.ShowDialog() == true)
                LoadVarianty();
        }

        private void btEditVarianta_Click(object sender, RoutedEventArgs e)
        {
            var win = new VariantaEditWindow() { Owner = this, EditMode = true, Varianta = (Varianty)dgVarianty.SelectedItem };
            if (win.ShowDialog() == true)
                LoadVarianty();
        }

        private void btCopyVarianta_Click(object sender, RoutedEventArgs e)
        {
            // CopyMode opens the editor with the selected variant as the source of the copy.
            var win = new VariantaEditWindow() { Owner = this, CopyMode = true, Varianta = (Varianty)dgVarianty.SelectedItem };
            if (win.ShowDialog() == true)
                LoadVarianty();
        }

        private void btDeleteVarianta_Click(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();
            var variantaID = ((Varianty)dgVarianty.SelectedItem).VariantaID;
            // A variant counts as used if either IsVariantaUsed or IsVariantaInDoplnekUsed says
            // so. Either one blocks the delete.
            if (CanDelete(eng.IsVariantaUsed(variantaID) || eng.IsVariantaInDoplnekUsed(variantaID)))
            {
                eng.DeleteVarianta(variantaID);
                LoadVarianty();
            }
        }

        private void btSkupinyVarianta_Click(object sender, RoutedEventArgs e)
        {
            var varianta = (Varianty)dgVarianty.SelectedItem;
            // The dialog gets the selected variant and the groups that GetSkupinyVarianty returns
            // for it.
            var win = new VariantySkupinyListWindow() { Owner = this, Varianta = varianta, SkupinyList = new SelbeVanine().GetSkupinyVarianty(varianta.VariantaID) };
            win.ShowDialog();
        }

        private void btVlastnostiVarianta_Click(object sender, RoutedEventArgs e)
        {
            var win = new VlastnostiListWindow() { Owner = this, VariantaID = ((Varianty)dgVarianty.SelectedItem).VariantaID };
            win.ShowDialog();
            // Both panels are reloaded after the dialog, because it can change which properties
            // the variant has, and the part values follow that set.
            LoadVlastnostiVarianty();
            LoadHodnotyDilu();
        }

        private void btSaveVlastnostiVarianta_Click(object sender, RoutedEventArgs e)
        {
            var variantaID = ((Varianty)dgVarianty.SelectedItem).VariantaID;
            // Guid.Empty in the Dily2Varianty and part slots makes these values belong to the
            // variant itself. The part-level save at 1057 fills both slots instead. Rows whose
            // HodnotaPolozky is null are not sent.
            new SelbeVanine().UpdateHodnotyPropVariant(ppcVarianta.PropertyItems
                .Select(p => new HodnotaVariant(Guid.Empty, variantaID, Guid.Empty, ((VlastnostiDataStruct)p.AdditionalData).Vlastnost, HodnotaPolozky(p)))
                .Where(h => h.Hodnota != null).ToList());
            // Reloading shows the values as the engine stored them.
            LoadVlastnostiVarianty();
        }

        /// <summary>
        /// Odebere variantě vlastnost naposledy vybranou v panelu, s její hodnotou i s hodnotami dílů.
        /// </summary>
        private void btDeleteVlastnostVarianta_Click(object sender, RoutedEventArgs e)
        {
            // GetCurrentItem returns null when no row of the panel has been selected, and then
            // nothing happens.
            var polozka = ppcVarianta.GetCurrentItem();
            if (polozka != null && CanDelete(false))
            {
                // Vlastnosti2StructID here is the Vlastnosti2VariantyID that
                // LoadVlastnostiVarianty put into the row.
                new SelbeVanine().DeleteVlastnostVarianty(((VlastnostiDataStruct)polozka.AdditionalData).Vlastnosti2StructID);
                LoadVlastnostiVarianty();
                // The part values are reloaded too, because their rows follow the variant's
                // property set.
                LoadHodnotyDilu();
            }
        }

        private void btAddVariantaDil_Click(object sender, RoutedEventArgs e)
        {
            // DilyListWindow přidá vybraný díl k variantě sám
            var win = new DilyListWindow() { Owner = this, VariantaID = ((Varianty)dgVarianty.SelectedItem).VariantaID };
            win.ShowDialog();
            // The part list is reloaded whatever the dialog returns, because the dialog saves on
            // its own.
            LoadVariantyDily();
        }

        private void btDeleteVariantaDil_Click(object sender, RoutedEventArgs e)
        {
            if (CanDelete(false))
            {
                // Only the Dily2Varianty link row is deleted, by its ID. The part record itself is
                // untouched.
                new SelbeVanine().DeleteDilVarianty(((Tuple<Dily2Varianty, Dily>)dgVariantyDily.SelectedItem).Item1.Dily2VariantyID);
                LoadVariantyDily();
            }
        }

        /// <summary>
        /// Uloží množství všech dílů varianty, jak jsou v tabulce.
        /// </summary>
        private void btSaveMnozstvi_Click(object sender, RoutedEventArgs e)
        {
            // Committing first moves a quantity that is still being edited into its Dily2Varianty
            // object before Mnozstvi is read.
            dgVariantyDily.CommitEdit(DataGridEditingUnit.Row, true);
            // ItemsSource is the list that LoadVariantyDily assigned. Each link ID is sent with
            // its Mnozstvi, for every row, not only for changed ones.
            new SelbeVanine().UpdateDilyVariantMnozstvi(((List<Tuple<Dily2Varianty, Dily>>)dgVariantyDily.ItemsSource).Select(d => new GuidDecimal(d.Item1.Dily2VariantyID, d.Item1.Mnozstvi)).ToList());
            LoadVariantyDily();
        }

        private void btSaveHodnotyDilu_Click(object sender, RoutedEventArgs e)
        {
            var dil = ((Tuple<Dily2Varianty, Dily>)dgVariantyDily.SelectedItem).Item1;
            // Each value carries the link row, variant and part IDs, so it is stored for this part
            // alone. Rows without a value are skipped.
            new SelbeVanine().UpdateHodnotyVariant(ppcDilVarianty.PropertyItems
                .Select(p => new HodnotaVariant(dil.Dily2VariantyID, dil.Varianta, dil.Dil, ((VlastnostiDataStruct)p.AdditionalData).Vlastnost, HodnotaPolozky(p)))
                .Where(h => h.Hodnota != null).ToList());
            LoadHodnotyDilu();
        }
        #endregion

        #region Podskupiny
        /// <summary>
        /// Podskupiny skupiny vybrané v cbSkupina.
        /// </summary>
        private void LoadPodskupiny()
        {
            var skupina = cbSkupina.SelectedItem as Skupina;
            // With no group selected in cbSkupina the list is empty, which clears the grid and
            // everything that depends on it.
            var podskupiny = skupina != null ? new SelbeVanine().GetPodskupinyList(skupina.SkupinaID) : new List<vw_PodskupinySkupiny>();
            dgPodskupiny.ItemsSource = podskupiny;
            if (podskupiny.Count > 0)
                dgPodskupiny.SelectedIndex = 0;
            // Adding a subgroup needs a selected group, while the spPodskupina controls need a
            // selected subgroup row.
            btAddPodskupina.IsEnabled = skupina != null;
            spPodskupina.IsEnabled = podskupiny.Count > 0;
            LoadVlastnostiPodskupiny();
            LoadPodskupinyVarianty();
        }

        /// <summary>
        /// Vlastnosti vybrané podskupiny skupiny s jejími hodnotami.
        /// </summary>
        private void LoadVlastnostiPodskupiny()
        {
            var podskupina = dgPodskupiny.SelectedItem as vw_PodskupinySkupiny;
            // The panel shows the properties of the selected subgroup-in-group link. Without a
            // selection it is empty and its save area is disabled.
            var vlastnosti = podskupina != null ? new SelbeVanine().GetPropDataPodskupinySkupiny(podskupina.PodskupinySkupinID) : new List<vw_DataPropPodskupinySkupinyHodnoty>();
            ppcPodskupina.PropertyItems = vlastnosti.Select(v => (IPropertyPanelData)PolozkaPanelu(v.Vlastnosti2PodskupinySkupinID, v.Vlastnost, v.NazevVlastnosti, v.Typ.Value, v.Hodnota)).ToList();
            spVlastnostiPodskupina.IsEnabled = vlastnosti.Count > 0;
        }

        /// <summary>
        /// Varianty vybrané podskupiny skupiny.
        /// </summary>
        private void LoadPodskupinyVarianty()
        {
            var podskupina = dgPodskupiny.SelectedItem as vw_PodskupinySkupiny;
            // GetVariantyRefList returns the variant links of this subgroup-in-group, and the edit
            // and delete handlers below act on those links.
            var varianty = podskupina != null ? new SelbeVanine().GetVariantyRefList(podskupina.PodskupinySkupinID) : new List<VariantaPodskupinySkupiny>();
            dgPodskupinyVarianty.ItemsSource = varianty;
            if (varianty.Count > 0)
                dgPodskupinyVarianty.SelectedIndex = 0;
            btAddPodskupinaVarianta.IsEnabled = podskupina != null;
            spPodskupinaVarianta.IsEnabled = varianty.Count > 0;
        }

        private void cbSkupina_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A different group changes the whole subgroup tab, so the full cascade runs again.
            LoadPodskupiny();
        }

        private void dgPodskupiny_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadVlastnostiPodskupiny();
            LoadPodskupinyVarianty();
        }

        private void btAddPodskupina_Click(object sender, RoutedEventArgs e)
        {
            // PodskupinyListWindow přiřadí vybranou podskupinu ke skupině sám
            var win = new PodskupinyListWindow() { Owner = this, SkupinaID = ((Skupina)cbSkupina.SelectedItem).SkupinaID };
            win.ShowDialog();
            // The subgroups are reloaded whatever the dialog returns, because the dialog saves on
            // its own.
            LoadPodskupiny();
        }

        private void btDeletePodskupina_Click(object sender, RoutedEventArgs e)
        {
            if (CanDelete(false))
            {
                // The link is removed by both the group ID and the subgroup-in-group ID.
                new SelbeVanine().DeletePodskupinaSkupiny(((Skupina)cbSkupina.SelectedItem).SkupinaID, ((vw_PodskupinySkupiny)dgPodskupiny.SelectedItem).PodskupinySkupinID);
                LoadPodskupiny();
            }
        }

        private void btVlastnostiPodskupina_Click(object sender, RoutedEventArgs e)
        {
            var win = new VlastnostiPodskupinListWindow() { Owner = this, PodskupinaSkupinyID = ((vw_PodskupinySkupiny)dgPodskupiny.SelectedItem).PodskupinySkupinID };
            win.ShowDialog();
            // After the dialog only the property panel is reloaded, because the variant list does
            // not depend on properties.
            LoadVlastnostiPodskupiny();
        }

        /// <summary>
        /// UpdateHodnotyPropPodskupinSkupin hledá vazbu podle podskupiny skupiny v prvním ID, proto se předává dvakrát.
        /// </summary>
        private void btSaveVlastnostiPodskupina_Click(object sender, RoutedEventArgs e)
        {
            var podskupinaID = ((vw_PodskupinySkupiny)dgPodskupiny.SelectedItem).PodskupinySkupinID;
            new SelbeVanine().UpdateHodnotyPropPodskupinSkupin(ppcPodskupina.PropertyItems
                .Select(p => new HodnotaPodskupinySkupin(podskupinaID, podskupinaID, ((VlastnostiDataStruct)p.AdditionalData).Vlastnost, HodnotaPolozky(p)))
                .Where(h => h.Hodnota != null).ToList());
            // Reloading shows the stored values. Rows without a value were not sent.
            LoadVlastnostiPodskupiny();
        }

        /// <summary>
        /// Odebere podskupině vlastnost naposledy vybranou v panelu, s její hodnotou.
        /// </summary>
        private void btDeleteVlastnostPodskupina_Click(object sender, RoutedEventArgs e)
        {
            var polozka = ppcPodskupina.GetCurrentItem();
            if (polozka != null && CanDelete(false))
            {
                // Vlastnosti2StructID is the Vlastnosti2PodskupinySkupinID that
                // LoadVlastnostiPodskupiny stored in the row.
                new SelbeVanine().DeleteVlastnostPodskupinySkupin(((VlastnostiDataStruct)polozka.AdditionalData).Vlastnosti2StructID);
                LoadVlastnostiPodskupiny();
            }
        }

        private void btPodskupiny_Click(object sender, RoutedEventArgs e)
        {
            var win = new ObjectPodskupinyWindow() { Owner = this };
            win.ShowDialog();
            // Subgroups may have been changed in that window, so the tab is reloaded.
            LoadPodskupiny();
        }

        private void btAddPodskupinaVarianta_Click(object sender, RoutedEventArgs e)
        {
            // VariantyListWindow přiřadí vybranou variantu k podskupině skupiny sám
            var podskupina = (vw_PodskupinySkupiny)dgPodskupiny.SelectedItem;
            // The dialog gets both the link ID and the subgroup's Klic.
            var win = new VariantyListWindow() { Owner = this, PodskupinaID = podskupina.PodskupinySkupinID, Podskupina = podskupina.Klic };
            win.ShowDialog();
            LoadPodskupinyVarianty();
        }

        private void btEditPodskupinaVarianta_Click(object sender, RoutedEventArgs e)
        {
            var win = new VariantaRefEditWindow() { Owner = this, varianta = (VariantaPodskupinySkupiny)dgPodskupinyVarianty.SelectedItem };
            win.ShowDialog();
            // The variant links are reloaded whatever the dialog returns.
            LoadPodskupinyVarianty();
        }

        private void btDeletePodskupinaVarianta_Click(object sender, RoutedEventArgs e)
        {
            if (CanDelete(false))
            {
                // Deletes the link by VariantaPodskupinySkupinyID.
                new SelbeVanine().DeleteVariantaPodskupinySkupin(((VariantaPodskupinySkupiny)dgPodskupinyVarianty.SelectedItem).VariantaPodskupinySkupinyID);
                LoadPodskupinyVarianty();
            }
        }
        #endregion

        #region Skupiny
        /// <summary>
        /// Seznam skupin pro záložku Skupiny i pro výběr skupiny na záložce Podskupiny.
        /// </summary>
        private void LoadSkupiny()
        {
            var skupiny = new SelbeVanine().GetSkupinyList();
            dgSkupiny.ItemsSource = skupiny;
            // cbSkupina gets its own copy of the list, while dgSkupiny keeps the original.
            cbSkupina.ItemsSource = skupiny.ToList();
            if (skupiny.Count > 0)
                dgSkupiny.SelectedIndex = cbSkupina.SelectedIndex = 0;
            spSkupina.IsEnabled = skupiny.Count > 0;
            LoadPodskupiny();
        }

        private void btAddSkupina_Click(object sender, RoutedEventArgs e)
        {
            var win = new SkupinyEditWindow() { Owner = this };
            if (win.ShowDialog() == true)
                LoadSkupiny();
        }

        private void btEditSkupina_Click(object sender, RoutedEventArgs e)
        {
            var win = new SkupinyEditWindow() { Owner = this, EditMode = true, Skupina = (Skupina)dgSkupiny.SelectedItem };
            if (win.ShowDialog() == true)
                LoadSkupiny();
        }

        private void btDeleteSkupina_Click(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();
            var skupinaID = ((Skupina)dgSkupiny.SelectedItem).SkupinaID;
            // A group that IsSkupinaUsed reports as used cannot be deleted.
            if (CanDelete(eng.IsSkupinaUsed(skupinaID)))
            {
                eng.DeleteSkupina(skupinaID);
                LoadSkupiny();
            }
        }

        private void btCopySkupina_Click(object sender, RoutedEventArgs e)
        {
            var win = new SkupinaCopyWindow() { Owner = this };
            // OriginalID is set before the dialog opens. After OK, the same kopieSkupiny object is
            // passed to CopySkupina.
            win.kopieSkupiny.OriginalID = ((Skupina)dgSkupiny.SelectedItem).SkupinaID;
            if (win.ShowDialog() == true)
            {
                var hg = new WPFUtils.HourGlass();
                hg.Show(true);
                // The copy runs under the wait cursor, and the list is reloaded once the cursor is
                // back.
                new SelbeVanine().CopySkupina(win.kopieSkupiny);
                hg.Show(false);
                LoadSkupiny();
            }
        }

        private void btKlikySkupina_Click(object sender, RoutedEventArgs e)
        {
            var win = new KlikySkupinyWindow() { Owner = this, Skupina = ((Skupina)dgSkupiny.SelectedItem).SkupinaID };
            win.ShowDialog();
        }

        private void btZaverySkupina_Click(object sender, RoutedEventArgs e)
        {
            var win = new ZaveryWindow() { Owner = this, SkupinaID = ((Skupina)dgSkupiny.SelectedItem).SkupinaID };
            win.ShowDialog();
        }

        /// <summary>
        /// Limity rozměrů tvaru skupiny (tvar podle ID aliasu uloženého ve skupině).
        /// </summary>
        private void btLimitySkupina_Click(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();
            var skupinaID = ((Skupina)dgSkupiny.SelectedItem).SkupinaID;
            // The group stores the alias ID of its shape, and it is matched against the aliases
            // made from InternalDataEng.GetTvaryList.
            var tvarID = eng.GetSkupiny(skupinaID).Tvar;
            var win = new LimitRozmeryWindow()
            {
                Owner = this,
                tvar = eng.GetTvarAliasy(InternalDataEng.GetTvaryList()).First(t => t.ID == tvarID),
                LimitRozmery = eng.GetLimitRozmery(skupinaID)
            };
            // The limits are written only on OK. Cancel leaves them unchanged.
            if (win.ShowDialog() == true)
                eng.EditSkupinaTvaryLimitRozmery(skupinaID, win.LimitRozmery);
        }
        #endregion

        #region Sestavy
        private void LoadSestavy()
        {
            var sestavy = new SelbeVanine().GetSestavaList();
            dgSestavy.ItemsSource = sestavy;
            if (sestavy.Count > 0)
                dgSestavy.SelectedIndex = 0;
            spSestava.IsEnabled = sestavy.Count > 0;
            // Loading the assemblies also reloads the groups of the one now selected.
            LoadSestavySkupiny();
        }

        /// <summary>
        /// Skupiny vybrané sestavy podle pořadí křídla.
        /// </summary>
        private void LoadSestavySkupiny()
        {
            var sestava = dgSestavy.SelectedItem as Sestava;
            // Groups come from GetSkupinyListWithOrder. With no assembly selected the list is
            // empty.
            var skupiny = sestava != null ? new SelbeVanine().GetSkupinyListWithOrder(sestava.SestavaID) : new List<Skupina>();
            dgSestavySkupiny.ItemsSource = skupiny;
            if (skupiny.Count > 0)
                dgSestavySkupiny.SelectedIndex = 0;
            // Adding a group needs a selected assembly, while the spSestavaSkupina controls need a
            // group row.
            btAddSestavaSkupina.IsEnabled = sestava != null;
            spSestavaSkupina.IsEnabled = skupiny.Count > 0;
        }

        private void dgSestavy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadSestavySkupiny();
        }

        private void btAddSestava_Click(object sender, RoutedEventArgs e)
        {
            var win = new SestavyEditWindow() { Owner = this };
            if (win.ShowDialog() == true)
                LoadSestavy();
        }

        private void btEditSestava_Click(object sender, RoutedEventArgs e)
        {
            var win = new SestavyEditWindow() { Owner = this, EditMode = true, sestava = (Sestava)dgSestavy.SelectedItem };
            if (win.ShowDialog() == true)
                LoadSestavy();
        }

        private void btDeleteSestava_Click(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();
            var sestavaID = ((Sestava)dgSestavy.SelectedItem).SestavaID;
            if (CanDelete(eng.IsSestavaUsed(sestavaID)))
            {
                eng.DeleteSestava(sestavaID);
                LoadSestavy();
            }
        }

        private void btAddSestavaSkupina_Click(object sender, RoutedEventArgs e)
        {
            var sestavaID = ((Sestava)dgSestavy.SelectedItem).SestavaID;
            var win = new SkupinyListWindow() { Owner = this, SestavaID = sestavaID };
            // Nothing is linked unless the dialog returns true and a group was actually chosen.
            if (win.ShowDialog() == true && win.Skupina != null)
            {
                new SelbeVanine().AddSkupina2Sestava(win.Skupina.SkupinaID, sestavaID);
                LoadSestavySkupiny();
            }
        }

        /// <summary>
        /// Pořadí křídla, na kterém skupina v sestavě je; zákazník přiřazení zůstává.
        /// </summary>
        private void btKridloSestavaSkupina_Click(object sender, RoutedEventArgs e)
        {
            var sestavaID = ((Sestava)dgSestavy.SelectedItem).SestavaID;
            var skupina = (Skupina)dgSestavySkupiny.SelectedItem;
            var win = new InputWindow() { Owner = this, Title = "Pořadí křídla", Nazev = skupina.PoradiKridla.ToString() };
            // The text must parse as a short. "2" sets order 2, while "abc" or "40000", which is
            // out of range, changes nothing and shows no message.
            if (win.ShowDialog() == true && short.TryParse(win.tbValue.Text, out short poradi))
            {
                var eng = new SelbeVanine();
                // The current link row is read only to pass its Zakaznik back unchanged with the
                // new order.
                eng.EditSkupina2Sestava(sestavaID, skupina.SkupinaID, eng.GetSkupiny2Sestavy(sestavaID, skupina.SkupinaID).Zakaznik, poradi);
                LoadSestavySkupiny();
            }
        }

        private void btDeleteSestavaSkupina_Click(object sender, RoutedEventArgs e)
        {
            if (CanDelete(false))
            {
                // Only the link between the selected assembly and the selected group is deleted,
                // and then the group list is reloaded.
                new SelbeVanine().DeleteSkupinaSestavy(((Sestava)dgSestavy.SelectedItem).SestavaID, ((Skupina)dgSestavySkupiny.SelectedItem).SkupinaID);
                LoadSestavySkupiny();
            }
        }
        #endregion
    }
}
