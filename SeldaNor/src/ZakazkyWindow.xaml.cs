/*
 * Drives a WPF window that lists the current user's orders (Zakazky) in a date range. Further tabs
 * show the positions of the selected order, the parts of a position and the order's part summary,
 * each with editing, printing or CSV export. Most handlers create a new SelbeVanine, read or
 * change data through it, then reload the grid of the active tab, with ReloadTabsData choosing the
 * loader by tab index. The fields ZakazkaID and PoziceID carry the selected order and position
 * between tabs, while find and findIndex hold the search state. Position calculations go through
 * the shared CEngine queue, whose events show progress, block closing, recompute the order price
 * and refresh the active tab.
 */
using ComputeEngine;
using SeldaNor.DataEng;
using SeldaNor.ExportEng;
using SeldaNor.Properties;
using SeldaNor.ViewModels;
using SelbeVan;
using MelraTo;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Diagnostics;
using System.Media;
using j = System.Tuple<System.Guid, string>;
using MessageBox = System.Windows.MessageBox;
using WPFUtils;


namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ZakazkyWindow.xaml
    /// </summary>
    public partial class ZakazkyWindow : System.Windows.Window
    {
        /// <summary>
        /// True from construction until the first load. Window_Loaded clears it, and so does the
        /// first tab-0 pass of ReloadTabsData, which then skips its order reload once.
        /// </summary>
        protected bool InitRun;

        /// <summary>
        /// Handed to ZakazkaEditWindow as its customer when an order is added or edited.
        /// </summary>
        public SelbeVan.Zakaznici CurrCustomer { get; set; }
        /// <summary>
        /// Must be set before the window loads: Window_Loaded, LoadDataZakazky and the position
        /// dialogs read its UzivatelID or pass it to UserManager.
        /// </summary>
        public SelbeVan.Uzivatele CurrUser { get; set; }

        // Store the individual matches for a search of the DataGrid.
        private List<int> findIndex = new List<int>();


        /// <summary>
        /// The selected order. EnableZakComp sets it from the orders grid, and PrepareCalcPozice
        /// sets it to the order of the position being computed. It is cleared after adding an order
        /// so that the reload selects the first row.
        /// </summary>
        protected Guid ZakazkaID { get; set; }
        /// <summary>
        /// Position to reselect when the positions grid is reloaded. ReloadTabsData stores the
        /// current position here on the parts tab, and LoadDataZakazky clears it when it reselects
        /// an order, so the positions tab then starts at its first row.
        /// </summary>
        protected Guid PoziceID { get; set; }
        /// <summary>
        /// One engine per window. It is also handed to the position edit dialog as ComputeEng, and
        /// its queue decides which buttons are enabled and whether the window may close.
        /// </summary>
        protected CEngine ce;
        private ZakazkyViewModel viewModel;
        /// <summary>
        /// Last search text for which findIndex was built. Setting it to null or String.Empty makes
        /// the next search with any non-empty text rebuild the hit list.
        /// </summary>
        protected string find { get; set; }

        /// <summary>
        /// The view model becomes the DataContext before its PropertyChanged handler is attached.
        /// The engine events are wired before any calculation can be queued.
        /// </summary>
        public ZakazkyWindow()
        {
            this.InitializeComponent();
            this.InitRun = true;

            viewModel = new ZakazkyViewModel();
            this.DataContext = viewModel;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;

            ce = new ComputeEngine.CEngine();
            ce.ComputingEnd += Ce_ComputingEnd;
            ce.ComputingQueueChange += Ce_ComputingQueueChange;
        }

        /// <summary>
        /// A new start date sets the end to 14 days later. The notification for ZakazkyDo then
        /// reloads the list, so a change of the start alone causes one reload. For example, a start
        /// on day D gives an end of D+14.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(viewModel.ZakazkyOd):
                    viewModel.ZakazkyDo = viewModel.ZakazkyOd.AddDays(14);
                    break;
                case nameof(viewModel.ZakazkyDo):
                    this.LoadDataZakazky();
                    break;
            }
        }

        /// <summary>
        /// While e.Count is above zero, the label shows how many calculations remain (for example
        /// 3) and the OK button is hidden. At zero, OK comes back and the summary info banner is
        /// shown again.
        /// </summary>
        private void Ce_ComputingQueueChange(object sender, ComputingQueueChangeEventArgs e)
        {
            if (e.Count > 0)
            {
                this.lblBusy.Visibility = Visibility.Visible;
                this.lblBusy.Content = string.Format("Probíhá výpočet... (Zbývá {0} výp.)", e.Count);
                this.okButton.Visibility = Visibility.Hidden;
            }
            else
            {
                this.lblBusy.Visibility = Visibility.Hidden;
                this.okButton.Visibility = Visibility.Visible;
                this.bSumarInfo.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs for each finished calculation. It recomputes the order price, then refreshes the
        /// buttons and the active tab.
        /// </summary>
        private void Ce_ComputingEnd(object sender, ComputingEndEventArgs e)
        {
            Trace.WriteLine(string.Format("ComputingEnd {0}, {1}", e.PoziceID, e.ZakazkaID));

            var en = new SelbeVanine();
            // Update Cena Zakázky
            decimal? total = en.GetPoziceZakazkyList(e.ZakazkaID).Sum(s => s.Cena);
            en.UpdateCenaZakazky(e.ZakazkaID, total);
            // SelectedValue is null when no row is selected. That becomes Guid.Empty, and the
            // button update is skipped.
            Guid? currID = (Guid?)this.dgPozice.SelectedValue;
            Guid posID = currID.HasValue ? currID.Value : Guid.Empty;
            if (posID != Guid.Empty)
            {
                // The position buttons end up enabled only when the selected row is the position
                // that just finished. Selecting any other row turns them off until EnablePozComp
                // runs again.
                var b = posID.Equals(e.PoziceID);
                this.btDeletePoz.IsEnabled = this.btEditPoz.IsEnabled = this.btCalcPoz.IsEnabled = this.btTiskPoz.IsEnabled = this.btExportPoz.IsEnabled = b;
            }

            currID = (Guid?)this.dgZakazky.SelectedValue;
            Guid zakID = currID.HasValue ? currID.Value : Guid.Empty;
            if (zakID != Guid.Empty)
            {
                // The same rule applies to the order buttons: they stay enabled only when the
                // selected order is the one whose calculation ended.
                var b = zakID.Equals(e.ZakazkaID);
                this.btDeleteZak.IsEnabled = this.btEditZak.IsEnabled = this.btCalcZak.IsEnabled = this.btTiskZak.IsEnabled = this.btExportZak.IsEnabled = b;
            }

            // Reloads whatever tab is showing, so prices and parts reflect the finished
            // calculation.
            this.ReloadTabsData();
        }

        /// <summary>
        /// Loads the user's orders for the view model's range, applies the customer filter, shows
        /// them newest first, and restores the selection. It also sets the order buttons, the
        /// filter visibility and the lookup lists of the grid's combo columns.
        /// </summary>
        private void LoadDataZakazky()
        {
            SelbeVanine en = new SelbeVanine();
            // The end of the range is passed before the start.
            List<Zakazky> lz = en.GetUzivatelZakazkyList(this.CurrUser.UzivatelID, viewModel.ZakazkyDo, viewModel.ZakazkyOd);
            // SelectedValue is null before Window_Loaded fills the combo box. The "-" entry
            // carries Guid.Empty, and both cases leave the list unfiltered.
            if(this.cbFilter.SelectedValue != null)
            {
                Guid sel = (Guid)this.cbFilter.SelectedValue;
                if (sel != Guid.Empty)
                {
                    // Keeps only orders whose Zakaznik equals the chosen customer's ZakaznikID.
                    lz = lz.Where(l => l.Zakaznik.Equals((Guid)cbFilter.SelectedValue)).ToList();
                }
            }
            // Only the grid gets the sorted copy. lz keeps the filtered order for the count checks
            // below.
            this.dgZakazky.ItemsSource = lz.OrderByDescending(o => o.DatumVytvoreni).ToList();

            if (lz.Count > 0)
            {
                if (this.ZakazkaID != Guid.Empty)
                {
                    // The previously selected order is reselected if it is still in the list.
                    // PoziceID is cleared so the positions tab opens on its first row.
                    this.dgZakazky.SelectedValue = this.ZakazkaID;
                    this.PoziceID = Guid.Empty;
                }else
                {
                    // With no remembered order, the first row is selected, which is the newest by
                    // DatumVytvoreni.
                    this.dgZakazky.SelectedIndex = 0;
                }
            }


            var customers = en.GetUzivatele2Zakaznici(CurrUser.UzivatelID);
            // Orders can be added only when the user has at least one customer assigned.
            this.btAddZak.IsEnabled = customers.Count > 0;

            this.btEditZak.IsEnabled = this.btDeleteZak.IsEnabled = this.btCalcZak.IsEnabled = lz.Count > 0;

            // Part buttons stay off until a summary row is selected again in
            // dgSumar_SelectionChanged.
            this.btEditDil.IsEnabled = this.btDeleteDil.IsEnabled = false;

            // Only tech admins see and can use the customer filter.
            if(UserManager.IsUserTechAdmin(CurrUser))
            {
                this.lblFilter.Visibility =  this.cbFilter.Visibility = Visibility.Visible;
            }else
            {
                this.lblFilter.Visibility = this.cbFilter.Visibility = Visibility.Hidden;
            }

            this.dgZakazky_ZakaznikColumn.ItemsSource = en.GetZakazniciList();
            this.dgZakazky_ProfilColumn.ItemsSource = en.getProfiloveSystemyList();
            // The person column gets (UzivatelID, FullName) tuples built from the full user list.
            this.dgZakazky_OsobaColumn.ItemsSource = en.GetUzivateleList()
                .Select(s => new j(s.UzivatelID, s.FullName())).ToList();

            dgZakazky.Focus();
        }

        /// <summary>
        /// Builds one display row per position of the order. Each row gets its handle name, and
        /// three comma-joined dimension strings listing one value per wing. The position to select
        /// is then restored.
        /// </summary>
        private void LoadDataPoziceZakazky(Guid ZakazkaID)
        {
            // Turns a dimension into text with no decimals, or an empty string when the dimension
            // is missing. For example, 1234.7 gives "1235".
            string GetStringForValue(decimal? val)
            {
                if (!val.HasValue)
                    return string.Empty;

                return val.Value.ToString("F0");
            }

            SelbeVan.SelbeVanine en = new SelbeVan.SelbeVanine();
            List<SelbeVan.vw_PoziceZakazek> vlist = en.GetPoziceZakazkyList(ZakazkaID);
            List<vw_PoziceZakazekEx> rlist = new List<vw_PoziceZakazekEx>(vlist.Count);
            foreach(SelbeVan.vw_PoziceZakazek pz in vlist)
            {
                // Handle variants are fetched only for positions that have a handle. The row text
                // becomes "[Klic] Nazev", or stays empty without a handle.
                var varianty = pz.Klika ? en.GetVarianty2Kliky(pz.KlikaID) : null;

                var pzex = new vw_PoziceZakazekEx
                {
                    PoziceZakazkyID = pz.PoziceZakazkyID,
                    Oznaceni = pz.Oznaceni,
                    KlicHotoveSestavy = pz.KlicHotoveSestavy,
                    NazevHotoveSestavy = pz.NazevHotoveSestavy,
                    HodnotaOtvirani = pz.HodnotaOtvirani,
                    Mnozstvi = (decimal)pz.Mnozstvi,
                    NazevBarvy = pz.NazevBarvy,
                    Krytky = pz.Krytky,
                    Poznamka = pz.Poznamka,
                    Cena = pz.Cena,
                    KlikaNazev = (varianty == null) ? string.Empty : "[" + varianty.Klic + "] " + varianty.Nazev
                };

                var hs = en.GetHotovaSestava(pz.HotovaSestava);
                // PocetKridel is stored as text. int.Parse throws if it isn't a whole number. The
                // wing loop below indexes skupinyList and rlistp up to this count, so both need at
                // least that many entries.
                int pocetKridel = int.Parse(hs.PocetKridel);
                var skupinyList = en.GetSkupinyListByPoradiKridla(hs.SestavaID, Guid.Empty);

                var rlistp = en.GetRozmeryPoziceZakazek(pzex.PoziceZakazkyID);

                // Technical dimensions override the per-wing values in rlistp. Each key packs the
                // parameter in its last two digits and the one-based wing order in the two digits
                // above.
                var krideltechlist = en.GetPoziceZakazkyRozmeryTech(pzex.PoziceZakazkyID).ToList();
                krideltechlist.ForEach(item =>
                    {
                        // For example, key 10203 gives parameter 10203 % 100 = 3 and wing 10203 /
                        // 100 % 100 = 2. After the decrement, that writes Rozmer3 of rlistp[1].
                        // Digits above the fourth are ignored here, and parameters outside 1 to 8
                        // are skipped by the switch.
                        int Parameter = item.Key % 100;
                        int poradi = item.Key / 100 % 100;
                        // The wing order in the key starts at 1, and rlistp is indexed from 0.
                        poradi--;

                        switch (Parameter)
                        {
                            case 1:
                                rlistp[poradi].Rozmer1 = (decimal?)item.Value;
                                break;
                            case 2:
                                rlistp[poradi].Rozmer2 = (decimal?)item.Value;
                                break;
                            case 3:
                                rlistp[poradi].Rozmer3 = (decimal?)item.Value;
                                break;
                            case 4:
                                rlistp[poradi].Rozmer4 = (decimal?)item.Value;
                                break;
                            case 5:
                                rlistp[poradi].Rozmer5 = (decimal?)item.Value;
                                break;
                            case 6:
                                rlistp[poradi].Rozmer6 = (decimal?)item.Value;
                                break;
                            case 7:
                                rlistp[poradi].Rozmer7 = (decimal?)item.Value;
                                break;
                            case 8:
                                rlistp[poradi].Rozmer8 = (decimal?)item.Value;
                                break;
                        }
                    });

                List<string> r1List = new List<string>(8);
                List<string> r2List = new List<string>(8);
                List<string> r3List = new List<string>(8);
                // Each wing adds one entry to each of the three lists. The wing's shape decides
                // which dimension fills the third column.
                for (var i = 0; i < pocetKridel; i++)
                {
                    switch (skupinyList[i].Tvar)
                    {
                        // Shapes Test1 and Test8 have only two dimensions shown, so the third
                        // column gets an empty entry and keeps the same number of commas.
                        case "Test1":
                        case "Test8":
                            r1List.Add(GetStringForValue(rlistp[i].Rozmer1));
                            r2List.Add(GetStringForValue(rlistp[i].Rozmer2));
                            r3List.Add(string.Empty);
                            break;
                        // Shape Test5 shows Rozmer4 in the third column instead of Rozmer3.
                        case "Test5":
                            r1List.Add(GetStringForValue(rlistp[i].Rozmer1));
                            r2List.Add(GetStringForValue(rlistp[i].Rozmer2));
                            r3List.Add(GetStringForValue(rlistp[i].Rozmer4));
                            break;
                        default:
                            r1List.Add(GetStringForValue(rlistp[i].Rozmer1));
                            r2List.Add(GetStringForValue(rlistp[i].Rozmer2));
                            r3List.Add(GetStringForValue(rlistp[i].Rozmer3));
                            break;
                    }
                }
                // Two wings with widths 1200 and 800 give "1200,800". A missing value leaves an
                // empty slot, as in "1200,".
                pzex.Rozmer1 = string.Join(",", r1List);
                pzex.Rozmer2 = string.Join(",", r2List);
                pzex.Rozmer3 = string.Join(",", r3List);

                rlist.Add(pzex);
            }
            this.dgPozice.ItemsSource = rlist;

            // If PoziceID is not among the rows, the grid is left without a selection.
            if (vlist.Count > 0)
            {
                if (this.PoziceID != Guid.Empty)
                {
                    this.dgPozice.SelectedValue = this.PoziceID;
                }else
                {
                    this.dgPozice.SelectedIndex = 0;
                }
                // Enables the position buttons according to the compute queue and shows the
                // selected assembly name.
                this.EnablePozComp();
            }else
            {
                // With no positions, the edit, delete, print and export buttons are turned off.
                this.btEditPoz.IsEnabled = this.btDeletePoz.IsEnabled = this.btTiskPoz.IsEnabled = this.btExportPoz.IsEnabled = false;
            }
        }

        /// <summary>
        /// The list is created empty, so this only turns off the position edit and delete buttons
        /// and never selects a row.
        /// </summary>
        private void LoadDataPozice()
        {
            List<string> l = new List<string>();
            l.Clear();
            if (l.Count > 0)
            {
                this.dgPozice.SelectedIndex = 0;
            }
            this.btEditPoz.IsEnabled = this.btDeletePoz.IsEnabled = l.Count > 0;
        }

        /// <summary>
        /// Loads the parts of one position into the parts grid and selects the first part.
        /// </summary>
        private void LoadDilyPoziceZakazky(Guid PoziceID)
        {
            SelbeVan.SelbeVanine en = new SelbeVan.SelbeVanine();
            var dlist = en.GetDilyJednotkyPoziceZakazkyList(PoziceID, 1);
            this.dgDily.ItemsSource = dlist;
            // The hits of an earlier search point into the old list, so the next search starts anew.
            this.find = null;
            if (dlist.Count > 0)
            {
                this.dgDily.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Loads the order's part summary into its grid. The rows and the banner state are read for
        /// the field ZakazkaID.
        /// </summary>
        private void LoadSumarZakazky(Guid zakazkaID)
        {
            SelbeVan.SelbeVanine en = new SelbeVan.SelbeVanine();
            var dlist = en.GetSumarZakazkyJednotky(this.ZakazkaID);
            this.dgSumar.ItemsSource = dlist;
            // Drops the hit list of any earlier search in the same way as the parts loader.
            this.find = null;
            if (dlist.Count() > 0)
            {
                this.dgSumar.SelectedIndex = 0;
                this.dgSumar.Focus();
            }else
            {
                // With an empty summary, nothing can be edited or deleted.
                this.btEditDil.IsEnabled = this.btDeleteDil.IsEnabled = false;
            }

            // The info banner is shown only when the data layer reports the summary as checked for
            // this order.
            var zp = en.GetSumarZakazkyChecked(this.ZakazkaID);
            this.bSumarInfo.Visibility = zp ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Resets the stored summary of the order and hides the banner. btReloadDil_Click calls
        /// this before reloading the grid.
        /// </summary>
        private void RenewSumarZakazky(Guid zakazkaID)
        {
            SelbeVan.SelbeVanine en = new SelbeVan.SelbeVanine();
            en.ResetSumarZakazky(zakazkaID, false);
            this.bSumarInfo.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Fills the customer filter with a "-" entry (Guid.Empty) followed by the user's
        /// customers. Selecting index 0 raises cbFilter_SelectionChanged, which performs the first
        /// order load.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            SelbeVan.SelbeVanine en = new SelbeVan.SelbeVanine();
            List<Zakaznici> l = en.GetZakazniciList(this.CurrUser.UzivatelID);
            List<Zakaznici> filterlist = new List<Zakaznici>();
            Zakaznici Blank = new Zakaznici();
            Blank.ZakaznikID = Guid.Empty;
            Blank.Nazev = "-";
            filterlist.Add(Blank);
            filterlist.AddRange(l);
            this.cbFilter.ItemsSource = filterlist; 
            this.cbFilter.SelectedIndex = 0;
            // Cleared after the first load, so a later tab-0 selection in ReloadTabsData reloads
            // the orders.
            this.InitRun = false;
        }

        private void okButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void btAddZak_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the order editor in edit mode on the selected order and reloads the list if the
        /// dialog returns true.
        /// </summary>
        private void btEditZak_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ZakazkaEditWindow dlg = new ZakazkaEditWindow();
            dlg.Owner = this;
            SelbeVan.Zakazky z = (SelbeVan.Zakazky)this.dgZakazky.SelectedItem;
            dlg.zakazka = (SelbeVan.Zakazky)this.dgZakazky.SelectedItem;
            dlg.Zakaznik = this.CurrCustomer;
            dlg.Uzivatel = this.CurrUser.UzivatelID;
            dlg.EditMode = true;
            if (dlg.ShowDialog().Value)
            {
                this.LoadDataZakazky();
            }
        }

        /// <summary>
        /// Deletes the selected order after confirmation, but only if it is not used. Otherwise it
        /// lists the labels of the orders (Objednavky) that use it, deduplicated and sorted, such
        /// as "A1, B2".
        /// </summary>
        private void btDeleteZak_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SelbeVan.SelbeVanine en = new SelbeVan.SelbeVanine();
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                SelbeVan.Zakazky dr = (SelbeVan.Zakazky)this.dgZakazky.SelectedItem;
                if (!en.IsZakazkaUsed(dr.ZakazkaID))
                {
                    en.DeleteZakazka(dr.ZakazkaID);
                    this.LoadDataZakazky();
                }else
                {
                    string text = string.Empty;
                    var list = en.GetObjednavkyZakazkyList(dr.ZakazkaID).Select(s => s.Oznaceni).Distinct().OrderBy(o => o).ToList();
                    text = String.Join(", ", list);
                    // No message is shown when the usage list yields no labels.
                    if (!String.IsNullOrEmpty(text))
                    {
                        MessageBox.Show("Zakázku nelze odstranit, protože je použita v objednávkách: " + Environment.NewLine + text, "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }

            }
        }


        private void btAddPoz_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Proposes a label for a new position as the current position count plus one. For example,
        /// an order with 3 positions gives "4".
        /// </summary>
        static public string GetMaxNumOznaceniPozice(Guid ZakazkaID)
        {
            var en = new SelbeVanine();
            int cnt = en.GetPoziceZakazkyList(ZakazkaID).Count();
            cnt++;
            return cnt.ToString();
        }

        /// <summary>
        /// After confirmation, it resets and then reloads the summary under a busy cursor. The
        /// order matters, because the reload must read the reset data.
        /// </summary>
        private void btReloadDil_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (MessageBox.Show("Stávající data budou vymazána. Pokračovat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                var hg = new HourGlass();
                hg.Show(true);
                this.RenewSumarZakazky(this.ZakazkaID);
                this.LoadSumarZakazky(this.ZakazkaID);
                hg.Show(false);
            }
        }
        /// <summary>
        /// Any filter change, including the one made in Window_Loaded, reloads the orders.
        /// </summary>
        private void cbFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadDataZakazky();
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so changes in the DataGrids and combo boxes
        /// inside the tabs also arrive here. Only events whose source type name is exactly
        /// "TabControl" reload the tab data.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Assumes every tab is a TabItem, since the cast throws otherwise.
            Trace.WriteLine(string.Format("Selected item : {0}", ((TabItem)this.Tabs.SelectedItem).Name));
            Trace.WriteLine(string.Format("Selected index : {0}", this.Tabs.SelectedIndex));
            if (e.Source.GetType().Name == "TabControl")
            {
                this.ReloadTabsData();
            }

        }

        /// <summary>
        /// Loads the data of the active tab: 0 orders, 1 positions, 2 parts of the selected
        /// position, 3 summary. Afterwards it clears the search state so the next search rebuilds
        /// its hit list.
        /// </summary>
        private void ReloadTabsData()
        {
            switch (this.Tabs.SelectedIndex)
            {
                case 0:
                    // On the first pass the order list is already loaded by the filter selection,
                    // so the reload is skipped once.
                    if (InitRun)
                    {
                        InitRun = false;
                    }
                    else
                    {
                        LoadDataZakazky();
                    }
                    break;
                case 1:
                    LoadDataPoziceZakazky(this.ZakazkaID);
                    break;
                case 2:
                    // Reads the positions grid as last filled on tab 1. With no rows, Guid.Empty
                    // is passed and the parts grid gets the parts for that id.
                    Guid PoziceID = dgPozice.Items.Count > 0 ? (Guid)dgPozice.SelectedValue : Guid.Empty;
                    this.PoziceID = PoziceID;
                    LoadDilyPoziceZakazky(PoziceID);
                    break;
                case 3:
                    LoadSumarZakazky(this.ZakazkaID);
                    break;
            }

            this.find = String.Empty;
            this.findIndex.Clear();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled while the compute engine still has queued positions. The OK
            // button is hidden in the same state.
            e.Cancel = this.ce.GetQueuedPoziceZakazka().Count() > 0;
        }

        private void dgPozice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.EnablePozComp();
        }

        private void dgZakazky_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.EnableZakComp();
        }
        /// <summary>
        /// If a position is selected, its edit, delete, calculate, print and export buttons are
        /// enabled only when it is not in the compute queue. The label shows its assembly as
        /// "[Klic] Nazev"; with no selection the label is cleared and collapsed.
        /// </summary>
        private void EnablePozComp()
        {
            var res = (Guid?)this.dgPozice.SelectedValue;
            if(res != null)
            {
                var posID = ((Guid)res);
                var c = this.ce.GetQueuedPoziceZakazka().Select(s => s.PoziceID).Contains(posID);
                this.btDeletePoz.IsEnabled = this.btEditPoz.IsEnabled = this.btCalcPoz.IsEnabled = this.btExportPoz.IsEnabled = this.btTiskPoz.IsEnabled = !c;
                var pozZak = (vw_PoziceZakazekEx)this.dgPozice.SelectedItem;
                this.lwtHSestava.Text = "[" + pozZak.KlicHotoveSestavy + "] " + pozZak.NazevHotoveSestavy;
                this.lwtHSestava.Visibility = Visibility.Visible;
            }else
            {
                this.lwtHSestava.Text = string.Empty;
                this.lwtHSestava.Visibility = Visibility.Collapsed;
            }
        }
        private void EnableZakComp()
        {
            EnableZakComp((Guid?)this.dgZakazky.SelectedValue);
        }
        /// <summary>
        /// Makes the given order the current one by setting ZakazkaID. Its buttons stay off while
        /// any queued position belongs to it. The selected order is shown in both header labels as
        /// "Oznaceni [profile name]", for example "Z-12 [X]". With null, ZakazkaID keeps its
        /// previous value and the labels are collapsed.
        /// </summary>
        private void EnableZakComp(Guid? val)
        {
            if (val != null)
            {
                var zakID = ((Guid)val);
                ZakazkaID = zakID;
                var c = this.ce.GetQueuedPoziceZakazka().Select(s => s.ZakazkaID).Contains(zakID);
                this.btDeleteZak.IsEnabled = this.btEditZak.IsEnabled = this.btCalcZak.IsEnabled = this.btExportZak.IsEnabled = this.btTiskZak.IsEnabled = !c;
                if (this.dgZakazky.SelectedItem != null)
                {
                    var zak = (SelbeVan.Zakazky)this.dgZakazky.SelectedItem;
                    var en = new SelbeVan.SelbeVanine();
                    this.lwtPathZakazky.Text = this.lwtPathZakazky2.Text = zak.Oznaceni + " [" + en.GetProfilovySystem(zak.ProfilovySystem).Nazev + "]";
                    this.lwtPathZakazky.Visibility = this.lwtPathZakazky2.Visibility = Visibility.Visible;
                } 
            }else
            {
                this.lwtPathZakazky.Text = this.lwtPathZakazky2.Text = String.Empty;
                this.lwtPathZakazky.Visibility = this.lwtPathZakazky2.Visibility = Visibility.Collapsed;
            }


        }
        /// <summary>
        /// Deletes the selected position without confirmation, then reloads the positions of the
        /// current order.
        /// </summary>
        private void btDeletePoz_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var en = new SelbeVanine();
            var pzid = (Guid)this.dgPozice.SelectedValue;
            en.DeletePoziceZakazky(pzid);
            this.LoadDataPoziceZakazky(this.ZakazkaID);
        }
        private void btEditPoz_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the same edit command as a double-click on the positions grid.
            cmdPoziceZakazkyEdit.Command.Execute(null);
        }
        /// <summary>
        /// Asks for a CSV path and exports everything for the selected order. The file name
        /// proposed is "SL_Z{customer number}_{order label}.csv", for example "SL_Z123_A7.csv" for
        /// customer number 123 and order A7.
        /// </summary>
        private void ExportSumarizacniList2CSV()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = sfd.Filter = "Formát CSV (*.csv)|*.csv|Všechny soubory (*.*)|*.*";
            sfd.InitialDirectory = Settings.Default.ExportDir;
            sfd.Title = "Exportovat jako";
            sfd.OverwritePrompt = true;
            sfd.AddExtension = true;

            var en = new SelbeVanine();
            // The name is built from ZakazkaID, while the export below uses the grid selection.
            // EnableZakComp keeps the two equal when the selection changes.
            var zakazka = en.GetZakazka(this.ZakazkaID);
            var zakaznik = en.GetZakaznik(zakazka.Zakaznik);
            String FileName = String.Format("SL_Z{0}_{1}.csv", zakaznik.CisloOdberatele, zakazka.Oznaceni);
            sfd.FileName = FileName;

            if (sfd.ShowDialog() == true)
            {
                var hg = new HourGlass();
                hg.Show(true);
                var ex = new ExportEngine();
                ex.FileName = sfd.FileName;
                ex.Print(TypTiskSestavy.ExportVse, (Guid)this.dgZakazky.SelectedValue, Guid.Empty, FormatExportSestavy.Exportovat);
                hg.Show(false);
            }
        }

        /// <summary>
        /// Opens the report chooser preset to a single position. If the user leaves that option on,
        /// the selected position is printed; otherwise Guid.Empty is passed and the report covers
        /// the whole order.
        /// </summary>
        private void btTiskPoz_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VyberSestavyWindow dlg = new VyberSestavyWindow();
            dlg.Owner = this;
            dlg.TiskPozice = true;
            if (dlg.ShowDialog().Value)
            {
                var ex = new ExportEngine();
                ex.ExportDir = SeldaNor.Properties.Settings.Default.ExportDir;
                ex.Print(dlg.TypSestavy, (Guid)this.dgZakazky.SelectedValue, dlg.TiskPozice ? (Guid)this.dgPozice.SelectedValue : Guid.Empty, dlg.FormatExportu);
            }
        }

        /// <summary>
        /// Like printing, but the output is a CSV file. A single-position export proposes
        /// "SL_Z{customer number}_{order label}_{position label}.csv". If the dialog's position
        /// option is turned off, the whole-order export runs instead.
        /// </summary>
        private void btExportPoz_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            VyberSestavyWindow dlg = new VyberSestavyWindow();
            dlg.Owner = this;
            dlg.TiskPozice = true;
            dlg.Export = true;

            if (dlg.ShowDialog().Value)
            {
                if (dlg.TiskPozice)
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = sfd.Filter = "Formát CSV (*.csv)|*.csv|Všechny soubory (*.*)|*.*";
                    sfd.InitialDirectory = Settings.Default.ExportDir;
                    sfd.Title = "Exportovat jako";
                    sfd.OverwritePrompt = true;
                    sfd.AddExtension = true;

                    var en = new SelbeVanine();
                    var zakazka = en.GetZakazka(this.ZakazkaID);
                    var zakaznik = en.GetZakaznik(zakazka.Zakaznik);
                    var pozice = en.GetPoziceZakazky((Guid)this.dgPozice.SelectedValue);
                    String FileName = String.Format("SL_Z{0}_{1}_{2}.csv", zakaznik.CisloOdberatele, zakazka.Oznaceni, pozice.Oznaceni);
                    sfd.FileName = FileName;

                    if (sfd.ShowDialog() == true)
                    {
                        var ex = new ExportEngine();
                        ex.FileName = sfd.FileName;
                        ex.ExportDir = Settings.Default.ExportDir;
                        ex.Print(dlg.TypSestavy, (Guid)this.dgZakazky.SelectedValue, dlg.TiskPozice ? (Guid)this.dgPozice.SelectedValue : Guid.Empty, dlg.FormatExportu);
                    } 
                }
                else
                {
                    ExportSumarizacniList2CSV();
                }
            }
        }

        /// <summary>
        /// Prints the part summary of the selected order directly, without a chooser dialog.
        /// </summary>
        private void btTiskSumar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
                var ex = new ExportEngine();
                ex.ExportDir = Settings.Default.ExportDir;
                ex.Print(TypTiskSestavy.ExportSumar, (Guid)this.dgZakazky.SelectedValue, Guid.Empty, FormatExportSestavy.Tisknout);
        }

        /// <summary>
        /// Exports only the part summary to CSV. The proposed file name is the same as for the full
        /// export.
        /// </summary>
        private void btExportSumar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = sfd.Filter = "Formát CSV (*.csv)|*.csv|Všechny soubory (*.*)|*.*";
            sfd.InitialDirectory = Settings.Default.ExportDir;
            sfd.Title = "Exportovat jako";
            sfd.OverwritePrompt = true;
            sfd.AddExtension = true;

            var en = new SelbeVanine();
            var zakazka = en.GetZakazka(this.ZakazkaID);
            var zakaznik = en.GetZakaznik(zakazka.Zakaznik);
            String FileName = String.Format("SL_Z{0}_{1}.csv", zakaznik.CisloOdberatele, zakazka.Oznaceni);
            sfd.FileName = FileName;

            if (sfd.ShowDialog() == true)
            {
                var hg = new HourGlass();
                hg.Show(true);
                var ex = new ExportEngine();
                ex.FileName = sfd.FileName;
                ex.ExportDir = Settings.Default.ExportDir;
                ex.Print(TypTiskSestavy.ExportSumar, (Guid)this.dgZakazky.SelectedValue, Guid.Empty, FormatExportSestavy.Exportovat);
                hg.Show(false);
            }
        }

        private void btAddDil_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Edits the count of the selected summary part. On success, the grid is emptied and the
        /// summary reloaded.
        /// </summary>
        private void btEditDil_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var dlg = new DilyPocetWindow();
            dlg.Owner = this;
            dlg.ZakazkaID = this.ZakazkaID;
            dlg.DilPozice = (SumarDiluZakazky)this.dgSumar.SelectedValue;
            dlg.EditMode = true;
            if (dlg.ShowDialog().Value)
            {
                this.dgSumar.ItemsSource = null;
                this.LoadSumarZakazky(ZakazkaID);
            }
        }

        /// <summary>
        /// Deletes the selected summary part after confirmation and reloads the summary.
        /// </summary>
        private void btDeleteDil_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var en = new SelbeVanine();
                en.DeleteDilSumareZakazky(((SumarDiluZakazky)this.dgSumar.SelectedValue).DilZakazkyID);
                this.LoadSumarZakazky(this.ZakazkaID);
            }
        }


        /// <summary>
        /// Lets the user pick a part set, with ShowAll set and the order's customer as context, and
        /// adds it to the current order before reloading the summary.
        /// </summary>
        private void btAddSadaDilu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var en = new SelbeVanine();
            SadyDiluListWindow dlg = new SadyDiluListWindow();
            dlg.Owner = this;
            dlg.ZakaznikID = en.GetZakazka(this.ZakazkaID).Zakaznik;
            dlg.ShowAll = true;
            if (dlg.ShowDialog().Value)
            {
                en.AddSadaDilu(this.ZakazkaID, dlg.SadaDiluID);
                this.dgSumar.ItemsSource = null;
                this.LoadSumarZakazky(ZakazkaID);
            }
        }

        /// <summary>
        /// Selecting a summary row enables part edit and delete. Nothing here turns them off;
        /// LoadSumarZakazky and LoadDataZakazky do that.
        /// </summary>
        private void dgSumar_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid view = sender as DataGrid;
            if (view == null) return;
            if (view.SelectedIndex > -1)
            {
                var DilZakID = (SelbeVan.SumarDiluZakazky)this.dgSumar.SelectedItem;
                this.btEditDil.IsEnabled = this.btDeleteDil.IsEnabled = true;
            }
        }

        private void btCalcPoz_Click(object sender, System.Windows.RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Prepares the position's data and queues it on the compute engine. The result arrives
        /// later through Ce_ComputingEnd.
        /// </summary>
        protected void CalcPozice(Guid PoziceID)
        {
            var dataStore = PrepareCalcPozice(PoziceID);
            PoziceZakazkyStore data = dataStore.Item1;
            Guid zakazkaID = dataStore.Item2;

            DataParam dp = new DataParam
            {
                Pozice = data,
                ZakazkaID = zakazkaID
            };
            

            ce.Go(dp);
        }

        /// <summary>
        /// Builds the compute input for one position from stored data, its order and customer, the
        /// assembly and its technical data, and per-wing dimensions. As a side effect, it sets
        /// ZakazkaID to the position's order. The returned pair is the store and that order id.
        /// </summary>
        public (PoziceZakazkyStore, Guid) PrepareCalcPozice(Guid PoziceID)
        {
            SelbeVanine en = new SelbeVanine();

            vw_PoziceZakazek p = en.GetVwPoziceZakazky(PoziceID);
            ZakazkaID = p.Zakazka;

            var zakazka = en.GetZakazka(this.ZakazkaID);
            var zakaznik = en.GetZakaznik(zakazka.Zakaznik);

            p = ExportEngine.GetPoziceDataTech(en, PoziceID, p);
            en.GetDilyPoziceZakazkyList(p.PoziceZakazkyID, 1);
            var hs = en.GetHotovaSestava(p.HotovaSestava);
            var skupList = ExportEngine.GetRozmeryData(en, p, p.Sestava, false);
            hs = ExportEngine.GetHotovaSestavaTech(en, p.PoziceZakazkyID, hs);

            PoziceZakazkyStore pz = new PoziceZakazkyStore();
            pz.HotSestava = hs;
            pz.Zakaznik = zakaznik.ZakaznikID;
            pz.ProfilovySystem = zakazka.ProfilovySystem;
            pz.Oznaceni = p.Oznaceni;
            pz.Poznamka = p.Poznamka;
            pz.Dorn = p.Dorn;
            pz.Barva = p.Barva;
            pz.Mnozstvi = (decimal)p.Mnozstvi;
            pz.Zamykatelny = p.Zamykatelny;
            pz.Krytky = p.Krytky;
            pz.Klika = p.Klika;
            pz.TypSestavy = hs.TypSestavyID;
            pz.Otvirani = en.GetOtvirani(p.Otvirani);
            pz.SmerOtvirani = p.SmerOtvirani;
            var listDorny = en.GetPovoleneDorny(zakaznik.ZakaznikID);
            var dornyStoreList = en.GetPoziceZakazekDornyList(PoziceID);
            // Every wing in skupList has its eight dimensions copied, so each needs eight Rozmery
            // entries and pz.Kridla must have a slot for each wing.
            for (int i = 0; i < skupList.Count; i++)
            {
                pz.Kridla[i].Rozmer1 = skupList[i].Rozmery[0].Hodnota;
                pz.Kridla[i].Rozmer2 = skupList[i].Rozmery[1].Hodnota;
                pz.Kridla[i].Rozmer3 = skupList[i].Rozmery[2].Hodnota;
                pz.Kridla[i].Rozmer4 = skupList[i].Rozmery[3].Hodnota;
                pz.Kridla[i].Rozmer5 = skupList[i].Rozmery[4].Hodnota;
                pz.Kridla[i].Rozmer6 = skupList[i].Rozmery[5].Hodnota;
                pz.Kridla[i].Rozmer7 = skupList[i].Rozmery[6].Hodnota;
                pz.Kridla[i].Rozmer8 = skupList[i].Rozmery[7].Hodnota;
                // Each wing uses its stored dorn if there is one, and otherwise the position's
                // dorn. For example, two stored entries and three wings give wing 3 the position's
                // dorn. The id is then turned into its value through the customer's permitted
                // dorns.
                var DornID = (i < dornyStoreList.Count) ? dornyStoreList[i].Dorn : pz.Dorn;
                pz.Kridla[i].Dorn = listDorny.FirstOrDefault(f => f.DornID.Equals(DornID)).Hodnota;
                // Wing numbers passed for the opening are one-based, so the first wing is 1.
                pz.Kridla[i].Otvirani = SelbeVanine.GetOtvirani(pz.Otvirani, hs.Zalamovani, (short)(i + 1));
            }
            var hhsData = en.GetDataPropHotoveSestavy(hs.HSestavaID);
            List<HodnotaHotovychSestav> hhslist = new List<HodnotaHotovychSestav>(hhsData.Count);
            // The assembly's property values are copied into HodnotaHotovychSestav objects for the
            // engine.
            hhsData.ForEach(hhs =>
            {
                hhslist.Add(new HodnotaHotovychSestav(hhs.Vlastnosti2HotoveSestavyID, hhs.HotovaSestava, hhs.VlastnostID, hhs.Hodnota));
            });
            pz.VlastnostiHotovychSestav = hhslist;
            pz.PoziceID = PoziceID;
            return (pz, ZakazkaID);
        }

        /// <summary>
        /// Queues every position of the selected order for calculation. An order with no positions
        /// never reaches Ce_ComputingEnd, so its price is written directly as 0.1 and the list
        /// reloaded. EnableZakComp then turns off the order buttons while its positions are queued.
        /// </summary>
        private void btCalcZak_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Guid? currID = (Guid?)this.dgZakazky.SelectedValue;
            SelbeVanine en = new SelbeVanine();
            var l = en.GetPoziceZakazkyList(currID.Value);
            l.ForEach(item =>
            {
                CalcPozice(item.PoziceZakazkyID);
                // The pause runs on the calling thread between queued positions. For example, 10
                // positions add about half a second.
                System.Threading.Thread.Sleep(50);
            });
            if (l.Count == 0)
            {
                // update cena by default
                decimal? total = 0.1M;
                en.UpdateCenaZakazky(currID.Value, total);
                LoadDataZakazky();
            }
            this.EnableZakComp(currID);
        }

        /// <summary>
        /// The hit list is rebuilt only when the text changed. It holds the row indices of summary
        /// parts whose Oznaceni starts with the text, ordinal in grid order. Repeated clicks with
        /// the same text step through the hits.
        /// </summary>
        private void btHledatDilSumare_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if(this.find != this.tbHledatSumar.Text)
            {
                this.find = this.tbHledatSumar.Text;
                var vls = this.dgSumar.ItemsSource.OfType<SumarDiluZakazky>().ToList();
                var idList = vls.Where(v => v.Oznaceni.StartsWith(this.find)).ToList();
                this.findIndex = new List<int>();
                idList.ForEach(d => {
                    this.findIndex.Add(vls.IndexOf(d)); });
            }
            this.Find(this.dgSumar);
        }
        /// <summary>
        /// Same search as for the summary, over the parts of the position grid.
        /// </summary>
        private void btHledatDilPozice_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.find != this.tbHledatPozice.Text)
            {
                this.find = this.tbHledatPozice.Text;
                var vls = this.dgDily.ItemsSource.OfType<DilyPoziceJednotky>().ToList();
                var idList = vls.Where(v => v.Oznaceni.StartsWith(this.find)).ToList();
                this.findIndex = new List<int>();
                idList.ForEach(d =>
                {
                    this.findIndex.Add(vls.IndexOf(d));
                });
            }
            this.Find(this.dgDily);
        }

        /// <summary>
        /// Moves to the first hit after the current row, wrapping to the first hit, and beeps when
        /// there are none. For example, with hits [2, 5, 9], row 5 goes to 9 and row 9 wraps to 2.
        /// With no selection (index -1), the first hit is taken. This relies on findIndex being
        /// ascending, which holds because it is built in row order.
        /// </summary>
        void Find(DataGrid dgData)
        {
            int current = dgData.SelectedIndex;
            var nextID = 0;
            bool found = false;
            for(var i = 0; i < this.findIndex.Count; i++)
            {
                if(this.findIndex.ElementAt(i) > current)
                {
                    found = true;
                    nextID = this.findIndex.ElementAt(i);
                    break;
                }
            }
            if(!found && this.findIndex.Count > 0)
            {
                nextID = this.findIndex.ElementAt(0);
                found = true;
            }
            if(found)
            {
                dgData.SelectedIndex = nextID;
                dgData.ScrollIntoView(dgData.SelectedItem);
                dgData.Focus();
            }else
            {
                SystemSounds.Exclamation.Play();
            }
        }

        /// <summary>
        /// The tooltip reads "Obnovit" when a summary exists for the selected order and "Načíst"
        /// otherwise.
        /// </summary>
        private void BtReloadDil_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            SelbeVanine en = new SelbeVanine();
            btReloadDil.ToolTip = en.ExistsZakazkaSumar(((Guid?)this.dgZakazky.SelectedValue)) ? "Obnovit" : "Načíst";
        }

        private void dtpDobaOd_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }

        private void dtpDobaDo_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }
        private void CanPoziceZakazkyEdit(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the position editor on the selected position and returns at once if none is
        /// selected. If the dialog returns true or reports added positions, it reloads the
        /// positions and queues each added position for calculation. An order still without
        /// positions gets the fixed price 0.1, and the order buttons are then updated from the
        /// queue.
        /// </summary>
        private void PoziceZakazkyEditExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PoziceZakazkyEditWindow dlg = new PoziceZakazkyEditWindow();
            if (this.dgPozice.SelectedValue == null)
                return;
            dlg.EditMode = true;
            dlg.PoziceZakazky = (Guid)this.dgPozice.SelectedValue;
            dlg.AllowVlastnost = UserManager.IsUserTechAdmin(CurrUser);
            var zakTmp = (SelbeVan.Zakazky)dgZakazky.SelectedItem;
            dlg.Zakazka = zakTmp.ZakazkaID;
            dlg.Zakaznik = zakTmp.Zakaznik;
            dlg.ProfilovySystem = zakTmp.ProfilovySystem;
            dlg.ComputeEng = this.ce;
            dlg.Owner = this;
            bool isOk = (bool)dlg.ShowDialog().Value;
            if (isOk || dlg.pridanePoziceList.Count > 0)
            {
                LoadDataPoziceZakazky(this.ZakazkaID);
                var zak = zakTmp;

                var en = new SelbeVanine();
                // Read after the dialog closes, so the count reflects positions added or removed
                // in it.
                var pl = en.GetPoziceZakazkyList(zak.ZakazkaID);
                dlg.pridanePoziceList.ForEach(item =>
                    {
                        CalcPozice(item.PoziceID);
                        System.Threading.Thread.Sleep(50);
                    });
                if (pl.Count == 0)
                {
                    // update cena by default
                    decimal? total = 0.1M;
                    en.UpdateCenaZakazky(zak.ZakazkaID, total);
                    LoadDataZakazky();
                }
                this.EnableZakComp(zak.ZakazkaID);
            }
        }

        private void dgPozice_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            cmdPoziceZakazkyEdit.Command.Execute(null);
        }

        /// <summary>
        /// Queues the switch to the positions tab on the dispatcher, so it runs after the
        /// double-click handling returns. The tab change then reloads the positions through
        /// ReloadTabsData.
        /// </summary>
        private void dgZakazky_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() => {
                this.Tabs.SelectedIndex = 1;
            }));
        }

        private void CanTiskZakazky(object sender, CanExecuteRoutedEventArgs e)
        {
            // False when the grid or its items are null, since the null-conditional comparison
            // then yields false.
            e.CanExecute = (dgZakazky?.Items?.Count > 0);
        }

        private void TiskZakazkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            VyberSestavyWindow dlg = new VyberSestavyWindow();
            dlg.Owner = this;
            if (dlg.ShowDialog().Value)
            {
                var ex = new ExportEngine();
                ex.ExportDir = SeldaNor.Properties.Settings.Default.ExportDir;
                ex.Print(dlg.TypSestavy, (Guid)this.dgZakazky.SelectedValue, Guid.Empty, dlg.FormatExportu);
            }
        }

        private void CanExportZakazky(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (dgZakazky?.Items?.Count > 0);
        }

        private void ExportZakazkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ExportSumarizacniList2CSV();
        }

        private void CanZakazkaAdd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Adds an order through the editor. Clearing ZakazkaID makes the reload select the first
        /// row, the newest by creation date.
        /// </summary>
        private void ZakazkaAddExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ZakazkaEditWindow dlg = new ZakazkaEditWindow();
            dlg.Owner = this;
            dlg.Zakaznik = this.CurrCustomer;
            dlg.Uzivatel = this.CurrUser.UzivatelID;
            if (dlg.ShowDialog().Value)
            {
                this.ZakazkaID = Guid.Empty;
                this.LoadDataZakazky();
            }
        }

        /// <summary>
        /// Positions can be added only while an order is selected.
        /// </summary>
        private void CanZakazkaAddPozice(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = dgZakazky.SelectedItem != null;
        }

        /// <summary>
        /// Opens the position editor for a new position of the selected order, with the proposed
        /// label from GetMaxNumOznaceniPozice. Afterwards it follows the same reload, calculation
        /// and default-price steps as editing.
        /// </summary>
        private void ZakazkaAddPoziceExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PoziceZakazkyEditWindow dlg = new PoziceZakazkyEditWindow();
            dlg.AllowVlastnost = UserManager.IsUserTechAdmin(CurrUser);
            var zakTmp = (SelbeVan.Zakazky)dgZakazky.SelectedItem;
            dlg.Zakazka = zakTmp.ZakazkaID;
            dlg.Zakaznik = zakTmp.Zakaznik;
            dlg.ProfilovySystem = zakTmp.ProfilovySystem;
            dlg.ComputeEng = this.ce;
            dlg.OznaceniPozice = GetMaxNumOznaceniPozice(zakTmp.ZakazkaID);
            dlg.Owner = this;
            bool isOk = (bool)dlg.ShowDialog().Value;
            if (isOk || dlg.pridanePoziceList.Count > 0)
            {
                this.LoadDataPoziceZakazky(this.ZakazkaID);
                var zak = zakTmp;

                var en = new SelbeVanine();
                var pl = en.GetPoziceZakazkyList(zak.ZakazkaID);
                dlg.pridanePoziceList.ForEach(item =>
                    {
                        CalcPozice(item.PoziceID);
                        System.Threading.Thread.Sleep(50);
                    });
                if (pl.Count == 0)
                {
                    // update cena by default
                    decimal? total = 0.1M;
                    en.UpdateCenaZakazky(zak.ZakazkaID, total);
                    LoadDataZakazky();
                }
                this.EnableZakComp(zak.ZakazkaID);
            }
        }

        private void CanZakazkaAddDilSumare(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = dgZakazky.SelectedItem != null;
        }

        /// <summary>
        /// Adds one chosen part with its count to the current order's summary, then reloads the
        /// summary.
        /// </summary>
        private void ZakazkaAddDilSumareExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var dlg = new DilyListPocetWindow();
            dlg.Owner = this;
            dlg.ZakazkaID = this.ZakazkaID;
            var en = new SelbeVanine();
            dlg.ZakaznikID = en.GetZakazka(this.ZakazkaID).Zakaznik;
            dlg.GetValueOnlyMode = true;
            if (dlg.ShowDialog().Value)
            {
                en.AddDilSumareZakazky(this.ZakazkaID, dlg.Dil.DilID, dlg.Pocet);
                this.dgSumar.ItemsSource = null;
                this.LoadSumarZakazky(ZakazkaID);
            }
        }

        private void CanZakazkaGlobalAdd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Dispatches the global add to the command of the active tab: orders, positions or summary
        /// parts. Other tabs do nothing, and the position and part commands run only when their
        /// CanExecute allows.
        /// </summary>
        private void ZakazkaGlobalAddExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var name = ((TabItem)this.Tabs.SelectedItem)?.Name;
            switch (name)
            {
                case "tabItem1": // Zakazky
                    cmdZakazkaAdd.Command.Execute(null);
                    break;
                case "tabItem2": // Pozice Zakazky
                    if (cmdZakazkaAddPozice.Command.CanExecute(null))
                    {
                        cmdZakazkaAddPozice.Command.Execute(null);
                    }
                    break;
                case "tabItem4": // Dily Zakazky
                    if (cmdZakazkaAddDilSumare.Command.CanExecute(null))
                    {
                        cmdZakazkaAddDilSumare.Command.Execute(null);
                    }
                    break;

            }
        }

        /// <summary>
        /// Enabled by the order selection. The executed handler also returns early when no position
        /// is selected.
        /// </summary>
        private void CanCalcPoziceZakazky(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = dgZakazky.SelectedItem != null;
        }

        private void CalcPoziceZakazkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (dgPozice.SelectedValue == null)
                return;
            // Queues the selected position, then refreshes its buttons so they turn off while it
            // waits in the queue.
            var pozID = (Guid)dgPozice.SelectedValue;
            CalcPozice(pozID);
            this.EnablePozComp();
        }

        private void btSumarInfoOk_Click(object sender, RoutedEventArgs e)
        {
            this.UnsetZakazkaPrepocteno();
        }

        /// <summary>
        /// Clears the recalculated flag of the current order and hides the summary info banner that
        /// announced it.
        /// </summary>
        private void UnsetZakazkaPrepocteno()
        {
            SelbeVan.SelbeVanine en = new SelbeVan.SelbeVanine();
            en.SetZakazkaPrepocteno(this.ZakazkaID, false);
            this.bSumarInfo.Visibility = Visibility.Hidden;
        }
    }
}
