/*
 * Implements a WPF window for creating or editing an order (Objednavky) whose lines are priced
 * parts gathered from individual parts, part sets and jobs (Zakazky). Three in-memory lists are
 * edited locally and sent back in one call by Save: dlist holds the priced part lines, sdolist the
 * attached sets and zlist the attached jobs. Adding or deleting a set or job merges its parts into
 * dlist or subtracts them, quantity by quantity, and each price is looked up through SelbeVanine.
 * A new order exists only on screen until the first successful Save creates it. That call switches
 * the window into EditMode and reveals the part, set and job tabs.
 */
using SeldaNor.ExportEng;
using SelbeVan;
using SelbeVan.SeldaNorServiceReference;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFUtils;

namespace SeldaNor
{
    public partial class ObjednavkyEditWindow : Window
    {
        /// <summary>
        /// Priced part lines of the order, one entry per DilID; quantities from parts, sets and
        /// jobs are merged into the same entry.
        /// </summary>
        protected List<DilyCeny> dlist;
        /// <summary>
        /// Row indices in the sorted part grid whose Oznaceni starts with the search text; only
        /// valid until the next ReloadDataDilu call, which clears it.
        /// </summary>
        protected List<int> findIndex = new List<int>();
        /// <summary>
        /// Lets ucZakaznik_SelectionChanged skip applying customer defaults once, on its first call
        /// in edit mode.
        /// </summary>
        protected bool FirstRun = true;
        /// <summary>
        /// Last search text used to build findIndex; an unchanged text reuses the indices so
        /// repeated searches step through the matches.
        /// </summary>
        protected string find { get; set; }
        /// <summary>
        /// False while the order does not exist yet; Save creates it and sets this to true.
        /// </summary>
        public bool EditMode = false;
        protected List<SadyDilu> sdlist;
        /// <summary>
        /// Sets attached to the order with their counts; sent to EditObjednavka by Save.
        /// </summary>
        protected List<SadyDilu2Objednavky> sdolist = new List<SadyDilu2Objednavky>();
        protected Guid ZakaznikID { get; set; }
        /// <summary>
        /// Jobs attached to the order; sent to EditObjednavka by Save.
        /// </summary>
        protected List<Zakazky> zlist = new List<Zakazky>();

        public Uzivatele CurrUser { get; set; }

        public Guid ObjednavkaID { get; set; }

        public ObjednavkyEditWindow()
        {
            InitializeComponent();
            FirstRun = true;
            sdolist = new List<SadyDilu2Objednavky>();
            zlist = new List<Zakazky>();
            dlist = new List<DilyCeny>();
        }

        /// <summary>
        /// Merges parts into dlist, scaled by pocet. A new line gets Mnozstvi = dil.Mnozstvi *
        /// pocet. For example, a set holding 3 pieces added twice gives 6, and CenaNetto = 6 * the
        /// net price. For an existing line, dil.Mnozstvi * pocet is added to Mnozstvi. A negative pocet
        /// subtracts. A line that drops to zero or below is removed. With a non-positive pocet, no
        /// new line is ever created.
        /// </summary>
        private void AddDily(List<Dily> list, decimal pocet)
        {
            // Collects removed lines but is not read afterwards.
            List<DilyCeny> mdlist = new List<DilyCeny>();

            SelbeVanine ke = new SelbeVanine();
            Guid LastID = Guid.Empty;
            // Remembers the last part of the input so the grid reselects it after the reload;
            // stays Guid.Empty for an empty list, which falls back to the first row.
            int r = list.Count() - 1;
            if (r > -1)
                LastID = list[r].DilID;

            list.ForEach(dil =>
            {
                DilyCeny found = dlist.FirstOrDefault(f => f.DilID.Equals(dil.DilID));
                if (found == null)
                {
                    if (pocet > 0)
                    {
                        DilyCeny da = new DilyCeny(dil);
                        da.Mnozstvi = dil.Mnozstvi * pocet;

                        // Net price for this customer, fetched separately for every part.
                        decimal nc = ke.GetNettoCena(da.DilID, ZakaznikID);
                        da.Cena = nc;
                        da.CenaNetto = nc * da.Mnozstvi.Value;
                        dlist.Add(da);
                    }
                }
                else
                {
                    // Reaches the entry through its index so that RemoveAt below can drop it in
                    // place.
                    int index = dlist.IndexOf(found);
                    ((Dily)dlist[index]).Mnozstvi += dil.Mnozstvi * pocet;
                    if (((Dily)dlist[index]).Mnozstvi <= 0)
                    {
                        dlist[index].Mnozstvi = 0;
                        dlist.RemoveAt(index);
                        mdlist.Add(found);
                    }
                    else
                    {
                        decimal nc = ke.GetNettoCena(((Dily)dlist[index]).DilID, ZakaznikID);
                        ((Dily)dlist[index]).Cena = nc;
                        dlist[index].CenaNetto = dlist[index].Mnozstvi.Value * nc;
                    }
                }
            });

            // Because the grid is rebuilt after every call, callers that add parts one by one
            // refresh it once per part.
            ReloadDataDilu(LastID);
        }

