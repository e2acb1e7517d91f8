/*
 * Shows and changes the "SeldaNorEntities" connection string in the application configuration. On
 * load, ConnectionStringBuilder.GetPureConnectionString reduces the stored string to the form
 * shown in the text box. Dir_Click opens a DataConnectionDialog seeded with that text. When the
 * user confirms, it saves the rebuilt string to the exe configuration and refreshes the
 * connectionStrings section, so later reads in this process see the new value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The string is read from the configuration merged with the user-level files, while
            // Dir_Click saves to the application-level file.
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal);
            // If there is no "SeldaNorEntities" entry, the indexer returns null and reading
            // ConnectionString throws.
            string currentString = config.ConnectionStrings.ConnectionStrings["SeldaNorEntities"].ConnectionString;
            // The text box holds the form handed to DataConnectionDialog. The stored form is
            // rebuilt from it with "SeldaNorModel" before saving.
            tbConnectionString.Text = ConnectionStringBuilder.GetPureConnectionString(currentString);
        }

        private void Dir_Click(object sender, RoutedEventArgs e)
        {

            Microsoft.Data.ConnectionUI.DataConnectionDialog dlg = new Microsoft.Data.ConnectionUI.DataConnectionDialog();
            Microsoft.Data.ConnectionUI.DataConnectionConfiguration cfg = new Microsoft.Data.ConnectionUI.DataConnectionConfiguration(null);

            // The dialog is configured before its connection string is assigned. SaveConfiguration
            // below runs whether or not the user confirmed.
            cfg.LoadFixedConfiguration(dlg);
            dlg.ConnectionString = tbConnectionString.Text;

            if (Microsoft.Data.ConnectionUI.DataConnectionDialog.Show(dlg) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string newString = ConnectionStringBuilder.GetSqlConnectionString(dlg.ConnectionString, "SeldaNorModel");
                    System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                    config.ConnectionStrings.ConnectionStrings["SeldaNorEntities"].ConnectionString =  newString;
                    config.Save(System.Configuration.ConfigurationSaveMode.Modified, true);
                    // Without this, ConfigurationManager would keep serving its cached copy of
                    // connectionStrings in this process.
                    System.Configuration.ConfigurationManager.RefreshSection("connectionStrings");

                    // The box keeps the plain dialog form, matching what Window_Loaded shows.
                    tbConnectionString.Text = dlg.ConnectionString;

                }
                catch (Exception ex)
                {
                    // A failure while building or saving shows the message and leaves the text box
                    // unchanged.
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            cfg.SaveConfiguration(dlg);

        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // OK only closes the window, because saving already happened in Dir_Click.
            Close();
        }
    }
}
