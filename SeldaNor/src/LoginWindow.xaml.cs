/*
 * A login dialog checks the typed name and password against the SelbeVanine engine, optionally
 * remembers them in per-user application settings, and fills them back in when the window loads. A
 * successful click applies an extra assignment check for permission levels above Technik, then
 * saves or clears the stored credentials and closes with DialogResult true. The name is stored
 * only as Base64 text, while the password is protected with Windows DPAPI for the current user
 * before being Base64-encoded.
 */
namespace SeldaNor
{
    using System;
    using System.Security.Cryptography;
    using System.Windows;
    using SelbeVan;

    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            this.InitializeComponent();

            // Puts the caret in the name box so typing can start at once.
            this.tbJmeno.Focus();
        }

        /// <summary>
        /// Uzivatele
        /// </summary>
        public Uzivatele Uzivatel { get; set; }

        #region Events

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            SelbeVanine engine = null;
            var exists = false;
            // Set when the engine throws, so the generic invalid-combination text does not replace
            // the exception message already shown.
            var error = false;
            try
            {
                engine = new SelbeVanine();
                exists = engine.ExistsAktivniJmenoHeslo(this.tbJmeno.Text, this.tbHeslo.Password);
            }
            catch (Exception ex)
            {
                this.lblChyba.Content = ex.Message;
                error = true;
            }

            // Check the username and the password
            if (exists)
            {
                // The engine is non-null here, because exists can only be true after the
                // constructor succeeded.
                this.Uzivatel = engine.GetUzivatel(this.tbJmeno.Text, this.tbHeslo.Password);

                // Users with a lower permission level must be assigned to a worker
                if (this.Uzivatel.Opravneni > (int)UOpravneni.Technik)
                {
                    // With &=, a failed assignment check turns exists false, so the dialog stays
                    // open for such a user.
                    exists &= engine.IsUserAssigned(this.Uzivatel.UzivatelID);
                }

                // Final step
                if (exists)
                {
                    if (this.chbSavePassword.IsChecked == true)
                    {
                        SeldaNor.Properties.Settings.Default.LoginUsername = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(this.tbJmeno.Text));
                        // Null entropy with CurrentUser scope means only the same Windows account
                        // can unprotect the value, and Base64 makes the bytes fit a string
                        // setting.
                        SeldaNor.Properties.Settings.Default.LoginPassword = System.Convert.ToBase64String(ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(this.tbHeslo.Password), null, DataProtectionScope.CurrentUser));
                        SeldaNor.Properties.Settings.Default.Save();
                    }
                    else
                    {
                        // Clearing both values stops the next Window_Loaded from pre-filling
                        // anything.
                        SeldaNor.Properties.Settings.Default.LoginUsername = string.Empty;
                        SeldaNor.Properties.Settings.Default.LoginPassword = string.Empty;
                        SeldaNor.Properties.Settings.Default.Save();
                    }

                    this.DialogResult = true;
                    this.Close();
                }
            }
            else
            {
                if (!error)
                {
                    this.lblChyba.Content = "Neplatná kombinace jména a hesla";
                }
            }

            // The label is made visible on every path, including after a successful Close.
            this.lblChyba.Visibility = Visibility.Visible;
            this.tbHeslo.Focus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Reload replaces the in-memory setting values with the persisted ones.
            SeldaNor.Properties.Settings.Default.Reload();
            // Ticked again only if a stored password is read back without an exception.
            this.chbSavePassword.IsChecked = false;
            if (!string.IsNullOrEmpty(SeldaNor.Properties.Settings.Default.LoginUsername))
            {
                try
                {
                    // Text that is not valid Base64 is swallowed, which leaves the name box empty.
                    this.tbJmeno.Text = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(SeldaNor.Properties.Settings.Default.LoginUsername));
                }
                catch (Exception)
                {
                }
            }

            if (!string.IsNullOrEmpty(SeldaNor.Properties.Settings.Default.LoginUsername))
            {
                try
                {
                    this.tbHeslo.Password = ReadStoredPassword(SeldaNor.Properties.Settings.Default.LoginPassword);
                    this.chbSavePassword.IsChecked = true;
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion Events

        /// <summary>
        /// Invalid Base64 throws FormatException here, and the caller's empty catch absorbs it.
        /// </summary>
        private static string ReadStoredPassword(string stored)
        {
            var data = System.Convert.FromBase64String(stored);
            try
            {
                // If Unprotect throws CryptographicException, the decoded bytes are read as plain
                // UTF-8 instead.
                return System.Text.Encoding.UTF8.GetString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
            }
            catch (CryptographicException)
            {
                // Value saved by an earlier version without user-scoped protection
                return System.Text.Encoding.UTF8.GetString(data);
            }
        }
    }
}