        /// <summary>
        /// Merges job parts into dlist on a worker thread. Unlike AddDily, it takes quantities as
        /// given with no multiplier and never removes an existing line. It also fetches the
        /// customer's discount groups once, so each part is priced from that dictionary.
        /// </summary>
        private async Task AddDilyAsync(List<DilyPoziceEx> list)
        {
            List<DilyCeny> mdlist = new List<DilyCeny>();

            SelbeVanine ke = new SelbeVanine();
            DateTime ct1 = DateTime.Now;
            List<RabatovaSkupinaZakaznik> TARab = ke.GetRabatoveSkupinyList(ZakaznikID);
            // Distinct only drops identical (Oznaceni, Rabat) pairs; one Oznaceni with two
            // different discounts makes ToDictionary throw ArgumentException.
            Dictionary<string, decimal> ZRabat = TARab.Select(s => new { s.Oznaceni, s.Rabat }).Distinct().ToDictionary(dix => dix.Oznaceni, dix => dix.Rabat);

            // The loop runs on the thread pool; the continuation after the await, which rebuilds
            // the grid, resumes on the caller's context.
            await Task.Run(() =>
            {
                list.ForEach(dil =>
                {
                    // Job positions carry the part identifier in Dil, not DilID.
                    DilyCeny found = dlist.FirstOrDefault(f => f.DilID.Equals(dil.Dil));

                    if (found == null)
                    {
                        // A part not yet in the order is only added with a positive quantity.
                        if (dil.Mnozstvi > 0)
                        {
                            DilyCeny da = new DilyCeny(dil);
                            da.Mnozstvi = dil.Mnozstvi;

                            decimal nc = ke.GetNettoCena(da.DilID, ZakaznikID, ZRabat);
                            da.Cena = nc;
                            da.CenaNetto = nc * da.Mnozstvi.Value;
                            dlist.Add(da);
                        }
                    }
                    else
                    {
                        int index = dlist.IndexOf(found);
                        ((Dily)dlist[index]).Mnozstvi += dil.Mnozstvi;
                        decimal nc = ke.GetNettoCena(((Dily)dlist[index]).DilID, ZakaznikID, ZRabat);
                        ((Dily)dlist[index]).Cena = nc;
                        dlist[index].CenaNetto = dlist[index].Mnozstvi.Value * nc;
                    }
                });
            });
            ReloadDataDilu();
            DateTime ct2 = DateTime.Now;
            Trace.WriteLine($"Doba trvani AddDilyAsync: {ct2.Subtract(ct1).TotalSeconds}");
        }

        /// <summary>
        /// Pocet multiplies each part quantity of the set; a negative Pocet subtracts the set, as
        /// in btDeleteSada_Click.
        /// </summary>
        private void AddSadaDilu(Guid SadaDiluID, int Pocet)
        {
            SelbeVanine ke = new SelbeVanine();
            List<Dily> list = ke.GetDilySadyDiluList(SadaDiluID);
            AddDily(list, Pocet);
        }

