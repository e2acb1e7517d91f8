/*
 * A WPF dialog that creates a customer or edits an existing one. It also manages the customer's
 * addresses, users, discount groups, net prices, texts, part sets, favourite parts, allowed
 * catalogue items and default order values. The caller sets EditMode, ZakaznikID and the two
 * permission flags before the window loads. Window_Loaded then fills the model zak and the
 * observable collections bound to the grids from the SelbeVanine data layer. The add, edit and
 * delete handlers open child dialogs, keep zak's lists and the grid collections in step by ID, and
 * call ReloadData to reset button states. okButton_Click checks the form and hands everything to
 * AddZakaznik or EditZakaznik, but imports, part sets, text deletion and favourites call the data
 * layer at once.
 */
using SelbeVan;
using MelraTo;
using Microsoft.Win32;
using Bralarex.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using WPFUtils;
using static SelbeVan.SelbeVanine;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for ZakazniciEditWindow.xaml
    /// </summary>
    public partial class ZakazniciEditWindow : Window
    {
        /// <summary>
        /// Text of the last search in btOPolozkyHledat_Click. While the search box still holds the
        /// same text, the stored hit indices are reused rather than recomputed.
        /// </summary>
        protected string find { get; set; }
        /// <summary>
        /// Row indices, in list order, of the favourite parts whose Oznaceni starts with find. Each
        /// search click moves the grid selection to the next of these.
        /// </summary>
        private List<int> findIndex = new List<int>();
        /// <summary>
        /// Set by the caller before loading. True loads customer ZakaznikID with its stored
        /// defaults. False starts an empty customer that okButton_Click adds as new.
        /// </summary>
        public bool EditMode = false;
        /// <summary>
        /// Customer key used by every data-layer call in this window. Guid.Empty makes LoadSadyDilu
        /// and LoadOblibenePolozky show empty lists without querying.
        /// </summary>
        public Guid ZakaznikID { get; set; }
        /// <summary>
        /// Model sent to AddZakaznik or EditZakaznik. The handlers keep its Adresy, Uzivatele and
        /// RabatoveSkupiny lists matched to the grid collections, locating entries by their IDs.
        /// </summary>
        public Zakaznik zak { get; protected set; }
        /// <summary>
        /// Grid source for dgAdresy. In edit mode it holds copies of the loaded rows, not the
        /// objects inside zak.Adresy, so handlers find the zak entry by AdresaID.
        /// </summary>
        private ObservableCollection<Adresa> alist { get; set; }
        /// <summary>
        /// Grid source for dgUzivatele. In edit mode it holds copies, and handlers find the
        /// matching zak.Uzivatele entry by UzivatelID.
        /// </summary>
        private ObservableCollection<Uzivatel> ulist { get; set; }
        /// <summary>
        /// Grid source for dgRabaty. Several handlers replace it with a new collection and rebind
        /// the grid, so a reference taken earlier may no longer be the one on screen.
        /// </summary>
        private ObservableCollection<RabatovaSkupinaZakaznik> rlist { get; set; }
        /// <summary>
        /// Net prices are kept only here, not in zak; okButton_Click passes the whole collection to
        /// EditZakaznik.
        /// </summary>
        private ObservableCollection<NettoCeny> clist { get; set; }
        /// <summary>
        /// Customer texts shown in dgTexty. The constructor leaves it unset; Window_Loaded assigns
        /// it before ReloadData reads its Count.
        /// </summary>
        private ObservableCollection<Texty> tlist { get; set; }
        /// <summary>
        /// Admins may edit the name, number, ICO and DIC and see the add, edit and delete buttons
        /// for users, discounts and net prices, plus the allowed-items tab.
        /// </summary>
        public bool IsLoggedUserAdmin { get; internal set; }
        /// <summary>
        /// Shows the discount and net-price tabs.
        /// </summary>
        public bool IsLoggedUserNonBasic { get; internal set; }
        /// <summary>
        /// Makes chbKlika_Checked skip its first call, which only sets this to false.
        /// </summary>
        protected bool FirstRun = true;

        /// <summary>
        /// Gives the handlers empty lists to work on until Window_Loaded replaces them all.
        /// </summary>
        public ZakazniciEditWindow()
        {
            InitializeComponent();
            zak = new Zakaznik();
            alist = new ObservableCollection<Adresa>();
            ulist = new ObservableCollection<Uzivatel>();
            rlist = new ObservableCollection<RabatovaSkupinaZakaznik>();
            clist = new ObservableCollection<NettoCeny>();
        }

        /// <summary>
        /// Loads everything shown in the window. In edit mode it reads the customer, its child
        /// lists and stored defaults, then fills the combos and selects either the stored defaults
        /// or the first entries. In both modes it binds the grids, applies the permission flags,
        /// fills the allowed-items check lists, the part-kind filter and ucDornyKliky, and finishes
        /// with ReloadData.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine ke = new SelbeVanine();
            // The permission choices for the users grid's combo column are needed in both modes.
            List<UzivOpravneni> llist = ke.GetUzivateleOpravneniList(false);
            dgUzivatele_OpravneniColumn.ItemsSource = llist;

            if (EditMode)
            {
                Zakaznici z = ke.GetZakaznik(ZakaznikID);
                List<Adresy> adlist = ke.GetAdresy(ZakaznikID);
                // The locals ulist, rlist and tlist hide the fields of the same names, which is
                // why the assignments below use this.
                List<Uzivatele> ulist = ke.GetUzivateleList(ZakaznikID);
                List<RabatovaSkupinaZakaznik> rlist = ke.GetRabatoveSkupinyList(ZakaznikID);
                List<NettoCeny> cenlist = ke.GetNettoCenyList(ZakaznikID);
                List<Texty> tlist = ke.GetTextyList(ZakaznikID);

                // zak gets the loaded records, while the grids get new Adresa and Uzivatel objects
                // with Action None. Grid rows and zak entries are therefore distinct objects
                // linked only by their IDs.
                zak = new Zakaznik(z, adlist, ulist, rlist);
                List<Adresa> adkopie = new List<Adresa>(adlist.Count);
                adlist.ForEach(a => adkopie.Add(new Adresa { AdresaID = a.AdresaID, Ulice = a.Ulice, Mesto = a.Mesto, PSC = a.PSC, TypAdresy = (int)a.TypAdresy, Zeme = a.Zeme, Valid = true, Action = Zakaznik.ActionEnum.None }));
                List<Uzivatel> ukopie = new List<Uzivatel>(ulist.Count);
                ulist.ForEach(a => ukopie.Add(new Uzivatel { UzivatelID = a.UzivatelID, Jmeno = a.Jmeno, Prijmeni = a.Prijmeni, Heslo = a.Heslo, Opravneni = a.Opravneni, PrihlasovaciJmeno = a.PrihlasovaciJmeno, Action = Zakaznik.ActionEnum.None, Aktivni = a.Aktivni }));

                this.alist = new ObservableCollection<Adresa>(adkopie);
                this.ulist = new ObservableCollection<Uzivatel>(ukopie);
                this.rlist = new ObservableCollection<RabatovaSkupinaZakaznik>(rlist);
                this.clist = new ObservableCollection<NettoCeny>(cenlist);
                this.tlist = new ObservableCollection<Texty>(tlist);

                // The default-values panel is enabled only here, for an existing customer.
                gVychozi.IsEnabled = true;
                List<HotovaSestava> llh = ke.GetPovoleneHotoveSestavyList(ZakaznikID);
                // Sorted by the numeric value of HOznaceniInt, so the selector lists finished
                // assemblies in that order.
                llh = llh.OrderBy(o => (int)o.HOznaceniInt).ToList();
                ucHotovaSestava.Data = llh.ToArray();
                ucHotovaSestava.DisplayDataName = "HNazev";
                ucHotovaSestava.DataIndex = "HOznaceni";

                // Null when the customer has no stored defaults, which selects the branch that
                // picks the first entries below.
                DefaultPoziceZakazek2Zakaznici dpz = ke.GetDefaultPoziceZakazek(ZakaznikID);

                cbDorn.ItemsSource = ke.GetPovoleneDorny(ZakaznikID);
                cbBarva.ItemsSource = ke.GetPovoleneBarvy(ZakaznikID);
                cbTypSestavy.ItemsSource = ke.GetTypySestavList();
                cbOtvirani.ItemsSource = ke.GetOtviraniList();

                // The shared texts plus this customer's own texts, sorted by Zkratka, so the
                // optional-text combo offers both.
                List<Texty> texty = ke.GetTextyList();
                texty.AddRange(tlist);
                texty = texty.OrderBy(o => o.Zkratka).ToList();

                cbVolitelnyText.ItemsSource = texty;
                cbObjednaciMisto.ItemsSource = ke.GetObjednaciMistaList();
                cbDoprava.ItemsSource = ke.GetDopravyList();
                // Delivery places come from the stored addresses, not from alist, so addresses
                // added in this session are not offered here.
                cbDodaciMisto.ItemsSource = ke.GetAdresy(ZakaznikID);

                // Allowed profile systems sorted by the numeric value of Oznaceni; the same sorted
                // sequence feeds ucProfil and its default selection.
                var lps = ke.GetPovoleneProfiloveSystemy(ZakaznikID).OrderBy(o => (int)o.Oznaceni);
                ucProfil.Data = lps.ToArray();
                ucProfil.DisplayDataName = "Nazev";
                ucProfil.DataIndex = "Oznaceni";

                // With no stored defaults, each combo starts on its first entry, and the profile
                // selector is set only when at least one profile system is allowed.
                if (dpz == null)
                {
                    cbTypSestavy.SelectedIndex = 0;
                    cbBarva.SelectedIndex = 0;
                    cbDorn.SelectedIndex = 0;
                    cbOtvirani.SelectedIndex = 0;
                    cbDodaciMisto.SelectedIndex = 0;
                    cbObjednaciMisto.SelectedIndex = 0;
                    cbDoprava.SelectedIndex = 0;
                    cbVolitelnyText.SelectedIndex = 0;
                    if (lps.Count() > 0)
                        ucProfil.SelectedItem = lps.FirstOrDefault();
                }
                else
                {
                    // Stored defaults are selected by ID. An ID that is no longer in a source
                    // leaves that control without a selection, and okButton_Click then falls back
                    // for the delivery place, colour and profile system.
                    ucProfil.SelectedItem = lps.FirstOrDefault(f => f.ProfilovySystemID.Equals(dpz.ProfilovySystem));
                    ucHotovaSestava.SelectedItem = llh.FirstOrDefault(f => f.HSestavaID.Equals(dpz.HotovaSestava));
                    cbBarva.SelectedValue = dpz.Barva;
                    cbDorn.SelectedValue = dpz.Dorn;
                    cbOtvirani.SelectedValue = dpz.Otvirani;
                    // The stored SmerOtvirani value is used directly as the item index in
                    // cbSmerOtvirani.
                    cbSmerOtvirani.SelectedIndex = (int)dpz.SmerOtvirani;
                    chbKrytky.IsChecked = dpz.Krytky;
                    chbZamykatelny.IsChecked = dpz.Zamykatelny;
                    // The quantity control takes a short, so the stored count is narrowed to short
                    // here.
                    sudMnozstvi.Value = (short)(dpz.Mnozstvi);
                    cbDodaciMisto.SelectedValue = dpz.DodaciMisto;
                    cbObjednaciMisto.SelectedValue = dpz.ObjednaciMisto;
                    cbDoprava.SelectedValue = dpz.Doprava;
                    cbVolitelnyText.SelectedValue = dpz.VolitelnyText;
                    cbTypSestavy.SelectedValue = dpz.TypSestavy;
                }
            }
            else
            {
                // A new customer starts with every list empty, including tlist, which the
                // constructor does not create.
                alist = new ObservableCollection<Adresa>();
                ulist = new ObservableCollection<Uzivatel>();
                rlist = new ObservableCollection<RabatovaSkupinaZakaznik>();
                clist = new ObservableCollection<NettoCeny>();
                tlist = new ObservableCollection<Texty>();
            }
            dgAdresy.ItemsSource = alist;
            dgUzivatele.ItemsSource = ulist;
            dgRabaty.ItemsSource = rlist;
            dgNCeny.ItemsSource = clist;
            dgTexty.ItemsSource = tlist;
            tbNazev.Text = zak.Nazev;
            // A missing customer number shows as an empty box; okButton_Click later insists that
            // it parses as an int.
            tbOznaceni.Text = (zak.CisloOdberatele == null) ? string.Empty : zak.CisloOdberatele.ToString();
            tbICO.Text = zak.ICO;
            tbDIC.Text = zak.DIC;

            // Only admins may change the header fields; other users see them read-only.
            tbNazev.IsEnabled = tbOznaceni.IsEnabled = tbICO.IsEnabled = tbDIC.IsEnabled = IsLoggedUserAdmin;

            // Hidden keeps the buttons' layout space, while the tabs below use Collapsed and free
            // it.
            btAddUzivatel.Visibility = btEditUzivatel.Visibility = btDeleteUzivatel.Visibility = IsLoggedUserAdmin ? Visibility.Visible : Visibility.Hidden;
            btAddRabat.Visibility = btEditRabat.Visibility = btDeleteRabat.Visibility = IsLoggedUserAdmin ? Visibility.Visible : Visibility.Hidden;
            btAddNCena.Visibility = btEditNCena.Visibility = btDeleteNCena.Visibility = IsLoggedUserAdmin ? Visibility.Visible : Visibility.Hidden;

            tiRabaty.Visibility = IsLoggedUserNonBasic ? Visibility.Visible : Visibility.Collapsed;
            tiNettoCeny.Visibility = IsLoggedUserNonBasic ? Visibility.Visible : Visibility.Collapsed;
            tiPovolene.Visibility = IsLoggedUserAdmin ? Visibility.Visible : Visibility.Collapsed;

            // Each allowed-items check list gets the full catalogue as items and, as
            // SelectedValue, a comma-joined string of IDs. These are the customer's stored allowed
            // IDs or, when none are stored, every catalogue ID. For example, stored {A,C} from
            // catalogue {A,B,C} passes "A,C", and nothing stored passes "A,B,C".
            chlbProfiloveSystemy.ItemsSource = ke.getProfiloveSystemyList().OrderBy(o => (int)o.Oznaceni);
            chlbProfiloveSystemy.SelectedValue = String.Join(",", (ke.ExistPovoleneProfiloveSystemy(ZakaznikID)) ? ke.GetPovoleneProfiloveSystemy(ZakaznikID).Select(s => s.ProfilovySystemID).ToList() : ke.getProfiloveSystemyList().Select(s => s.ProfilovySystemID).ToList());

            chlbHotoveSestavy.ItemsSource = ke.GetHotoveSestavyList().OrderBy(o => (int)o.HOznaceniInt);

            // Stored allowed rows expose HotovaSestavaID and catalogue rows expose HSestavaID;
            // both branches yield assembly IDs.
            chlbHotoveSestavy.SelectedValue = String.Join(",", (ke.ExistPovoleneHotoveSestavy(ZakaznikID)) ? ke.GetPovoleneHotoveSestavy(ZakaznikID).Select(s => s.HotovaSestavaID).ToList() : ke.GetHotoveSestavyList().Select(s => s.HSestavaID).ToList());

            chlbBarvy.ItemsSource = ke.GetBarvyList();
            chlbBarvy.SelectedValue = String.Join(",", (ke.ExistPovoleneBarvy(ZakaznikID)) ? ke.GetPovoleneBarvy(ZakaznikID).Select(s => s.BarvaID).ToList() : ke.GetBarvyList().Select(s => s.BarvaID).ToList());

            chlbDorny.ItemsSource = ke.GetDornyList();
            chlbDorny.SelectedValue = String.Join(",", (ke.ExistPovoleneDorny(ZakaznikID)) ? ke.GetPovoleneDorny(ZakaznikID).Select(s => s.DornID).ToList() : ke.GetDornyList().Select(s => s.DornID).ToList());

            // The filter list starts with a "[-]" entry whose ID is Guid.Empty, ahead of the real
            // part kinds. Index 0 selects it, so LoadOblibenePolozky receives Guid.Empty when the
            // filter's selection handler runs.
            Druh dVse = new Druh();
            dVse.DruhID = Guid.Empty;
            dVse.Nazev = "[-]";
            List<Druh> ldidr = new List<Druh>();
            ldidr.Add(dVse);
            ldidr.AddRange(ke.getDruhyList());

            cbOPolozkyFilter.ItemsSource = ldidr;
            cbOPolozkyFilter.SelectedIndex = 0;

            // The kind column in the grid gets the kinds without the "[-]" entry.
            List<Druh> lddr = ke.getDruhyList();
            cbcDruh.ItemsSource = lddr;

            ucDornyKliky.ZakaznikID = ZakaznikID;
            ucDornyKliky.TypySestav = ke.GetTypySestavList();
            ucDornyKliky.HotoveSestavy = ke.GetPovoleneHotoveSestavyList(ZakaznikID);

            // The handle-defaults control gets the allowed dorny with a leading "[-]" entry of
            // Guid.Empty. Each dorn is shown by its Hodnota as text.
            List<GuidString> ldornylist = new List<GuidString>();
            ldornylist.Add(new GuidString() { ID = Guid.Empty, Text = "[-]" });
            ldornylist.AddRange(ke.GetPovoleneDorny(ZakaznikID).Select(s => new GuidString() { ID = s.DornID, Text = s.Hodnota.ToString() }).ToList());

            ucDornyKliky.Dorny = ldornylist;
            ucDornyKliky.Kliky = ke.GetVarianty2KlikyList();

            ucDornyKliky.VychoziHodnoty = ke.GetVychoziHodnoty(ZakaznikID);

            // ReloadData runs last, once every collection it counts has been assigned.
            ReloadData();
        }

        /// <summary>
        /// Enables the edit and delete buttons of each list only when it has rows and selects the
        /// first row of every non-empty grid. It then reloads the part sets from the data layer.
        /// Addresses and users are counted in zak, the other lists in their grid collections.
        /// </summary>
        private void ReloadData()
        {
            if (zak.Adresy.Count > 0)
            {
                btEditAdresa.IsEnabled = btDeleteAdresa.IsEnabled = true;
                dgAdresy.SelectedIndex = 0;
            }
            else
            {
                btEditAdresa.IsEnabled = btDeleteAdresa.IsEnabled = false;
            }

            if (zak.Uzivatele.Count > 0)
            {
                btEditUzivatel.IsEnabled = btDeleteUzivatel.IsEnabled = true;
                dgUzivatele.SelectedIndex = 0;
            }
            else
            {
                btEditUzivatel.IsEnabled = btDeleteUzivatel.IsEnabled = false;
            }

            // The null-conditional makes a null rlist compare as false, which disables the
            // buttons.
            if (rlist?.Count > 0)
            {
                btEditRabat.IsEnabled = btDeleteRabat.IsEnabled = true;
                dgRabaty.SelectedIndex = 0;
                // Of the discount, net-price and text grids, the last non-empty one keeps focus.
                // For example, with discounts and texts present, dgTexty ends up focused.
                dgRabaty.Focus();
            }
            else
            {
                btEditRabat.IsEnabled = btDeleteRabat.IsEnabled = false;
            }

            if (clist.Count > 0)
            {
                btEditNCena.IsEnabled = btDeleteNCena.IsEnabled = true;
                dgNCeny.SelectedIndex = 0;
                dgNCeny.Focus();
            }
            else
            {
                btEditNCena.IsEnabled = btDeleteNCena.IsEnabled = false;
            }
            if (tlist.Count > 0)
            {
                btEditText.IsEnabled = btDeleteText.IsEnabled = true;
                dgTexty.SelectedIndex = 0;
                dgTexty.Focus();
            }
            else
            {
                btEditText.IsEnabled = btDeleteText.IsEnabled = false;
            }
            // LoadSadyDilu queries the data layer on every ReloadData call, so each add, edit or
            // delete in the other lists also refreshes the part sets.
            LoadSadyDilu();
        }

        /// <summary>
        /// Checks the form, writes the header fields into zak and saves through the data layer. The
        /// window closes with DialogResult true only when no check failed; otherwise it stays open
        /// for corrections.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool bOK = true;

            // Any TextBox in the window's visual tree with empty text gets focus and stops the
            // save without a message. tbOznaceni takes the same path, because an empty string
            // never parses as an int.
            foreach (var tb in this.FindVisualChildren<TextBox>())
            {
                if (tb != null)
                {
                    if (tb.Text == "")
                    {
                        if (tb.Name == "tbOznaceni")
                        {
                            if (int.TryParse(tbOznaceni.Text, out int res)) { continue; }
                            tb.Focus();
                        }
                        tb.Focus();
                        return;
                    }
                }
            }
            // The customer number must parse as an int: "1024" passes, while "12a" focuses the box
            // and stops the save.
            if (!int.TryParse(tbOznaceni.Text, out int cisloOdberatele))
            {
                tbOznaceni.Focus();
                return;
            }
            // The hourglass stays up through the data-layer calls and is hidden again before the
            // window decides whether to close.
            HourGlass h = new HourGlass(); h.Show(true);
            zak.Nazev = tbNazev.Text;
            zak.CisloOdberatele = cisloOdberatele;
            zak.ICO = tbICO.Text;
            zak.DIC = tbDIC.Text;

            // Addresses marked Action Delete are left out of the check. Exactly one remaining
            // address must be of type Sídlo, so zero or two such addresses both give the warning.
            List<Adresa> adresy = new List<Adresa>(zak.Adresy.Count);
            adresy.AddRange(zak.Adresy.Where(a => !a.Action.Equals(Zakaznik.ActionEnum.Delete)));
            if (!CheckAdresy(adresy))
            {
                MessageBox.Show("Musí být vložena jedna adresa jako sídlo společnosti.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                bOK = false;
            }

            if (bOK)
            {
                if (!EditMode)
                {
                    // A new customer's name must not already exist; an existing customer keeps its
                    // name without this check.
                    if (SelbeVanine.ExistsZakaznikNazev(zak.Nazev))
                    {
                        MessageBox.Show("Název zákazníka již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                        bOK = false;
                    }
                    else
                        new SelbeVanine().AddZakaznik(zak, chlbProfiloveSystemy.SelectedItems.Cast<ProfiloveSystemy>().ToList(), chlbHotoveSestavy.SelectedItems.Cast<HotovaSestava>().ToList(), chlbBarvy.SelectedItems.Cast<Barvy>().ToList(), chlbDorny.SelectedItems.Cast<Dorny>().ToList());
                }
                else
                {
                    // Fallbacks for empty selections: the delivery place becomes the single Sídlo
                    // address that CheckAdresy just required, the colour becomes the first checked
                    // allowed colour, and the profile system becomes the first checked allowed
                    // one.
                    Guid idodaci = (cbDodaciMisto.SelectedValue != null) ? (Guid)cbDodaciMisto.SelectedValue : adresy.FirstOrDefault(f => f.TypAdresy == (int)Adresa.TypAdresyEnum.Sídlo).AdresaID;
                    Guid ibarva = (cbBarva.SelectedValue != null) ? (Guid)cbBarva.SelectedValue : chlbBarvy.SelectedItems.Cast<Barvy>().ToList().FirstOrDefault().BarvaID;
                    Guid iprofsystem = ((ProfiloveSystemy)ucProfil.SelectedItem == null) ? chlbProfiloveSystemy.SelectedItems.Cast<ProfiloveSystemy>().FirstOrDefault().ProfilovySystemID : ((ProfiloveSystemy)ucProfil.SelectedItem).ProfilovySystemID;
                    // The default-value rows edited in ucDornyKliky go to EditZakaznik with the
                    // rest.
                    List<VychoziHodnoty> lvh = ucDornyKliky.GetVychoziHodnotyList();


                    SelbeVanine ke = new SelbeVanine();
                    // Optional choices such as the text, dorn, finished assembly and handle map an
                    // empty selection to Guid.Empty. Opening, ordering place, transport and
                    // assembly type are cast from SelectedValue directly.
                    DefaultPoziceZakazek2Zakaznici dpz = new DefaultPoziceZakazek2Zakaznici()
                    {
                        Barva = ibarva,
                        Krytky = chbKrytky.IsChecked.Value,
                        Mnozstvi = (int)sudMnozstvi.Value.Value,
                        Otvirani = (Guid)cbOtvirani.SelectedValue,
                        SmerOtvirani = (short)cbSmerOtvirani.SelectedIndex,
                        Zamykatelny = chbZamykatelny.IsChecked.Value,
                        ProfilovySystem = iprofsystem,
                        ObjednaciMisto = (Guid)cbObjednaciMisto.SelectedValue,
                        DodaciMisto = idodaci,
                        Doprava = (Guid)cbDoprava.SelectedValue,
                        VolitelnyText = (cbVolitelnyText.SelectedValue != null) ? (Guid)cbVolitelnyText.SelectedValue : Guid.Empty,
                        TypSestavy = (Guid)cbTypSestavy.SelectedValue,
                        Dorn = (cbDorn.SelectedValue != null) ? (Guid)cbDorn.SelectedValue : Guid.Empty,
                        HotovaSestava = (ucHotovaSestava.SelectedItem != null) ? ((HotovaSestava)ucHotovaSestava.SelectedItem).HSestavaID : Guid.Empty,
                        KlikaID = (cbKlika.SelectedValue != null) ? (Guid)cbKlika.SelectedValue : Guid.Empty
                    };
                    // Addresses and users travel inside zak with their Action marks. Net prices,
                    // checked allowed items, defaults, discount groups and default values are
                    // passed as separate lists.
                    ke.EditZakaznik(zak, clist.ToList(), chlbProfiloveSystemy.SelectedItems.Cast<ProfiloveSystemy>().ToList(), chlbHotoveSestavy.SelectedItems.Cast<HotovaSestava>().ToList(), chlbBarvy.SelectedItems.Cast<Barvy>().ToList(), chlbDorny.SelectedItems.Cast<Dorny>().ToList(), dpz, rlist.AsEnumerable().ToList(), lvh);
                }
            }
            h.Show(false);
            if (bOK)
            {
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// True only when exactly one address has type Sídlo; an empty list gives false.
        /// </summary>
        protected bool CheckAdresy(List<Adresa> adresy)
        {
            return (from a in adresy where a.TypAdresy == (int)Adresa.TypAdresyEnum.Sídlo select a).Count() == 1;
        }

        /// <summary>
        /// The dialog's AdresaVal goes into both zak.Adresy and alist as one shared instance. A
        /// false or null dialog result changes nothing.
        /// </summary>
        private void btAddAdresa_Click(object sender, RoutedEventArgs e)
        {
            AdresaEditWindow aew = new AdresaEditWindow();
            aew.Owner = this;
            bool? bOK = aew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    zak.Adresy.Add(aew.AdresaVal);
                    alist.Add(aew.AdresaVal);
                    ReloadData();
                }
            }
        }

        /// <summary>
        /// Hands the selected row to the dialog. On OK, the returned AdresaVal replaces both the
        /// zak entry with the same AdresaID and the grid row.
        /// </summary>
        private void btEditAdresa_Click(object sender, RoutedEventArgs e)
        {
            AdresaEditWindow aew = new AdresaEditWindow();
            aew.Owner = this;
            aew.EditMode = true;
            aew.AdresaVal = (Adresa)dgAdresy.SelectedItem;
            bool? bOK = aew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    // The zak index is found while dgAdresy.SelectedItem still refers to the old
                    // row; after the grid row is replaced, that object is no longer in alist. A
                    // missing ID gives -1, and the indexer then throws.
                    int i = zak.Adresy.IndexOf(zak.Adresy.Where(za => za.AdresaID.Equals(((Adresa)dgAdresy.SelectedItem).AdresaID)).FirstOrDefault());
                    zak.Adresy[i] = aew.AdresaVal;

                    i = alist.IndexOf((Adresa)dgAdresy.SelectedItem);
                    alist[i] = aew.AdresaVal;
                    ReloadData();
                }

            }
        }

        /// <summary>
        /// Removes the address outright from zak (matched by AdresaID) and from alist (matched by
        /// reference), instead of marking it with Action Delete.
        /// </summary>
        private void btDeleteAdresa_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Adresa adr = (Adresa)dgAdresy.SelectedItem;

                int i = zak.Adresy.IndexOf(zak.Adresy.Where(za => za.AdresaID.Equals(adr.AdresaID)).FirstOrDefault());
                zak.Adresy.RemoveAt(i);

                alist.Remove(adr);
                ReloadData();
            }
        }

        /// <summary>
        /// Copies the dialog's user into a new Uzivatel marked Action New and stores that single
        /// instance in both zak.Uzivatele and ulist.
        /// </summary>
        private void btAddUzivatel_Click(object sender, RoutedEventArgs e)
        {
            UzivateleEditWindow uew = new UzivateleEditWindow();
            uew.Owner = this;
            uew.ZakaznikMode = true;
            bool? bOK = uew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    Uzivatel uz = new Uzivatel()
                    {
                        UzivatelID = uew.Uzivatel.UzivatelID,
                        Prijmeni = uew.Uzivatel.Prijmeni,
                        Jmeno = uew.Uzivatel.Jmeno,
                        PrihlasovaciJmeno = uew.Uzivatel.PrihlasovaciJmeno,
                        Heslo = uew.Uzivatel.Heslo,
                        Opravneni = uew.Uzivatel.Opravneni,
                        Action = Zakaznik.ActionEnum.New,
                        Aktivni = uew.Uzivatel.Aktivni
                    };
                    zak.Uzivatele.Add(uz);
                    ulist.Add(uz);
                    ReloadData();
                }
            }
        }

        /// <summary>
        /// The dialog works on a Uzivatele copy of the selected row, so cancelling leaves the row
        /// unchanged.
        /// </summary>
        private void btEditUzivatel_Click(object sender, RoutedEventArgs e)
        {
            UzivateleEditWindow uew = new UzivateleEditWindow();
            uew.Owner = this;
            uew.ZakaznikMode = true;
            uew.EditMode = true;
            Uzivatel uend = (Uzivatel)dgUzivatele.SelectedItem;
            uew.Uzivatel = new Uzivatele()
            {
                UzivatelID = uend.UzivatelID,
                Jmeno = uend.Jmeno,
                Prijmeni = uend.Prijmeni,
                Heslo = uend.Heslo,
                Opravneni = uend.Opravneni,
                PrihlasovaciJmeno = uend.PrihlasovaciJmeno,
                Aktivni = uend.Aktivni
            };
            bool? bOK = uew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    // On OK, the zak entry found by UzivatelID is updated field by field and
                    // marked Action Edit. It also replaces the selected row in ulist, so both
                    // lists then share that instance.
                    int i = zak.Uzivatele.IndexOf(zak.Uzivatele.Where(za => za.UzivatelID.Equals(((Uzivatel)dgUzivatele.SelectedItem).UzivatelID)).FirstOrDefault());
                    Uzivatel uz = zak.Uzivatele[i];
                    uz.Jmeno = uew.Uzivatel.Jmeno;
                    uz.Prijmeni = uew.Uzivatel.Prijmeni;
                    uz.PrihlasovaciJmeno = uew.Uzivatel.PrihlasovaciJmeno;
                    uz.Heslo = uew.Uzivatel.Heslo;
                    uz.Opravneni = uew.Uzivatel.Opravneni;
                    uz.Action = Zakaznik.ActionEnum.Edit;
                    uz.Aktivni = uew.Uzivatel.Aktivni;
                    zak.Uzivatele[i] = uz;

                    i = ulist.IndexOf((Uzivatel)dgUzivatele.SelectedItem);
                    ulist[i] = uz;
                    ReloadData();
                }

            }
        }

        /// <summary>
        /// Removes the user outright from zak (by UzivatelID) and from ulist (by reference).
        /// </summary>
        private void btDeleteUzivatel_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Uzivatel uz = (Uzivatel)dgUzivatele.SelectedItem;

                int i = zak.Uzivatele.IndexOf(zak.Uzivatele.Where(za => za.UzivatelID.Equals(uz.UzivatelID)).FirstOrDefault());
                zak.Uzivatele.RemoveAt(i);

                ulist.Remove(uz);
                ReloadData();
            }
        }

        /// <summary>
        /// Edit and delete stay enabled only for users whose Opravneni is at least
        /// UOpravneni.Uzivatel1. With no selection, the buttons keep their current state.
        /// </summary>
        private void dgUzivatele_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Uzivatel uz = (Uzivatel)dgUzivatele.SelectedItem;
            if (uz != null)
            {
                btEditUzivatel.IsEnabled = btDeleteUzivatel.IsEnabled = (uz.Opravneni >= (int)UOpravneni.Uzivatel1);
            }
        }

        /// <summary>
        /// The dialog gets the customer ID and the current discount list.
        /// </summary>
        private void btAddRabat_Click(object sender, RoutedEventArgs e)
        {
            RabatoveSkupinyZakaznikEditWindow rew = new RabatoveSkupinyZakaznikEditWindow();
            rew.Owner = this;
            rew.Zakaznik = this.ZakaznikID;
            rew.CurrRSList = rlist;
            bool? bOK = rew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    // Values are read from the dialog's own controls after it closes. tbRabat is
                    // parsed with decimal.Parse under the current culture, and the new row gets a
                    // fresh RabatovaSkupinaZakaznikID.
                    RabatovaSkupinaZakaznik rsz = new RabatovaSkupinaZakaznik()
                    {
                        RabatovaSkupinaZakaznikID = Guid.NewGuid(),
                        Oznaceni = ((RabatoveSkupiny)rew.cbOznaceni.SelectedItem).Oznaceni,
                        Rabat = decimal.Parse(rew.tbRabat.Text),
                        RabatovaSkupinaID = ((RabatoveSkupiny)rew.cbOznaceni.SelectedItem).RabatovaSkupinaID,
                        Zakaznik = this.ZakaznikID
                    };
                    zak.RabatoveSkupiny.Add(rsz);
                    // rlist is rebuilt from zak, sorted by Oznaceni, and rebound, so the new row
                    // appears in sorted position.
                    rlist = new ObservableCollection<RabatovaSkupinaZakaznik>(zak.RabatoveSkupiny.OrderBy(o => o.Oznaceni));
                    dgRabaty.ItemsSource = rlist;
                    ReloadData();
                }

            }
        }

        /// <summary>
        /// Only the discount value is copied back from the dialog; the group itself is kept. The
        /// rebuilt rlist follows zak's order without sorting.
        /// </summary>
        private void btEditRabat_Click(object sender, RoutedEventArgs e)
        {
            RabatoveSkupinyZakaznikEditWindow rew = new RabatoveSkupinyZakaznikEditWindow();
            rew.Owner = this;
            RabatovaSkupinaZakaznik za = (RabatovaSkupinaZakaznik)dgRabaty.SelectedItem;
            rew.rabatovaSkupina = new RabatoveSkupiny()
            {
                Oznaceni = za.Oznaceni,
                Rabat = za.Rabat,
                RabatovaSkupinaID = za.RabatovaSkupinaID
            };
            rew.RabatovaSkupina2ZakaznikID = za.RabatovaSkupinaZakaznikID;
            rew.EditMode = true;
            rew.CurrRSList = rlist;
            bool? bOK = rew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    int i = zak.RabatoveSkupiny.IndexOf(zak.RabatoveSkupiny.Where(z => z.RabatovaSkupinaZakaznikID.Equals(((RabatovaSkupinaZakaznik)dgRabaty.SelectedItem).RabatovaSkupinaZakaznikID)).FirstOrDefault());
                    za = zak.RabatoveSkupiny.ElementAt(i);
                    za.Rabat = rew.rabatovaSkupina.Rabat;
                    zak.RabatoveSkupiny[i] = za;
                    rlist = new ObservableCollection<RabatovaSkupinaZakaznik>(zak.RabatoveSkupiny);
                    dgRabaty.ItemsSource = rlist;
                    ReloadData();
                }

            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the row from zak by RabatovaSkupinaZakaznikID and
        /// from rlist by RabatovaSkupinaID.
        /// </summary>
        private void btDeleteRabat_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                RabatovaSkupinaZakaznik rsz = (RabatovaSkupinaZakaznik)dgRabaty.SelectedItem;

                int i = zak.RabatoveSkupiny.IndexOf(zak.RabatoveSkupiny.Where(za => za.RabatovaSkupinaZakaznikID.Equals(((RabatovaSkupinaZakaznik)dgRabaty.SelectedItem).RabatovaSkupinaZakaznikID)).FirstOrDefault());
                zak.RabatoveSkupiny.RemoveAt(i);

                i = rlist.IndexOf(rlist.Where(w => w.RabatovaSkupinaID.Equals(rsz.RabatovaSkupinaID)).FirstOrDefault());
                rlist.RemoveAt(i);

                ReloadData();
            }
        }

        /// <summary>
        /// The new price gets this customer's ID and is added only to clist; it is stored when
        /// okButton_Click passes clist to EditZakaznik.
        /// </summary>
        private void btAddNCena_Click(object sender, RoutedEventArgs e)
        {
            NettoCenyEditWindow ncew = new NettoCenyEditWindow();
            ncew.Owner = this;
            bool? bOK = ncew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    ncew.NettoCena.Zakaznik = this.ZakaznikID;
                    clist.Add(ncew.NettoCena);
                }
            }
        }

        /// <summary>
        /// The dialog receives the selected object itself. On OK, the old row is removed and the
        /// dialog's NettoCena appended, so the edited price moves to the end of the grid.
        /// </summary>
        private void btEditNCena_Click(object sender, RoutedEventArgs e)
        {
            NettoCenyEditWindow ncew = new NettoCenyEditWindow();
            ncew.Owner = this;
            ncew.NettoCena = (NettoCeny)dgNCeny.SelectedItem;
            ncew.EditMode = true;
            bool? bOK = ncew.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    int i = clist.IndexOf((NettoCeny)dgNCeny.SelectedItem);
                    clist.RemoveAt(i);
                    clist.Add(ncew.NettoCena);
                    ReloadData();
                }

            }
        }

        /// <summary>
        /// The row to remove is found by NettoCenyID.
        /// </summary>
        private void btDeleteNCena_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                NettoCeny nc = (NettoCeny)dgNCeny.SelectedItem;
                int i = clist.IndexOf(clist.Where(w => w.NettoCenyID.Equals(nc.NettoCenyID)).FirstOrDefault());
                clist.RemoveAt(i);
                ReloadData();
            }
        }

        /// <summary>
        /// Imports net prices from the chosen file at once through the data layer and shows any
        /// exception's message as a warning. Afterwards clist is reloaded from stored data whether
        /// or not the import threw, which replaces any net-price changes made in this window and
        /// not yet saved.
        /// </summary>
        private void btImportNCena_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Import XLSX souboru";
            openFileDialog.Filter = "Excel soubory (*.xlsx)|*.xlsx|všechny soubory (*.*)|*.*";
            openFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (openFileDialog.ShowDialog() == true)
            {
                HourGlass h = new HourGlass(); h.Show(true);
                SelbeVanine ke = new SelbeVanine();
                try
                {
                    ke.ImportNettoCeny(openFileDialog.FileName, this.ZakaznikID);

                    h.Show(false);

                }
                catch (Exception ex)
                {
                    h.Show(false);
                    MessageBox.Show(ex.Message, "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                clist = new ObservableCollection<NettoCeny>(ke.GetNettoCenyList(ZakaznikID));
                dgNCeny.ItemsSource = clist;
                ReloadData();
            }
        }

        /// <summary>
        /// Imports discount groups from the chosen file at once. Whether or not the import threw,
        /// both zak.RabatoveSkupiny and the grid are replaced by the stored list; the local rlist
        /// hides the field, which is why this.rlist is used.
        /// </summary>
        private void btImportRabat_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Multiselect = false;
            openFileDialog.Title = "Import XLSX souboru";
            openFileDialog.Filter = "Excel soubory (*.xlsx)|*.xlsx|všechny soubory (*.*)|*.*";
            openFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (openFileDialog.ShowDialog() == true)
            {
                HourGlass h = new HourGlass(); h.Show(true);
                SelbeVanine ke = new SelbeVanine();
                try
                {
                    ke.ImportRabatoveSkupiny(openFileDialog.FileName, this.ZakaznikID);

                    h.Show(false);

                }
                catch (Exception ex)
                {
                    h.Show(false);
                    MessageBox.Show(ex.Message, "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                List<RabatovaSkupinaZakaznik> rlist = ke.GetRabatoveSkupinyList(this.ZakaznikID);
                zak.RabatoveSkupiny = rlist;
                this.rlist = new ObservableCollection<RabatovaSkupinaZakaznik>(zak.RabatoveSkupiny);
                dgRabaty.ItemsSource = this.rlist;
                ReloadData();
            }
        }

        /// <summary>
        /// Part sets are not held in zak or sent by okButton_Click. After the dialog returns true,
        /// dgSadyDilu is reloaded from the data layer.
        /// </summary>
        private void btAddSadaDilu_Click(object sender, RoutedEventArgs e)
        {
            SadyDiluEditWindow ve = new SadyDiluEditWindow();
            ve.Owner = this;
            ve.ZakaznikID = this.ZakaznikID;
            bool? bOK = ve.ShowDialog();
            if ((bool)bOK)
            {
                LoadSadyDilu();
            }
        }

        private void btEditSadaDilu_Click(object sender, RoutedEventArgs e)
        {
            SadyDiluEditWindow ve = new SadyDiluEditWindow();
            ve.Owner = this;
            ve.EditMode = true;
            ve.SadaDilu = (SadyDilu)dgSadyDilu.SelectedItem;
            bool? bOK = ve.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    LoadSadyDilu();
                }
            }
        }

        /// <summary>
        /// Needs a selected row. It refuses with a warning when IsSadaDiluUsed reports the set in
        /// use; otherwise, after confirmation, DeleteSadaDilu runs at once and the grid is
        /// reloaded.
        /// </summary>
        private void btDeleteSadaDilu_Click(object sender, RoutedEventArgs e)
        {
            Guid sada = ((SadyDilu)dgSadyDilu.SelectedItem).SadaDiluID;
            SelbeVanine ke = new SelbeVanine();
            if (ke.IsSadaDiluUsed(sada))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                ke.DeleteSadaDilu(sada);
                LoadSadyDilu();
            }
        }

        /// <summary>
        /// A new customer (Guid.Empty) gets an empty list without a query. Edit and delete are
        /// enabled only when at least one set exists.
        /// </summary>
        private void LoadSadyDilu()
        {
            SelbeVanine ke = new SelbeVanine();
            List<SadyDilu> sadyList = ZakaznikID.Equals(Guid.Empty) ? new List<SadyDilu>() : ke.GetSadyDiluList(ZakaznikID);

            dgSadyDilu.ItemsSource = sadyList;
            if (sadyList.Count > 0)
                dgSadyDilu.SelectedIndex = 0;

            btEditSadaDilu.IsEnabled = btDeleteSadaDilu.IsEnabled = (sadyList.Count > 0) ? true : false;
        }

        /// <summary>
        /// The dialog's text is appended to tlist after a true result.
        /// </summary>
        private void btAddText_Click(object sender, RoutedEventArgs e)
        {
            TextyEditWindow tew = new TextyEditWindow();
            tew.Owner = this;
            tew.ZakaznikID = ZakaznikID;
            bool? bOK = tew.ShowDialog();
            if ((bool)bOK)
            {
                tlist.Add(tew.Text);
                ReloadData();
            }
        }

        /// <summary>
        /// On OK, the old row is removed and the dialog's text appended, so the edited text moves
        /// to the end of dgTexty.
        /// </summary>
        private void btEditText_Click(object sender, RoutedEventArgs e)
        {
            TextyEditWindow tew = new TextyEditWindow();
            tew.EditMode = true;
            tew.Text = (Texty)dgTexty.SelectedItem;
            tew.ZakaznikID = ZakaznikID;
            tew.Owner = this;
            bool? bOK = tew.ShowDialog();
            if ((bool)bOK)
            {
                int i = tlist.IndexOf((Texty)dgTexty.SelectedItem);
                tlist.RemoveAt(i);
                tlist.Add(tew.Text);
                ReloadData();
            }
        }

        /// <summary>
        /// DeleteText is called at once, before and independent of the OK button. The row is then
        /// removed from tlist by TextyID.
        /// </summary>
        private void btDeleteText_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                SelbeVanine ke = new SelbeVanine();
                Texty t = (Texty)dgTexty.SelectedItem;

                ke.DeleteText(t.TextyID);
                int i = tlist.IndexOf(tlist.Where(w => w.TextyID.Equals(t.TextyID)).FirstOrDefault());
                tlist.RemoveAt(i);

                ReloadData();
            }
        }
        /// <summary>
        /// Loads this customer's favourite parts of the given kind into dgOPolozky.DataContext,
        /// which the search reads back as a List&lt;Dily&gt;. A new customer gets an empty list.
        /// </summary>
        private void LoadOblibenePolozky(Guid DruhDiluID)
        {
            SelbeVanine ke = new SelbeVanine();
            List<Dily> dilyList = ZakaznikID.Equals(Guid.Empty) ? new List<Dily>() : ke.GetOblibenePolozkyList(ZakaznikID, DruhDiluID);
            dgOPolozky.DataContext = dilyList;
            // The hits of an earlier search point into the old list, so the next search starts anew.
            find = null;
            if (dilyList.Count > 0)
                dgOPolozky.SelectedIndex = 0;

            btDeleteOPolozka.IsEnabled = btOPolozkyHledat.IsEnabled = (dilyList.Count > 0) ? true : false;

            tbOPolozkyHledat.Focus();
        }

        /// <summary>
        /// The chosen part is stored as a favourite at once, and the grid is reloaded with the
        /// current kind filter.
        /// </summary>
        private void btAddOPolozka_Click(object sender, RoutedEventArgs e)
        {
            DilyListAllWindow dlalw = new DilyListAllWindow();
            dlalw.Owner = this;
            bool? bOK = dlalw.ShowDialog();
            if (bOK.HasValue)
            {
                if (bOK.Value)
                {
                    SelbeVanine ke = new SelbeVanine();
                    ke.AddOblibenaPolozka(this.ZakaznikID, dlalw.Dil.DilID);
                    LoadOblibenePolozky((Guid)cbOPolozkyFilter.SelectedValue);
                }

            }
        }

        /// <summary>
        /// The favourite is deleted at once in the data layer, and the grid is reloaded with the
        /// current kind filter.
        /// </summary>
        private void btDeleteOPolozka_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Dily d = (Dily)dgOPolozky.SelectedItem;
                SelbeVanine ke = new SelbeVanine();
                ke.DeleteOblibenaPolozka(ZakaznikID, d.DilID);
                LoadOblibenePolozky((Guid)cbOPolozkyFilter.SelectedValue);
            }

        }

        /// <summary>
        /// Jumps to the next favourite whose Oznaceni starts with the search text, wrapping to the
        /// first hit, and plays the exclamation sound when nothing matches. The hit list is rebuilt
        /// only when the text changed; find starts as null, so the first click always builds it.
        /// </summary>
        private void btOPolozkyHledat_Click(object sender, RoutedEventArgs e)
        {
            if (find != tbOPolozkyHledat.Text)
            {
                find = tbOPolozkyHledat.Text;
                List<Dily> vls = (List<Dily>)dgOPolozky.DataContext;
                // The match is a case-sensitive prefix test. Empty search text matches every row,
                // so repeated clicks step through the grid one row at a time.
                List<Dily> found = vls.Where(v => v.Oznaceni.StartsWith(find)).ToList();
                findIndex = new List<int>();
                found.ForEach(d => findIndex.Add(vls.IndexOf(d)));
            }
            int i = dgOPolozky.SelectedIndex;
            int j = 0; bool bFound = false;
            // Takes the first hit after the current selection, otherwise wraps to the first hit.
            // With hits [2,5,9]: selection 5 gives 9, selection 9 wraps to 2, and no selection
            // (-1) gives 2.
            for (int k = 0; k < findIndex.Count; k++)
            {
                if (findIndex.ElementAt(k) > i)
                {
                    bFound = true;
                    j = findIndex.ElementAt(k);
                    break;
                }
            }
            if ((!bFound) && (findIndex.Count > 0))
            {
                j = findIndex.ElementAt(0);
                bFound = true;
            }
            if (bFound)
            {
                dgOPolozky.SelectedIndex = j;
                dgOPolozky.ScrollIntoView(dgOPolozky.SelectedItem);
                dgOPolozky.Focus();
            }
            else
                SystemSounds.Exclamation.Play();
        }

        /// <summary>
        /// The selected kind ID, Guid.Empty for "[-]", is passed on as the filter.
        /// </summary>
        private void cbOPolozkyFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadOblibenePolozky((Guid)cbOPolozkyFilter.SelectedValue);
        }

        /// <summary>
        /// The body is empty, so selecting a finished assembly does not by itself refill cbKlika.
        /// </summary>
        private void ucHotovaSestava_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Fills cbKlika with the handle variants of the given assembly and selects this customer's
        /// default variant when that variant is in the list. btKlika is enabled when
        /// HasSestavyKlika reports a handle for the assembly.
        /// </summary>
        private void ReloadcbKliky(Guid SestavaID)
        {
            SelbeVanine ke = new SelbeVanine();
            // Variant starts as Guid.Empty, so the customer's default variant is always looked up.
            Guid Variant = Guid.Empty;
            ke.GetSkupinyListWithOrder(SestavaID);

            List<VariantaKlikySkupina> llkskl = ke.GetKlikySestavy(SestavaID);
            cbKlika.ItemsSource = llkskl;
            if (Variant.Equals(Guid.Empty))
            {
                Variant = ke.GetKlikySestavyDefault(SestavaID, this.ZakaznikID);
            }
            // The assignment both sets cbKlika.IsEnabled and tests it. With variants {A,B}, a
            // default of B enables the combo and selects B; a default of C disables it and leaves
            // the selection as it was.
            if ((cbKlika.IsEnabled = (from v in llkskl select v.VariantaKlikyID).Contains(Variant)))
            {
                cbKlika.SelectedValue = Variant;
            }
            btKlika.IsEnabled = ke.HasSestavyKlika(SestavaID);
        }

        /// <summary>
        /// The first call only clears FirstRun. Later calls with a finished assembly selected get
        /// its Sestava via GetHotovaSestava and reload cbKlika for that SestavaID.
        /// </summary>
        private void chbKlika_Checked(object sender, RoutedEventArgs e)
        {
            if (!FirstRun)
            {
                HotovaSestava hs = (HotovaSestava)ucHotovaSestava.SelectedItem;
                if (hs != null)
                {
                    SelbeVanine ke = new SelbeVanine();
                    Guid guid = ((Sestava)ke.GetHotovaSestava(hs.HSestavaID)).SestavaID;
                    ReloadcbKliky(guid);
                }
            }
            else
                FirstRun = false;

        }
    }
}
