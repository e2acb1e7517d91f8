/*
 * A dialog that adds or edits a user with name, login, password, permission and active flag.
 * ZakaznikMode decides where the result goes: when it is true, the values are only placed in the
 * Uzivatel property for the caller to read, and when it is false they are written through
 * SelbeVanine. Window_Loaded loads the permission list, applies defaults and, when EditMode is
 * set, shows the existing user with a placeholder password. okButton_Click checks required fields,
 * matching passwords, login uniqueness on add, and the last-administrator rule on edit. It sets
 * DialogResult to true only when no check failed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SelbeVan;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for UzivateleEditWindow.xaml
    /// </summary>
    public partial class UzivateleEditWindow : Window
    {
        public bool EditMode = false;
        public bool ZakaznikMode = false;
        public Uzivatele Uzivatel { get; set; }

        public UzivateleEditWindow()
        {
            InitializeComponent();
            ZakaznikMode = false;

            // Uzivatel starts non-null. In edit mode the caller replaces it with the user being
            // edited.
            Uzivatel = new Uzivatele();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            List<UzivOpravneni> opravneni = new SelbeVanine().GetUzivateleOpravneniList(ZakaznikMode);
            cbOpravneni.ItemsSource = opravneni;
            // The default selection goes by position in the list, not by value, so the list loaded
            // for each mode must be long enough for that index. In edit mode SelectedValue then
            // overrides it.
            cbOpravneni.SelectedIndex = ZakaznikMode ? 1 : 3;
            chbAktivni.IsChecked = true;

            if (EditMode)
            {
                tbJmeno.Text = Uzivatel.Jmeno;
                tbPrijmeni.Text = Uzivatel.Prijmeni;
                tbPrihlasovaciJmeno.Text = Uzivatel.PrihlasovaciJmeno;
                cbOpravneni.SelectedValue = Uzivatel.Opravneni;
                // Six spaces fill both password boxes so the stored password is never shown. The
                // save handler treats that exact string as "unchanged".
                tbHeslo.Password = tbHeslo2.Password = "      ";
                chbAktivni.IsChecked = Uzivatel.Aktivni;
            }
            tbPrijmeni.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool bOK = true;
            // Only the surname and login name are required, and tbJmeno may stay empty. Password
            // boxes are checked separately below.
            foreach (var item in this.FindVisualChildren<TextBox>())
            {
                if (item != null)
                {
                    if (item.Text == "")
                    {
                        if (item.Name == "tbPrijmeni" || item.Name == "tbPrihlasovaciJmeno" || item.Name == "tbHeslo" || item.Name == "tbHeslo2")
                        {
                            item.Focus();
                            return;
                        }
                    }
                }
            }
            if (tbHeslo.Password == "")
            {
                tbHeslo.Focus();
                return;
            }
            if (tbHeslo2.Password == "")
            {
                tbHeslo2.Focus();
                return;
            }

            string jmeno = tbJmeno.Text;
            string prijmeni = tbPrijmeni.Text;
            string prihlasovaciJmeno = tbPrihlasovaciJmeno.Text;
            string heslo = tbHeslo.Password;
            string heslo2 = tbHeslo2.Password;
            // SelectedValue must hold an int, which means a permission is selected.
            int opravneni = (int)cbOpravneni.SelectedValue;
            bool aktivni = chbAktivni.IsChecked.Value;

            // A mismatch keeps the dialog open and sends focus back to the first password box.
            if (heslo != heslo2)
            {
                MessageBox.Show("Zadaná hesla nejsou stejná.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                tbHeslo.Focus();
                bOK = false;
            }
            if (bOK)
            {
                if (!EditMode)
                {
                    // Login uniqueness is checked only when adding. An edit can change the login
                    // name without this check.
                    if (SelbeVanine.ExistsUzivatel(prihlasovaciJmeno))
                    {
                        MessageBox.Show("Název uživatele již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                        bOK = false;
                    }
                    else
                    {
                        // In ZakaznikMode nothing is written through SelbeVanine. The new user
                        // exists only in the Uzivatel property after the dialog closes.
                        if (ZakaznikMode)
                        {
                            Uzivatel = new Uzivatele()
                            {
                                UzivatelID = Guid.NewGuid(),
                                Jmeno = jmeno,
                                Prijmeni = prijmeni,
                                PrihlasovaciJmeno = prihlasovaciJmeno,
                                Heslo = heslo,
                                Opravneni = opravneni,
                                Aktivni = aktivni
                            };
                        }
                        else
                        {
                            new SelbeVanine().AddUzivatel(jmeno, prijmeni, prihlasovaciJmeno, heslo, opravneni, aktivni);
                        }
                    }
                }
                else
                {
                    // When the placeholder is still present in both boxes, the stored password is
                    // kept. Untouched boxes give "      ", which is replaced by Uzivatel.Heslo.
                    // Typing anything else sets a new password.
                    if (heslo=="      ")
                    {
                        heslo = Uzivatel.Heslo;
                    }
                    // In ZakaznikMode the existing Uzivatel object is updated in place, so the
                    // caller's reference sees the changes even though nothing is written through
                    // SelbeVanine.
                    if (ZakaznikMode)
                    {
                        Uzivatel.Jmeno = jmeno;
                        Uzivatel.Prijmeni = prijmeni;
                        Uzivatel.PrihlasovaciJmeno = prihlasovaciJmeno;
                        Uzivatel.Heslo = heslo;
                        Uzivatel.Opravneni = opravneni;
                        Uzivatel.Aktivni = aktivni;
                    }
                    else
                    {
                        SelbeVanine k = new SelbeVanine();
                        // The permission checked is the one stored before this edit. Deactivation
                        // or demotion is refused only when IsPosledniAdmin reports true, and then
                        // nothing is saved.
                        if (Uzivatel.Opravneni==(int)UOpravneni.Administrator && (aktivni==false || opravneni!=(int)UOpravneni.Administrator) && k.IsPosledniAdmin())
                        {
                            MessageBox.Show("Administrátora nelze označit jako neaktivního, pokud neexistuje jiný aktivní administrátor.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                            bOK = false;
                        }
                        else
                        {
                            k.EditUzivatel(Uzivatel.UzivatelID, jmeno, prijmeni, prihlasovaciJmeno, heslo, opravneni, aktivni);
                        }
                    }
                }
            }

            // Every refusal above sets bOK to false, so the dialog closes with a true result only
            // after a successful add, edit or in-memory update.
            if (bOK)
            {
                DialogResult = true;
                Close();
            }
        }
    }
}
