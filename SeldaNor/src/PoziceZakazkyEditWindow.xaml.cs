/*
 * A dialog for adding or editing an order position. On load it fills its lists from SelbeVanine,
 * using the customer's own lists where they exist, and then displays one PoziceZakazkyStore: the
 * customer's defaults for a new position, or the stored position in edit mode, with technical
 * changes laid over it when AllowVlastnost is set. Each selection of a finished assembly rebuilds
 * one tab and one KridloEdit per group, and it uses the loaded position's values only on that
 * first selection. The limit, property, mandrel and handle dialogs change local state that Uloz
 * later gathers through NactiPozici. Uloz then adds the position or writes it back and sends it to
 * ComputeEng.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ComputeEngine;
using MelraTo;
using SelbeVan;
using SeldaNor.DataEng;
using SeldaNor.ViewModels;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for PoziceZakazkyEditWindow.xaml
    /// Přidání a editace pozice zakázky: hotová sestava, její křídla s rozměry (KridloEdit),
    /// vlastnosti, dorny a kliky křídel.
    /// </summary>
    public partial class PoziceZakazkyEditWindow : Window
    {
        /// <summary>
        /// Vstupy od volajícího (ZakazkyWindow) drží view model.
        /// </summary>
        public PoziceZakazkyEditViewModel ViewModel { get; } = new PoziceZakazkyEditViewModel();
        /// <summary>
        /// These properties forward to ViewModel, so the caller must set them before the window
        /// loads, because Window_Loaded reads them. AllowVlastnost also switches on the technician
        /// behaviour: loading technical changes, editing group limits and saving through
        /// EditPoziceZakazkyTech.
        /// </summary>
        public bool AllowVlastnost { get => ViewModel.AllowVlastnost; set => ViewModel.AllowVlastnost = value; }
        public CEngine ComputeEng { get => ViewModel.ComputeEng; set => ViewModel.ComputeEng = value; }
        public string OznaceniPozice { get => ViewModel.OznaceniPozice; set => ViewModel.OznaceniPozice = value; }
        public Guid PoziceZakazky { get => ViewModel.PoziceZakazky; set => ViewModel.PoziceZakazky = value; }
        public Guid ProfilovySystem { get => ViewModel.ProfilovySystem; set => ViewModel.ProfilovySystem = value; }
        public Guid Zakazka { get => ViewModel.Zakazka; set => ViewModel.Zakazka = value; }
        public Guid Zakaznik { get => ViewModel.Zakaznik; set => ViewModel.Zakaznik = value; }
        /// <summary>
        /// Chooses between the stored position and the customer defaults on load, and between
        /// editing and adding on save. DalsiPoziceZakazkyExecuted resets it to false.
        /// </summary>
        public bool EditMode { get; set; }
        /// <summary>
        /// Pozice uložené v tomto okně jako nové (OK a Další pozice). Volající je přepočítá i tehdy,
        /// když okno zavře Storno.
        /// </summary>
        public List<PoziceZakazka> pridanePoziceList { get; set; }

        private SelbeVanine ke = new SelbeVanine();
        private List<HotovaSestava> hsList;
        /// <summary>
        /// The full record of the selected assembly, loaded in ucHotovaSestava_SelectionChanged.
        /// While it is null, NactiPozici fails and the next-position command is disabled.
        /// </summary>
        private HotovaSestava hs;
        /// <summary>
        /// skupiny, kridla and the tabs in tcKridla share one index. Each limits button carries
        /// that index in its Tag.
        /// </summary>
        private List<Skupina> skupiny = new List<Skupina>();
        private List<KridloEdit> kridla = new List<KridloEdit>();
        private List<PoziceZakazekKliky> kliky = new List<PoziceZakazekKliky>();
        /// <summary>
        /// kliky and dorny start empty and are replaced only by their dialogs. Entries in dorny
        /// number wings from 1.
        /// </summary>
        private List<PoziceZakazekDorny> dorny = new List<PoziceZakazekDorny>();
        /// <summary>
        /// Null until Zobraz or the properties dialog sets it. It is saved as it stands.
        /// </summary>
        private List<HodnotaHotovychSestav> vlastnosti;
        /// <summary>
        /// Uložený stav pozice; technická editace zapisuje jen rozdíly proti němu.
        /// </summary>
        private PoziceZakazkyStore origPozice;
        /// <summary>
        /// Rozměry a klika, které se nastaví, až se načtou křídla vybrané hotové sestavy.
        /// </summary>
        private PoziceZakazkyStore nactenaPozice;

        public PoziceZakazkyEditWindow()
        {
            InitializeComponent();
            // Created once per window, so every save made through the next-position command adds
            // to the same list.
            pridanePoziceList = new List<PoziceZakazka>();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The lists are filled before Zobraz selects items by value, so those selections have
            // items to match.
            cbOtvirani.ItemsSource = ke.GetOtviraniList();
            cbDorn.ItemsSource = ke.GetPovoleneDorny(Zakaznik);
            cbBarva.ItemsSource = ke.ExistPovoleneBarvy(Zakaznik) ? ke.GetPovoleneBarvy(Zakaznik) : ke.GetBarvyList();
            // Uses the customer's permitted assemblies for this order when any exist, otherwise
            // the full assembly list.
            hsList = ke.ExistPovoleneHotoveSestavy(Zakaznik) ? ke.GetPovoleneHotoveSestavyList(Zakaznik, Zakazka) : ke.GetHotoveSestavyList();
            // Giving the selector its data lets it select an assembly, which raises
            // ucHotovaSestava_SelectionChanged and builds the wing tabs.
            ucHotovaSestava.Data = hsList.ToArray();
            ucHotovaSestava.DisplayDataName = "HNazev";
            ucHotovaSestava.DataIndex = "HOznaceni";
            btVlastnost.IsEnabled = AllowVlastnost;

            if (EditMode)
            {
                // Kliky a dorny křídel začínají prázdné, takže se uloží klika a dorn pozice z okna;
                // uložené hodnoty křídel si načtou okna Kliky křídel a Dorny křídel sama.
                origPozice = UlozenaPozice();
                // Technik vidí pozici i s dříve zapsanými technickými změnami (rozměry je v ní
                // má už GetPoziceZakazkyStore).
                if (AllowVlastnost)
                {
                    // origPozice keeps the stored state, and nactenaPozice is the same store with
                    // technical changes overlaid. NovaData compares the two to show original
                    // dimension values next to the changed ones.
                    nactenaPozice = ke.GetPoziceZakazkyStore(PoziceZakazky, Zakazka);
                    PridejTechZmeny(nactenaPozice);
                }
                else
                    nactenaPozice = UlozenaPozice();
            }
            else
                nactenaPozice = VychoziPozice();
            // Null only for a new position whose customer has no default position.
            if (nactenaPozice != null)
                Zobraz(nactenaPozice);
            else
            {
                // Bez výchozích hodnot zákazníka se vyberou první položky seznamů.
                tbOznaceni.Text = OznaceniPozice;
                // Only the first item of each list is selected. No assembly is chosen, so no wing
                // tabs exist until the user picks one.
                cbOtvirani.SelectedIndex = cbDorn.SelectedIndex = cbBarva.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Nová pozice s výchozími hodnotami zákazníka; null, když je zákazník nemá.
        /// </summary>
        private PoziceZakazkyStore VychoziPozice()
        {
            DefaultPoziceZakazek2Zakaznici dpz = ke.GetDefaultPoziceZakazek(Zakaznik);
            if (dpz == null)
                return null;
            // The designation comes from the caller. The assembly and opening hold only their IDs,
            // which is all that Zobraz needs to select them.
            PoziceZakazkyStore pz = new PoziceZakazkyStore() { Oznaceni = OznaceniPozice };
            pz.HotSestava = new HotovaSestava() { HSestavaID = dpz.HotovaSestava };
            pz.Otvirani = new Otvirani() { OtviraniID = dpz.Otvirani };
            pz.SmerOtvirani = dpz.SmerOtvirani;
            pz.Mnozstvi = dpz.Mnozstvi;
            pz.Dorn = dpz.Dorn;
            pz.Barva = dpz.Barva;
            pz.Zamykatelny = dpz.Zamykatelny;
            pz.Krytky = dpz.Krytky;
            pz.Klika = dpz.Klika;
            pz.KlikaID = dpz.KlikaID;
            return pz;
        }

        /// <summary>
        /// Pozice, jak je uložena: hlavička a zadané rozměry křídel, bez technických změn.
        /// </summary>
        private PoziceZakazkyStore UlozenaPozice()
        {
            // Each stored dimension row becomes a list of eight values and is written into the
            // wing with the same index. pz.Kridla must therefore have at least as many entries as
            // there are rows.
            PoziceZakazkyStore pz = ke.GetPoziceZakazkyStore(PoziceZakazky, Zakazka);
            List<RozmeryPoziceZakazek> rozmery = ke.GetRozmeryPoziceZakazek(PoziceZakazky);
            for (int i = 0; i < rozmery.Count; i++)
                NastavRozmery(pz.Kridla[i], ke.RozmeryPoziceZakazekToList(rozmery[i]));
            return pz;
        }

        /// <summary>
        /// Přepíše hodnoty pozice technickými změnami (vstupy 2001..2012).
        /// </summary>
        private void PridejTechZmeny(PoziceZakazkyStore pz)
        {
            // The changes are applied in the order they come, so a later entry with the same key
            // wins. Keys without a case are ignored. Keys 2001 and 2003 are resolved to records
            // through ke, and the others are assigned directly.
            foreach (var zmena in ke.GetPoziceZakazkyTech(PoziceZakazky))
            {
                switch (zmena.Key)
                {
                    case 2001: pz.HotSestava = ke.GetHotovaSestava(zmena.Value); break;
                    case 2003: pz.Otvirani = ke.GetOtvirani(zmena.Value); break;
                    case 2004: pz.SmerOtvirani = zmena.Value; break;
                    case 2005: pz.Mnozstvi = zmena.Value; break;
                    case 2006: pz.Dorn = zmena.Value; break;
                    case 2007: pz.Barva = zmena.Value; break;
                    case 2008: pz.Zamykatelny = zmena.Value; break;
                    case 2009: pz.Krytky = zmena.Value; break;
                    case 2010: pz.Klika = zmena.Value; break;
                    case 2011: pz.Poznamka = zmena.Value; break;
                    case 2012: pz.KlikaID = zmena.Value; break;
                }
            }
        }

        private void Zobraz(PoziceZakazkyStore pz)
        {
            tbOznaceni.Text = pz.Oznaceni;
            tbPoznamka.Text = pz.Poznamka;
            // Matches by ID within hsList. If the stored assembly is not in that list,
            // FirstOrDefault yields null and no assembly is selected.
            ucHotovaSestava.SelectedItem = hsList.FirstOrDefault(f => f.HSestavaID.Equals(pz.HotSestava.HSestavaID));
            cbOtvirani.SelectedValue = pz.Otvirani.OtviraniID;
            // SmerOtvirani je index pevných položek: 0 Levé, 1 Pravé.
            cbSmerOtvirani.SelectedIndex = pz.SmerOtvirani;
            // The numeric control takes a short, so Mnozstvi is narrowed here.
            sudMnozstvi.Value = (short)pz.Mnozstvi;
            cbDorn.SelectedValue = pz.Dorn;
            cbBarva.SelectedValue = pz.Barva;
            chbZamykatelny.IsChecked = pz.Zamykatelny;
            chbKrytky.IsChecked = pz.Krytky;
            chbKlika.IsChecked = pz.Klika;
            // Keeps the store's property list, which may be null, for the properties dialog and
            // for saving.
            vlastnosti = pz.VlastnostiHotovychSestav;
        }

        /// <summary>
        /// ExtCBSelector vybere hotovou sestavu při načtení a při každé změně; načtou se její křídla.
        /// </summary>
        private void ucHotovaSestava_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection leaves hs and the existing tabs untouched.
            HotovaSestava vybrana = (HotovaSestava)ucHotovaSestava.SelectedItem;
            if (vybrana == null)
                return;
            hs = ke.GetHotovaSestava(vybrana.HSestavaID);
            skupiny = ke.GetSkupinyListByPoradiKridla(hs.SestavaID, Zakaznik);
            btKlika.IsEnabled = btDorn.IsEnabled = ke.HasSestavyKlika(hs.SestavaID);
            cbKlika.ItemsSource = ke.GetKlikySestavy(hs.SestavaID);
            // The loaded position's handle is used unless there is no loaded position or its
            // KlikaID is empty, in which case the assembly's default for this customer is used.
            // For example, customer defaults with an empty KlikaID get the assembly default.
            Guid klika = (nactenaPozice == null || nactenaPozice.KlikaID.Equals(Guid.Empty)) ? ke.GetKlikySestavyDefault(hs.SestavaID, Zakaznik) : nactenaPozice.KlikaID;
            cbKlika.SelectedValue = klika;

            // Reselecting an assembly discards every wing editor, so dimensions typed for the
            // previous assembly are lost.
            tcKridla.Items.Clear();
            kridla.Clear();
            for (int i = 0; i < skupiny.Count; i++)
            {
                KridloEdit kridlo = new KridloEdit() { Nazev = skupiny[i].Nazev };
                // Uložená pozice dává hodnoty rozměrů; u technika zůstane původní hodnota vidět.
                List<double> hodnoty = nactenaPozice == null ? null : Rozmery(nactenaPozice.Kridla[i]);
                // puvodni exists only when both stores exist, which means edit mode on the first
                // selection. In that case hodnoty is also non-null.
                List<double> puvodni = (origPozice == null || nactenaPozice == null) ? null : Rozmery(origPozice.Kridla[i]);
                kridlo.Data = NovaData(skupiny[i], hodnoty, puvodni);
                // Tag = i lets btMeze_Click find the wing and group behind the clicked button.
                Button btMeze = new Button() { Content = "Mezní rozměry", Tag = i, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(2) };
                btMeze.Click += btMeze_Click;
                DockPanel dp = new DockPanel();
                DockPanel.SetDock(btMeze, Dock.Bottom);
                dp.Children.Add(btMeze);
                dp.Children.Add(kridlo);
                tcKridla.Items.Add(new TabItem() { Header = skupiny[i].Nazev, Content = dp });
                kridla.Add(kridlo);
            }
            tcKridla.SelectedIndex = 0;
            // Cleared so that later assembly changes start from shape defaults and the default
            // handle. The loaded values apply to the first selection only.
            nactenaPozice = null;
            // The new editors have no mandrel yet, so one is assigned to each.
            NastavDornyKridel();
        }

        /// <summary>
        /// Data pro KridloEdit: tvar skupiny s aliasy rozměrů, meze skupiny (bez meze NaN, jak je
        /// zapisuje MezniRozmery) a hodnoty rozměrů.
        /// </summary>
        private KridloEditData NovaData(Skupina skupina, List<double> hodnoty, List<double> puvodni)
        {
            // The shape is found by the group's shape ID. meze must be ordered like tvar.Rozmery
            // and have at least as many entries.
            Guid? tvarID = ke.GetSkupiny(skupina.SkupinaID).Tvar;
            Tvar tvar = ke.GetTvarAliasy(InternalDataEng.GetTvaryList()).FirstOrDefault(t => t.ID == tvarID);
            List<TvaryLimitRozmery> meze = ke.GetLimitRozmery(skupina.SkupinaID);
            KridloEditData data = new KridloEditData(tvar) { Skupina = skupina.SkupinaID, SkupinaNazev = skupina.Nazev };
            for (int i = 0; i < tvar.Rozmery.Count; i++)
            {
                Rozmer r = tvar.Rozmery[i];
                data.Rozmery[i] = new KERozmer(r.Nazev, r.Zadany, r.Vypocitany)
                {
                    Alias = r.Alias,
                    Hodnota = hodnoty == null ? r.Hodnota : hodnoty[i],
                    MinHodnota = (double?)meze[i].MinHodnota ?? double.NaN,
                    MaxHodnota = (double?)meze[i].MaxHodnota ?? double.NaN,
                    OrigHodnota = (puvodni != null && puvodni[i] != hodnoty[i]) ? puvodni[i] : -1.0
                };
            }
            // Runs once all dimensions are filled in.
            data.PrepData();
            return data;
        }

        /// <summary>
        /// Dorn křídla je jeho vlastní (Dorny křídel), jinak dorn pozice.
        /// </summary>
        private void NastavDornyKridel()
        {
            for (int i = 0; i < kridla.Count; i++)
            {
                // Wing numbers in dorny start at 1, so an entry with Kridlo 2 applies to
                // kridla[1]. A wing without its own entry takes the position's mandrel, or
                // Guid.Empty when none is selected.
                PoziceZakazekDorny dornKridla = dorny.FirstOrDefault(f => f.Kridlo == i + 1);
                Guid dorn = dornKridla != null ? dornKridla.Dorn : (Guid)(cbDorn.SelectedValue ?? Guid.Empty);
                kridla[i].Dorn = ke.GetDorn(dorn);
            }
        }

        private void cbDorn_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the position's mandrel only affects wings that have no entry of their own
            // in dorny.
            NastavDornyKridel();
        }

        private void btMeze_Click(object sender, RoutedEventArgs e)
        {
            int i = (int)((Button)sender).Tag;
            MezniRozmeryWindow dlg = new MezniRozmeryWindow();
            dlg.Owner = this;
            // Stores the editor's current values into Data before the copy, so the dialog sees
            // them. Passing a deep copy means that cancelling leaves the editor as it was.
            kridla[i].CheckAndStoreData(false);
            dlg.Data = kridla[i].Data.DeepCopy();
            dlg.LimitRozmery = ke.GetLimitRozmery(skupiny[i].SkupinaID);
            // Meze skupiny mění jen technik; ostatní je vidí.
            dlg.ViewOnly = !AllowVlastnost;
            if (dlg.ShowDialog() == true)
            {
                // On OK the group's limits are written at once, before and independently of saving
                // the position, and the dialog's data then replaces the editor's data.
                ke.EditSkupinaTvaryLimitRozmery(skupiny[i].SkupinaID, dlg.LimitRozmery);
                dlg.Data.PrepData();
                kridla[i].Data = dlg.Data;
                kridla[i].ReloadAll();
            }
        }

        private void btVlastnost_Click(object sender, RoutedEventArgs e)
        {
            PoziceZakazkyVlastnostiEditWindow dlg = new PoziceZakazkyVlastnostiEditWindow();
            dlg.Owner = this;
            dlg.HotoveSestavyID = hs.HSestavaID;
            dlg.ZakaznikID = Zakaznik;
            // Existing values are handed over only when present. They are replaced only when the
            // dialog closes with OK.
            if (vlastnosti != null)
                dlg.HodnotyHotovychSestav = vlastnosti;
            if (dlg.ShowDialog() == true)
                vlastnosti = dlg.HodnotyHotovychSestav;
        }

        private void btDorn_Click(object sender, RoutedEventArgs e)
        {
            DornyKridlaWindow dlg = new DornyKridlaWindow();
            dlg.Owner = this;
            dlg.ZakaznikID = Zakaznik;
            dlg.SestavaID = hs.SestavaID;
            dlg.PocetKridel = kridla.Count;
            dlg.PoziceZakazky = PoziceZakazky;
            // The position's mandrel is given as the default for wings that have no mandrel of
            // their own.
            dlg.DefaultDorn = (Guid)(cbDorn.SelectedValue ?? Guid.Empty);
            dlg.dlist = dorny;
            if (dlg.ShowDialog() == true)
            {
                // The returned list replaces dorny, and every wing's mandrel is recomputed from
                // it.
                dorny = dlg.dlist;
                NastavDornyKridel();
            }
        }

        private void btKlika_Click(object sender, RoutedEventArgs e)
        {
            KlikyKridlaWindow dlg = new KlikyKridlaWindow();
            dlg.Owner = this;
            dlg.ZakaznikID = Zakaznik;
            dlg.SestavaID = hs.SestavaID;
            dlg.PocetKridel = kridla.Count;
            dlg.PoziceZakazky = PoziceZakazky;
            dlg.klist = kliky;
            if (dlg.ShowDialog() == true)
                kliky = dlg.klist;
        }

        /// <summary>
        /// Sestaví pozici z okna. False, když chybí hotová sestava nebo je rozměr mimo meze.
        /// </summary>
        private bool NactiPozici(out PoziceZakazkyStore pz)
        {
            pz = new PoziceZakazkyStore();
            // The header is valid only with an assembly, an opening, a mandrel and a colour
            // selected.
            bool ok = hs != null && cbOtvirani.SelectedItem != null && cbDorn.SelectedValue != null && cbBarva.SelectedValue != null;
            // &= does not stop early, so every wing is checked and stores its data even after one
            // fails. Each wing also shows its computed dimensions.
            kridla.ForEach(k => { ok &= k.CheckAndStoreData(); k.DisplayVypocteneRozmery(); });
            if (!ok)
            {
                MessageBox.Show("Vyberte hotovou sestavu, otvírání, dorn a barvu a zadejte rozměry v mezích.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            // Guid.Empty for a new position; Uloz replaces it with the ID returned by
            // AddPoziceZakazky.
            pz.PoziceID = PoziceZakazky;
            pz.Oznaceni = tbOznaceni.Text;
            pz.Poznamka = tbPoznamka.Text;
            pz.Zakaznik = Zakaznik;
            pz.ProfilovySystem = ProfilovySystem;
            pz.HotSestava = hs;
            pz.TypSestavy = hs.TypSestavyID;
            pz.Otvirani = (Otvirani)cbOtvirani.SelectedItem;
            pz.SmerOtvirani = (short)cbSmerOtvirani.SelectedIndex;
            // An empty quantity field saves as 1.
            pz.Mnozstvi = sudMnozstvi.Value ?? 1;
            pz.Dorn = (Guid)cbDorn.SelectedValue;
            pz.Barva = (Guid)cbBarva.SelectedValue;
            pz.Zamykatelny = chbZamykatelny.IsChecked == true;
            pz.Krytky = chbKrytky.IsChecked == true;
            pz.Klika = chbKlika.IsChecked == true;
            // The handle ID is kept only when the handle box is checked and a handle is selected;
            // otherwise it is Guid.Empty.
            pz.KlikaID = (pz.Klika && cbKlika.SelectedValue != null) ? (Guid)cbKlika.SelectedValue : Guid.Empty;
            pz.VlastnostiHotovychSestav = vlastnosti;
            for (int i = 0; i < kridla.Count; i++)
            {
                NastavRozmery(pz.Kridla[i], kridla[i].Data.Rozmery.Select(s => s.Hodnota).ToList());
                pz.Kridla[i].Dorn = kridla[i].Dorn;
                // Each wing's opening is derived from the position's opening, the assembly's
                // Zalamovani value and the wing number, which counts from 1.
                pz.Kridla[i].Otvirani = SelbeVanine.GetOtvirani(pz.Otvirani, hs.Zalamovani, (short)(i + 1));
            }
            return true;
        }

        /// <summary>
        /// Uloží pozici: novou přidá (volající ji přepočítá), upravenou zapíše a zařadí k přepočtu.
        /// Technik zapisuje úpravy jako technické změny proti uloženému stavu.
        /// </summary>
        private bool Uloz()
        {
            PoziceZakazkyStore pz;
            if (!NactiPozici(out pz))
                return false;
            if (EditMode)
            {
                // The technician path passes origPozice so that only the differences from the
                // stored state are written. The other path writes the position directly.
                if (AllowVlastnost)
                    ke.EditPoziceZakazkyTech(pz, origPozice, kliky, dorny);
                else
                    ke.EditPoziceZakazky(pz, kliky, dorny);
                // Edited positions are recomputed here. New positions are left to the caller
                // through pridanePoziceList.
                ComputeEng.Go(new DataParam() { Pozice = pz, ZakazkaID = Zakazka });
            }
            else
            {
                pz.PoziceID = ke.AddPoziceZakazky(Zakazka, pz, kliky, dorny);
                pridanePoziceList.Add(new PoziceZakazka() { PoziceID = pz.PoziceID, ZakazkaID = Zakazka });
            }
            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (Uloz())
            {
                DialogResult = true;
                Close();
            }
        }

        private void CanDalsiPoziceZakazky(object sender, CanExecuteRoutedEventArgs e)
        {
            // The next-position command is available only once an assembly has been loaded.
            e.CanExecute = hs != null;
        }

        /// <summary>
        /// Uloží pozici a pokračuje novou pozicí se stejnými hodnotami a dalším označením.
        /// </summary>
        private void DalsiPoziceZakazkyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!Uloz())
                return;
            // After a successful save the window switches to add mode with an empty ID and the
            // next free designation. Every other field, wing, handle, mandrel and property is
            // kept, so the next save adds a copy.
            EditMode = false;
            PoziceZakazky = Guid.Empty;
            OznaceniPozice = ZakazkyWindow.GetMaxNumOznaceniPozice(Zakazka);
            tbOznaceni.Text = OznaceniPozice;
        }

        private static List<double> Rozmery(PoziceZakazkySkupina k)
        {
            // The eight fixed fields map to indices 0 to 7, matching the shape dimension indices
            // used in NovaData.
            return new List<double>() { k.Rozmer1, k.Rozmer2, k.Rozmer3, k.Rozmer4, k.Rozmer5, k.Rozmer6, k.Rozmer7, k.Rozmer8 };
        }

        private static void NastavRozmery(PoziceZakazkySkupina k, List<double> r)
        {
            // r must have at least eight entries. In NactiPozici it comes from the editor's
            // Data.Rozmery.
            k.Rozmer1 = r[0]; k.Rozmer2 = r[1]; k.Rozmer3 = r[2]; k.Rozmer4 = r[3];
            k.Rozmer5 = r[4]; k.Rozmer6 = r[5]; k.Rozmer7 = r[6]; k.Rozmer8 = r[7];
        }
    }
}
