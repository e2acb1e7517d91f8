/*
 * Lets the user pick one Zakaznici row and returns its ID through Zakaznik with DialogResult true.
 * Which rows are offered depends on the logged user's role, read from the main window's userMng.
 */
using SelbeVan;
using System;
using System.Linq;
using System.Windows;

namespace SeldaNor
{    
    public partial class ZakazniciOverviewWindow : Window
    {
        public Guid Zakaznik { get; set; }

        public ZakazniciOverviewWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVanine eng = new SelbeVanine();
            var ZakazniciList = new System.Collections.Generic.List<SelbeVan.Zakaznici>();

            var mainWin = (MainWindow)System.Windows.Application.Current.MainWindow;

            // Admin is tested first, so it wins over tech admin. A user with neither role keeps
            // the empty list and sees an empty grid.
            if (mainWin.userMng.IsLoggedUserAdmin)
            {
                ZakazniciList = eng.GetZakazniciList();

            }
            else if (mainWin.userMng.IsLoggedUserTechAdmin)
            {
                ZakazniciList = eng.GetZakazniciList(mainWin.userMng.LoggedUser.UzivatelID);
            }
            dgZakaznici.ItemsSource = ZakazniciList;
            if (ZakazniciList.Count() > 0) dgZakaznici.SelectedIndex = 0;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected, OK does nothing and the window stays open.
            if (dgZakaznici.SelectedValue == null) return;

            Zakaznik = (Guid)dgZakaznici.SelectedValue;

            DialogResult = true;
            Close();
        }
    }
}
