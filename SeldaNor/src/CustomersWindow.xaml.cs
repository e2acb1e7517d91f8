/*
 * Lists customers in a grid and lets the owning window pick one. The owner sets the role flags and
 * CurrUser before showing it, because Window_Loaded reads them to show or enable controls. The
 * grid holds either every customer or, with the my-only box ticked, those of CurrUser, and its
 * first row is selected. Add and Edit open a modal ZakazniciEditWindow and reload the full list
 * once it is confirmed. Assign raises CustomerAssigned with a copy of the selected row.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using SelbeVan;

namespace SeldaNor
{
    public partial class ZakazniciWindow : Window
    {
        public bool IsLoggedUserTechAdmin { get; set; }
        public bool IsLoggedUserAdmin { get; set; }
        public bool IsLoggedUserNonBasic { get; set; }
        public Guid CurrUser { get; set; }
        public Zakaznici CurrCustomer { get; set; }
        /// <summary>
        /// Raised by the Assign button; the window stays open, so it can fire several times.
        /// </summary>
        public event AssignEventHandler CustomerAssigned;

        //konstruktor
        public ZakazniciWindow()
        {
            InitializeComponent();
            // Stays empty unless the owner sets it; LoadMyData filters by this value.
            this.CurrUser = Guid.Empty;
        }

        //načtení všech dat
        private void LoadData()
        {
            SelbeVanine engine = new SelbeVanine();
            List<Zakaznici> list = engine.GetZakazniciList();
            dgZakaznici.ItemsSource = list;
            // Selecting the first row gives Assign and Edit an item; an empty list leaves no
            // selection, and both handlers then return early.
            if (list.Count > 0) dgZakaznici.SelectedIndex = 0;
        }

        //načtení jen mých dat
        private void LoadMyData()
        {
            SelbeVanine engine = new SelbeVanine();
            List<Zakaznici> list = engine.GetZakazniciList(this.CurrUser);
            dgZakaznici.ItemsSource = list;
            if (list.Count > 0) dgZakaznici.SelectedIndex = 0;
        }

        //událost - okno se načetlo
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
            this.cbMyOnly.IsChecked = false;
            // Assign starts enabled only for admins, while it and the my-only box are shown only
            // to tech admins; Add uses Hidden, which keeps its layout space, rather than
            // Collapsed.
            this.btAssign.IsEnabled = IsLoggedUserAdmin;
            this.cbMyOnly.Visibility = IsLoggedUserTechAdmin ? Visibility.Visible : Visibility.Collapsed;
            this.btAssign.Visibility = IsLoggedUserTechAdmin ? Visibility.Visible : Visibility.Collapsed;
            this.btAdd.Visibility = IsLoggedUserAdmin ? Visibility.Visible : Visibility.Hidden;
        }

        //událost - klik na tlačítko OK
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //událost - klik na tlačítko ADD
        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            //spuštění okna pro zadání, opravu a nový požadavek
            ZakazniciEditWindow zakazniciWindow = new ZakazniciEditWindow();
            zakazniciWindow.Owner = this;
            zakazniciWindow.IsLoggedUserAdmin = IsLoggedUserAdmin;
            zakazniciWindow.IsLoggedUserNonBasic = IsLoggedUserNonBasic;
            bool? ret = zakazniciWindow.ShowDialog();
            //v případě, že byl potvrzen
            if (ret.Value)
            {
                LoadData();
                // If the box was ticked, unticking it runs cbMyOnly_Unchecked, which resets Assign
                // and reloads the full list again.
                this.cbMyOnly.IsChecked = false;
            }
        }

        //událost - klik na tlačítko ASSIGN
        private void btAssign_Click(object sender, RoutedEventArgs e)
        {
            Zakaznici cust = (Zakaznici)dgZakaznici.SelectedItem;
            if (cust == null) return;
            // Subscribers get a new object carrying only the number, name and ID, not the grid's
            // row itself.
            CurrCustomer = new Zakaznici();
            CurrCustomer.CisloOdberatele = cust.CisloOdberatele;
            CurrCustomer.Nazev = cust.Nazev;
            CurrCustomer.ZakaznikID = cust.ZakaznikID;
            AssignEventArgs args = new AssignEventArgs(CurrCustomer);
            OnAssign(args);
        }

        private void cbMyOnly_Checked(object sender, RoutedEventArgs e)
        {
            LoadMyData();
            // Own customers may be assigned by any user who can see the box, admin or not.
            this.btAssign.IsEnabled = true;
        }

        private void cbMyOnly_Unchecked(object sender, RoutedEventArgs e)
        {
            this.btAssign.IsEnabled = IsLoggedUserAdmin;
            LoadData();
        }

        //vyvolání eventu - AssignCustomer
        protected virtual void OnAssign(AssignEventArgs e)
        {
            // With no subscribers nothing happens.
            CustomerAssigned?.Invoke(this, e);
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            Zakaznici selected = (Zakaznici)dgZakaznici.SelectedItem;
            if (selected == null) return;
            //spuštění okna pro zadání, opravu a nový požadavek
            ZakazniciEditWindow zakazniciWindow = new ZakazniciEditWindow();
            //parametry
            zakazniciWindow.Owner = this;
            zakazniciWindow.ZakaznikID = selected.ZakaznikID;
            // Unlike Add, the ID and EditMode are passed, so the dialog receives the selected
            // customer.
            zakazniciWindow.EditMode = true;
            zakazniciWindow.IsLoggedUserAdmin = IsLoggedUserAdmin;
            zakazniciWindow.IsLoggedUserNonBasic = IsLoggedUserNonBasic;
            //zastavení odchodu z procedury do doby nastavení proměnné - do doby změny stavu okna
            bool? ret = zakazniciWindow.ShowDialog();
            //v případě, že byl potvrzen
            if (ret.Value)
            {
                LoadData();
                this.cbMyOnly.IsChecked = false;
            }
        }
    }
}