        /// <summary>
        /// Loads job parts through the local SelbeVanine layer, whereas AddZakazkaRemoteAsync gets
        /// them from the service.
        /// </summary>
        private async Task AddZakazkaAsync(Guid zakazkaID)
        {
            SelbeVanine ke = new SelbeVanine();
            List<DilyPoziceEx> list = ke.GetDilyZakazkyList(zakazkaID);
            await AddDilyAsync(list);
        }

        /// <summary>
        /// Fetches the job's part positions from the WCF service, converts them to DilyPoziceEx and
        /// merges them through AddDilyAsync.
        /// </summary>
        private async Task AddZakazkaRemoteAsync(Guid zakazkaID)
        {
            SeldaNorServiceClient clinet = new SeldaNorServiceClient();
            DateTime ct1 = DateTime.Now;
            Trace.WriteLine("Doba trvani client.AddZakazkaAsync: "+zakazkaID.ToString());
            TDilyPoziceEx[] rl = await clinet.AddZakazkaAsync(zakazkaID);
            DateTime ct2 = DateTime.Now;
            Trace.WriteLine($"Doba trvani client.AddZakazkaAsync: {ct2.Subtract(ct1).TotalSeconds}");
            List<DilyPoziceEx> list = rl.Select(s => new DilyPoziceEx(s)).ToList();
            await AddDilyAsync(list);
        }

        private void btDeleteDil_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                MessageBoxResult.Yes)
            {
                HourGlass wait = new HourGlass();
                wait.Show(true);

                // The selected grid row is a DilyCeny, which is used here through its Dily base
                // type.
                Dily Sda = (Dily)dgSumar.SelectedItem;
                // Adding the line's own quantity times minus one brings it to zero, which removes it.
                AddDily(new List<Dily>() { Sda }, -1);
                
                Save();
                // AddDily already reloaded with this part's row selected; this second reload
                // leaves the first row selected.
                ReloadDataDilu();
                wait.Show(false);
            }
        }

        private void btDeleteSada_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                MessageBoxResult.Yes)
            {
                HourGlass wait = new HourGlass();
                wait.Show(true);
                SadyDilu2Objednavky sdou = (SadyDilu2Objednavky)dgSadyDilu.SelectedItem;
                // The set record is removed first; its parts are then subtracted below using the
                // stored count.
                sdolist.Remove(sdou);

                // Parts shared with other sets or jobs keep their remaining quantity; only lines
                // reaching zero or below disappear.
                AddSadaDilu(sdou.SadaDilu, -sdou.Pocet);

                Save();
                ReloadDataSadyDilu();
                wait.Show(false);
            }
        }

        private void btDeleteZak_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) ==
                MessageBoxResult.Yes)
            {
                HourGlass wait = new HourGlass();
                wait.Show(true);
                Zakazky zz = (Zakazky)dgZakazky.SelectedItem;
                // The job's parts are fetched again from the data layer and subtracted, so the
                // removal matches the job's current contents.
                DelZakazka(zz.ZakazkaID);
                zlist.Remove(zz);
                Save();
                ReloadDataZakazek();
                wait.Show(false);
            }
        }

        private void btEditDil_Click(object sender, RoutedEventArgs e)
        {
            DilyPocetSimplyWindow dpw = new DilyPocetSimplyWindow();
            dpw.Owner = this;
            // The dialog works on the selected line itself and hands a DilyCeny back in Dil.
            dpw.Dil = ((DilyCeny)dgSumar.SelectedItem);
            if (dpw.ShowDialog() == true)
            {
                HourGlass wait = new HourGlass();
                wait.Show(true);
                DilyCeny dil = dpw.Dil;
                // Sets the quantity absolutely rather than adding to it.
                EditDilMnozstvi(dil);

                Save();
                ReloadDataDilu(dil.DilID);
                wait.Show(false);
            }
        }

        private void btHledatDilSumare_Click(object sender, RoutedEventArgs e)
        {
            // Match indices are recomputed only when the text changed; otherwise the next click
            // moves on to the next match.
            if (find != tbHledatSumar.Text)
            {
                find = tbHledatSumar.Text;

                // Indices are taken from the grid's sorted order, the same order SelectedIndex
                // uses in Find.
                List<DilyCeny> dgvdd = dgSumar.ItemsSource.Cast<DilyCeny>().ToList();
                // Prefix match with string.StartsWith(string), which is case-sensitive and
                // culture-sensitive.
                List<DilyCeny> result = dgvdd.Where(v => v.Oznaceni.StartsWith(find)).ToList();

                findIndex = new List<int>();

                result.ForEach(d => { findIndex.Add(dgvdd.IndexOf(d)); });
            }

            Find(dgSumar);
        }

        private void CanExportObjednavky(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanObjednavkaAddDily(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanObjednavkaAddSadyDilu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanObjednavkaAddZakazky(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanObjednavkaGlobalAdd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CanTiskObjednavky(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Subtracts job positions from dlist. Parts not in the order are skipped because
        /// IndexOf(null) returns -1. Lines reaching zero or below are removed, and the rest are
        /// repriced without the discount dictionary.
        /// </summary>
        private void DelDily(List<DilyPoziceEx> list)
        {
            SelbeVanine ke = new SelbeVanine();
            list.ForEach(dil =>
            {
                DilyCeny found = dlist.FirstOrDefault(f => f.DilID.Equals(dil.Dil));

               int index = dlist.IndexOf(found);
               if (index > -1)
                {
                    ((Dily)dlist[index]).Mnozstvi -= dil.Mnozstvi;
                    if (((Dily)dlist[index]).Mnozstvi <= 0)
                    {
                        dlist[index].Mnozstvi = 0;
                        dlist.RemoveAt(index);
                    }
                    else
                    {
                        decimal nc = ke.GetNettoCena(((Dily)dlist[index]).DilID, ZakaznikID);
                        ((Dily)dlist[index]).Cena = nc;
                        dlist[index].CenaNetto = dlist[index].Mnozstvi.Value * nc;
                    }
                }
            });
            ReloadDataDilu();

        }

        private void DelZakazka(Guid zakazkaID)
        {
            SelbeVanine ke = new SelbeVanine();
            List<DilyPoziceEx> list = ke.GetDilyZakazkyList(zakazkaID);

            DelDily(list);
        }

        /// <summary>
        /// The part must already be in dlist; otherwise index is -1 and the indexer throws.
        /// </summary>
        private void EditDilMnozstvi(DilyCeny dil)
        {
            DilyCeny found = dlist.FirstOrDefault(f => f.DilID.Equals(dil.DilID));
            int index = dlist.IndexOf(found);
            ((Dily)dlist[index]).Mnozstvi = dil.Mnozstvi;
        }
        private void ExportObjednavkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HourGlass wait = new HourGlass();
            wait.Show(true);
            // Saves first so the export reads the stored order, not an older version.
            Save();

            SelbeVanine ke = new SelbeVanine();
            Objednavky o = ke.GetObjednavka(ObjednavkaID);

            ObjednavkyWindow.ExportObjednavky(o);
            wait.Show(false);
        }

        /// <summary>
        /// Moves the selection to the first match below the current row, wrapping to the first
        /// match. For example, matches [2, 5, 9]: from row 5 it goes to 9, from row 9 back to 2.
        /// With no matches it plays the exclamation sound.
        /// </summary>
        private void Find(DataGrid dgData)
        {
            int endrow = dgData.SelectedIndex;
            int i = 0;
            bool found = false;
            for (int j = 0; j < findIndex.Count; j++)
            {
                if (findIndex.ElementAt<int>(j) > endrow)
                {
                    found = true;
                    i = findIndex.ElementAt<int>(j);
                    break;
                }
            }
            if (!found && findIndex.Count > 0)
            {
                i = findIndex.ElementAt(0);
                found = true;
            }
            if (found)
            {
                dgData.SelectedIndex = i;
                dgData.ScrollIntoView(dgData.SelectedItem);
                dgData.Focus();
            }
            else
                SystemSounds.Exclamation.Play();
        }

        /// <summary>
        /// Fills the form and the three lists from the stored order. The order's customer must be
        /// in zklist, otherwise z is null and reading ZakaznikID throws.
        /// </summary>
        private void LoadDataForEdit(List<Zakaznici> zklist)
        {
            SelbeVanine ke = new SelbeVanine();
            Objednavky o = ke.GetObjednavka(ObjednavkaID);

            tbOznaceni.Text = o.Oznaceni;

            Zakaznici z = zklist.FirstOrDefault(f => f.ZakaznikID.Equals(o.Zakaznik));
            ucZakaznik.SelectedItem = z;
            ZakaznikID = z.ZakaznikID;

            tbOsoba.Text = CurrUser.Jmeno + " " + CurrUser.Prijmeni;
            tbDatumVytvoreni.Text = o.DatumVytvoreni.ToShortDateString();
            dtpTermin.Value = o.TerminDodani;

            lblCelkovePoradoveCislo.Content = o.PoradoveCislo;
            lblPoradoveCislo.Content = o.PoradoveCisloZakaznika;

            cbObjednaciMisto.SelectedValue = o.ObjednaciMisto;
            cbVolitelnyText.SelectedValue = o.VolitelnyText;
            cbDodaciMisto.SelectedValue = o.DodaciMisto;
            cbDoprava.SelectedValue = o.Doprava;
            tbPoznamka.Text = o.Poznamka;

            // Replaces the in-memory lists with the stored ones, discarding any unsaved local
            // changes.
            dlist = ke.GetDilyCenyObjednavkyList(ObjednavkaID);
            sdlist = ke.GetSadyDiluObjednavky2List(ObjednavkaID);
            sdolist = ke.GetSadyDiluObjednavkyList(ObjednavkaID);
            zlist = ke.GetZakazkyObjednavkyList(ObjednavkaID);

            // The customer cannot be changed once the order exists, since prices and sequence
            // numbers depend on it.
            ucZakaznik.IsEnabled = false;

            ReloadDataDilu();
            ReloadDataSadyDilu();
            ReloadDataZakazek();

            tabDily.Visibility = tabSadyDilu .Visibility= tabZakazky.Visibility =Visibility.Visible;
            okButton.Content = "_OK";
        }

        private async void ObjednavkaAddDilyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DilyListPocetWindow ListDilyPWindow = new DilyListPocetWindow();
            ListDilyPWindow.Owner = this;
            ListDilyPWindow.GetValueOnlyMode = true;
            ListDilyPWindow.MultipleSelectMode = true;
            ListDilyPWindow.ZakaznikID = this.ZakaznikID;
            if (ListDilyPWindow.ShowDialog() == true)
            {
                HourGlass wait = new HourGlass();
                wait.Show(true);

                SelbeVanine ke = new SelbeVanine();
                // Loads full part records for the chosen IDs off the UI thread.
                List<Dily> nl = await Task.Run(() => ke.GetDilyList(ListDilyPWindow.dlist.Select(s => s.Item1.DilID).ToList()));
                // Each part is merged with the count picked in the dialog (Item2); the lookup
                // assumes every returned part was among the selected ones.
                nl.ForEach(item => AddDily(new List<Dily>() { item }, (ListDilyPWindow.dlist.FirstOrDefault(f => f.Item1.DilID.Equals(item.DilID))).Item2));
                Save();
                wait.Show(false);
            }
        }

        private void ObjednavkaAddSadyDiluExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ObjednavkyEditSadyDiluWindow oesdw = new ObjednavkyEditSadyDiluWindow();
            oesdw.Owner = this;
            oesdw.ZakaznikID = ZakaznikID;
            if (oesdw.ShowDialog() == true)
            {
                HourGlass wait = new HourGlass();
                wait.Show(true);
                // Identifier of the new link record, generated on the client.
                Guid sduObje = Guid.NewGuid();

                // Pocet is narrowed to short for storage.
                sdolist.Add(new SadyDilu2Objednavky() { SadyDilu2ObjednavkyID = sduObje, Objednavka = this.ObjednavkaID, SadaDilu = oesdw.SadaDiluID, Pocet = (short)oesdw.Pocet });

                AddSadaDilu(oesdw.SadaDiluID, oesdw.Pocet);

                Save();
                ReloadDataSadyDilu();
                wait.Show(false);
            }
        }

        private async void ObjednavkaAddZakazkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ZakazkyListWindow ZakazkyListWindow = new ZakazkyListWindow();
            ZakazkyListWindow.ZakaznikID = this.ZakaznikID;
            ZakazkyListWindow.Owner = this;

            if (ZakazkyListWindow.ShowDialog() == true)
            {
                HourGlass wait = new HourGlass();
                wait.Show(true);

                DateTime ct1 = DateTime.Now;
                // Jobs are fetched one after another; each job is appended to zlist before its
                // parts are merged.
                foreach (Zakazky z in ZakazkyListWindow.Zakazky)
                {
                    zlist.Add(z);
                   await  AddZakazkaRemoteAsync(z.ZakazkaID);
                }
                DateTime ct2 = DateTime.Now;
                Trace.WriteLine($"Doba trvani  ObjednavkaAddZakazkyExecuted: {ct2.Subtract(ct1).TotalSeconds}");


                Save();
                ReloadDataZakazek();
                wait.Show(false);
            }
        }

        private void ObjednavkaGlobalAddExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Dispatches the shared add command to the command of the visible tab; the general tab
            // and a missing selection do nothing.
            switch (((TabItem)Tabs.SelectedItem)?.Name)
            {
                case "tabDily":
                    cmdObjednavkaAddDily.Command.Execute(null);
                    break;

                case "tabZakazky":
                    cmdObjednavkaAddZakazky.Command.Execute(null);
                    break;

                case "tabSadyDilu":
                    cmdObjednavkaAddSadyDilu.Command.Execute(null);
                    break;

                case "tabObecne":
                    break;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (TextBox tem in this.FindVisualChildren<TextBox>())
            {
                if (tem != null && tem.Text == "")
                {
                    if (tem.Name == "tbOznaceni")
                    {
                        tem.Focus();
                        return;
                    }
                }

                // The designation must pass IsValidFileName, since it is checked the same way as a
                // file name.
                if (tem.Name == "tbOznaceni" && !SelbeVanine.IsValidFileName(tem.Text))
                {
                    MessageBox.Show("Označení objednávky obsahuje nepřípustné znaky.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tem.Focus();
                    return;
                }
            }
            // On a new order Save returns false after creating it, so the window stays open in
            // edit mode instead of closing.
            if (Save())
            {
                this.DialogResult = true;
                this.Close();
            }
        }
        private void ReloadDataDilu()
        {
            // Clears the search state because the row indices refer to the previous grid contents.
            find = String.Empty;
            findIndex.Clear();
            // Setting null first makes the grid drop its old view before the re-sorted list is
            // bound.
            dgSumar.ItemsSource = null;

            dgSumar.ItemsSource = dlist.OrderBy(o => o.Oznaceni);
            btDeleteDil.IsEnabled = (dlist.Count > 0);
            btEditDil.IsEnabled = (dlist.Count > 0);
            if (dlist.Count > 0)
                dgSumar.SelectedIndex = 0;
            if (dgSumar.SelectedItem != null)
                dgSumar.ScrollIntoView(dgSumar.SelectedItem);
            dgSumar.Focus();
        }

        /// <summary>
        /// Same as ReloadDataDilu but selects the row of part ID in the sorted order; if ID is
        /// missing, the first row is selected.
        /// </summary>
        private void ReloadDataDilu(Guid ID)
        {
            find = String.Empty;
            findIndex.Clear();
            int index = 0;
            dgSumar.ItemsSource = null;
            dgSumar.ItemsSource = dlist.OrderBy(o => o.Oznaceni);
            btDeleteDil.IsEnabled = (dlist.Count > 0);
            btEditDil.IsEnabled = (dlist.Count > 0);
            if (dlist.Count > 0)
            {
                index = dgSumar.ItemsSource.Cast<DilyCeny>().ToList().FindIndex(f => f.DilID == ID);
                dgSumar.SelectedIndex = (index > -1) ? index : 0;
            }
            if (dgSumar.SelectedItem != null)
                dgSumar.ScrollIntoView(dgSumar.SelectedItem);
            dgSumar.Focus();
        }
        private void ReloadDataSadyDilu()
        {
            SelbeVanine ke = new SelbeVanine();
            // Supplies the list of the customer's sets that the set column of the grid takes its
            // values from.
            List<SadyDilu> sadyDiluList = ke.GetSadyDiluAllList(ZakaznikID);
            dgSadyDilu_SadaDiluColumn.ItemsSource = sadyDiluList;

            dgSadyDilu.ItemsSource = null;
            dgSadyDilu.ItemsSource = sdolist;
            btDeleteSada.IsEnabled = (sdolist.Count > 0);
            cbFilterSadaDilu.IsEnabled = (sdolist.Count > 0);
            if (sdolist.Count > 0)
                dgSadyDilu.SelectedIndex = 0;
            dgSadyDilu.Focus();
        }
        private void ReloadDataZakazek()
        {
            dgZakazky.ItemsSource = null;
            dgZakazky.ItemsSource = zlist;
            btDeleteZak.IsEnabled = (zlist.Count > 0);
            if (zlist.Count > 0)
                dgZakazky.SelectedIndex = 0;
            dgZakazky.Focus();
        }

        private void TiskObjednavkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            HourGlass wait = new HourGlass();
            wait.Show(true);
            Save();
            ExportEngine Export = new ExportEngine();
            Export.ExportDir = SeldaNor.Properties.Settings.Default.ExportDir;
            Export.Print(TypTiskSestavy.Objednavky, ObjednavkaID);
            wait.Show(false);
        }

        /// <summary>
        /// Loads the customer's delivery addresses and texts, including the general texts, sorted
        /// by Zkratka. Except on the first call in edit mode, it also applies the customer's
        /// default order settings and next per-customer sequence number. Skipping that first call
        /// keeps the stored values of an edited order.
        /// </summary>
        private void ucZakaznik_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Zakaznici z = (Zakaznici)ucZakaznik.SelectedItem;
            ZakaznikID = z.ZakaznikID;
            SelbeVanine ke = new SelbeVanine();
            cbDodaciMisto.ItemsSource = ke.GetAdresy(ZakaznikID);
            List<Texty> tl = ke.GetTextyList(ZakaznikID);
            List<Texty> tlx = ke.GetTextyList();
            tlx.AddRange(tl);
            tlx = tlx.OrderBy(o => o.Zkratka).ToList();
            cbVolitelnyText.ItemsSource = tlx;
            if (EditMode && FirstRun)
            {
                FirstRun = false;
            }
            else
            {
                DefaultPoziceZakazek2Zakaznici defv = ke.GetDefaultPoziceZakazek(ZakaznikID);
                cbObjednaciMisto.SelectedValue = defv.ObjednaciMisto;
                cbDodaciMisto.SelectedValue = defv.DodaciMisto;
                cbVolitelnyText.SelectedValue = defv.VolitelnyText;
                cbDoprava.SelectedValue = defv.Doprava;

                lblPoradoveCislo.Content = ke.GetObjednavkaPoradoveCislo(ZakaznikID);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only technical admins see the overall sequence number.
            dpCelkovePoradoveCislo.Visibility = UserManager.IsUserTechAdmin(CurrUser) ? Visibility.Visible : Visibility.Hidden;

            SelbeVanine ke = new SelbeVanine();

            List<Zakaznici> Zakaznici = ke.GetZakazniciDefaultNotEmptyList(CurrUser.UzivatelID);
            ucZakaznik.Data = Zakaznici.ToArray();
            ucZakaznik.DisplayDataName = "Nazev";
            ucZakaznik.DataIndex = "CisloOdberatele";

            cbObjednaciMisto.ItemsSource = ke.GetObjednaciMistaList();
            cbDoprava.ItemsSource = ke.GetDopravyList();

            if (EditMode)
            {
                LoadDataForEdit(Zakaznici);
            }
            else
            {
                tbOsoba.Text = CurrUser.Jmeno + " " + CurrUser.Prijmeni;
                tbDatumVytvoreni.Text = DateTime.Now.ToShortDateString();
                // A new order defaults to delivery two days from now.
                dtpTermin.Value = DateTime.Now.AddDays(2);

                lblCelkovePoradoveCislo.Content = ke.GetObjednavkaPoradoveCislo();
                // Part, set and job tabs stay hidden until the first Save creates the order.
                tabDily.Visibility = tabSadyDilu.Visibility= tabZakazky.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Stores the order and returns whether the caller may proceed. An empty designation or a
        /// duplicate designation for this customer returns false. On a new order it creates the
        /// record, reloads the form in edit mode and also returns false. The four combo boxes must
        /// have a selection, since their SelectedValue is unboxed to Guid.
        /// </summary>
        protected bool Save()
        {
            bool ret = true;

            foreach (TextBox tem in this.FindVisualChildren<TextBox>())
            {
                if (tem != null && tem.Text == "")
                {
                    if (tem.Name == "tbOznaceni")
                    {
                        tem.Focus();
                        return false;
                    }
                }
            }

            string tbOznaceni = this.tbOznaceni.Text;
            if (!EditMode)
            {
                if (SelbeVanine.ExistsObjednavkaOznaceni(ZakaznikID, tbOznaceni))
                {
                    MessageBox.Show("Označení objednávky již existuje. Zadejte jiné označení.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    ret = false;
                }
                else
                {
                    SelbeVanine ke = new SelbeVanine();
                    // The per-customer sequence number is parsed from the label text set in
                    // ucZakaznik_SelectionChanged.
                    ObjednavkaID = ke.AddObjednavka(ZakaznikID, tbOznaceni, int.Parse(lblPoradoveCislo.Content.ToString()), DateTime.Now, dtpTermin.Value, (Guid)cbObjednaciMisto.SelectedValue, (Guid)cbDodaciMisto.SelectedValue
                        , (Guid)cbDoprava.SelectedValue, CurrUser.UzivatelID, (Guid)cbVolitelnyText.SelectedValue, tbPoznamka.Text);
                    EditMode = true;
                    List<Zakaznici> Zakaznici = ke.GetZakazniciDefaultNotEmptyList(CurrUser.UzivatelID);
                    LoadDataForEdit(Zakaznici);
                    // Once the order exists, the cancel button is hidden.
                    cancelButton.Visibility = Visibility.Collapsed;
                    ret = false;
                }
            }
            else
            {
                // In edit mode the current order is excluded from the duplicate check.
                if (SelbeVanine.ExistsObjednavkaOznaceni(ZakaznikID, tbOznaceni, ObjednavkaID))
                {
                    MessageBox.Show("Označení objednávky již existuje. Zadejte jiné označení.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    ret = false;
                }
                else
                {
                    SelbeVanine ke = new SelbeVanine();
                    // Sends the header together with the whole part, job and set lists in one
                    // call.
                    this.ObjednavkaID = ke.EditObjednavka(ObjednavkaID, ZakaznikID, tbOznaceni, dtpTermin.Value, (Guid)cbObjednaciMisto.SelectedValue, (Guid)cbDodaciMisto.SelectedValue
                        , (Guid)cbDoprava.SelectedValue, CurrUser.UzivatelID, (Guid)cbVolitelnyText.SelectedValue, tbPoznamka.Text, dlist, zlist, sdolist);

                }
            }
            return ret;
        }
    }
}
