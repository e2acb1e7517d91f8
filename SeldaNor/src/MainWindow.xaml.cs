/*
 * Hosts the application's main window. On load it makes sure the export-folder setting points at
 * an existing directory, clears the file cache, asks for a login and then may check for a newer
 * version in the background. A successful login stores the user in the UserManager, whose admin
 * and tech-admin flags then decide which commands the Can* handlers enable; cancelling the login
 * closes the window. The update check calls CheckServer on a worker thread and passes its answer
 * to the completion handler through the ExistsNewVersion field. Most Executed handlers open one
 * owned modal window, passing the user, customer or role flags that window needs, and the customer
 * list reports a chosen customer back through an event.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Windows.Forms;
using AutoUpdateClient.Simple;
using System.ComponentModel;
using SeldaNor.Properties;
using System.IO;
using System.Data.SqlClient;
using Microsoft.Data.ConnectionUI;
using System.Data.Entity.Core.EntityClient;
using SelbeVan;
using ControlsLibrary;
using System.Windows.Controls;
using System.ComponentModel.Design.Serialization;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static, so other code can reach it through MainWindow.tempConfig; each constructed
        /// MainWindow reassigns it from TemporaryConfig.Instance rather than creating its own.
        /// </summary>
        public static TemporaryConfig tempConfig;
        /// <summary>
        /// Holds the logged-in user and the chosen customer. The Can* handlers dereference it, so
        /// the constructor creates it before any command can be queried.
        /// </summary>
        public UserManager userMng { get; set; }
        /// <summary>
        /// Window_Loaded calls Any on this array, so the caller must assign it, even if only with
        /// an empty array, before the window loads.
        /// </summary>
        public string[] Arguments { get; set; }
        /// <summary>
        /// Written by BackgroundWorker_DoWork on a worker thread and read by
        /// BackgroundWorker_RunWorkerCompleted, which BackgroundWorker raises only after DoWork has
        /// returned; it stays false if the check throws.
        /// </summary>
        private bool ExistsNewVersion;
        /// <summary>
        /// Static; each run of Window_Loaded replaces it with a new worker.
        /// </summary>
        static BackgroundWorker backgroundWorker;

        /// <summary>
        /// Only registers the gesture and creates shared objects; the login waits for
        /// Window_Loaded, where this window has been shown and can serve as the dialog's Owner.
        /// </summary>
        public MainWindow()
        {
            // ApplicationCommands.Close is a static command shared by the whole application, so
            // Alt+X becomes a Close gesture wherever that command is bound; in this window it
            // reaches CloseExecuted.
            ApplicationCommands.Close.InputGestures.Add(new KeyGesture(Key.X, ModifierKeys.Alt));

            InitializeComponent();
            userMng = new UserManager();
            tempConfig = TemporaryConfig.Instance;
        }

        /// <summary>
        /// The steps run in a fixed order: the export folder and cache are prepared first, then the
        /// login dialog, and the update worker is created only after the login dialog returns.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Trace for an empty setting: the first branch stores the default, then
            // Directory.Exists tests that default; if Documents\SeldaNor does not exist yet, the
            // second branch stores the same value again and creates the folder.
            var path = Settings.Default.ExportDir;

            // The chained assignment updates both the captured local path and the saved setting,
            // so the checks below always test the value that was just stored.
            var setDefaultExportDir = new Action(delegate ()
            {
                path = Settings.Default.ExportDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SeldaNor");
                Settings.Default.Save();
            });

            if (string.IsNullOrEmpty(path))
            {
                setDefaultExportDir();
            }
            // A configured folder that no longer exists is not recreated. The setting is reset to
            // the default under the user's Personal folder, and that default is created instead.
            // For example, a deleted D:\Export becomes Documents\SeldaNor.
            if (!Directory.Exists(path))
            {
                setDefaultExportDir();
                // path already holds the default here, because the Action wrote to the captured
                // local.
                Directory.CreateDirectory(path);
            }

            // Runs before the login, so the cache is emptied even when the login is cancelled.
            new SelbeVan.FileCache().Clear();

            // The modal login blocks the rest of this method until the dialog closes.
            LoginWindow loginWindow = new LoginWindow();
            loginWindow.Owner = this;

            // ShowDialog returns a nullable bool; only an explicit true counts as a successful
            // login, while false and null both take the cancel branch.
            var r1 = loginWindow.ShowDialog();
            if (r1 == true)
            {
                // The user must be stored first, because the role flags and the user name read
                // below come from it.
                this.userMng.LoggedUser = loginWindow.Uzivatel;
                // Native properties need admin rights, and the user menu needs tech-admin rights.
                miNativniVlastnosti.IsEnabled = userMng.IsLoggedUserAdmin;
                miUzivatele.IsEnabled = userMng.IsLoggedUserTechAdmin;
                lblUser.Content = userMng.UserName;
                imgUser.DataContext = userMng.LoggedUser.Opravneni;
            }
            else
            { 
                // Uživatel v loginu dal storno
                Close(); 
            }

            #region update
            // Progress reporting and cancellation are off, so the worker's only outputs are
            // ExistsNewVersion and the completion event.
            backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = false,
                WorkerSupportsCancellation = false,
            };

            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;

            // Each argument is trimmed and lowercased, so " NoUpdate " or "NOUPDATE" also skips
            // the check. Otherwise the worker is started from the UI thread, so its completion
            // handler runs back on the UI thread, where it may show a message box and close the
            // window.
            if (!Arguments.Any(a => a.Trim().ToLower().Equals("noupdate")))
            {
                // Pustíme background worker, aby kontroloval
                backgroundWorker.RunWorkerAsync();
            }

            #endregion update
        }

        #region update
        /// <summary>
        /// Runs on a thread-pool thread, so it touches no UI and only stores the server's answer.
        /// An exception from CheckServer goes into the completion event's Error and leaves
        /// ExistsNewVersion false.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var client = new AutoUpdateEngine();
            // Vrací true, když je ok - procházím aktuální verzi (není k updatu)
            // Vrací false, když není ok - není aktuální verze, je nutné updatovat
            ExistsNewVersion = !client.CheckServer();
        }

        /// <summary>
        /// When a newer version is reported, both answers close the main window: OK downloads
        /// first, Cancel closes at once. When none is reported, nothing happens and the session
        /// continues.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (ExistsNewVersion)
            {
                // Fully qualified because both System.Windows and System.Windows.Forms are
                // imported and both define MessageBox.
                if (System.Windows.MessageBox.Show("Nalezena nová verze aplikace. Bude automaticky instalována.", "Nová verze", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) == MessageBoxResult.OK)
                {
                    // DownloadFile runs synchronously on the UI thread, so the hourglass is shown
                    // around it, then hidden and disposed before the window closes.
                    var ho = new WPFUtils.HourGlass();
                    ho.Show(true);
                    var client = new AutoUpdateEngine();
                    client.DownloadFile();
                    ho.Show(false);
                    ho.Dispose();
                    this.Close();
                    // Nepokračujeme
                    return;
                }
                // Nepokračujeme
                this.Close();
            }
        }

        #endregion update

        /// <summary>
        /// Can* handlers decide whether their command is enabled. WPF calls them repeatedly, so
        /// they only read the user manager's flags. Three levels appear here: always true, admin
        /// only and tech admin only.
        /// </summary>
        private void CanVlastnostiOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }

        private void VlastnostiOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Owner ties the modal dialog to the main window, so it stays in front of it and is
            // minimised with it; admin catalogue windows like this one receive nothing else.
            VlastnostiWindow win = new VlastnostiWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void TypyOtvirkyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TypyOtvirkyWindow win = new TypyOtvirkyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }
        private void CanTypyOtvirkyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }

        private void CanSettings(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void SettingsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SettingsWindow win = new SettingsWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanDilyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The Dily, Varianty, Podskupiny, Skupiny and Sestavy commands all open ObjectTabWindow;
        /// they differ only in the startTab value set before ShowDialog.
        /// </summary>
        private void DilyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ObjectTabWindow otw = new ObjectTabWindow
            {
                startTab = StartTab.Dily,
                Owner = this
            };
            otw.ShowDialog();
        }

        private void CanObjectVariantyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ObjectVariantyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ObjectTabWindow otw = new ObjectTabWindow
            {
                Owner = this,
                startTab = StartTab.Varianty
            };
            otw.ShowDialog();
        }

        private void CanObjectPodskupinyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void ObjectPodskupinyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ObjectTabWindow otw = new ObjectTabWindow
            {
                Owner = this,
                startTab = StartTab.Podskupiny
            };
            otw.ShowDialog();
        }

        private void CanObjectSkupinyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void ObjectSkupinyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ObjectTabWindow otw = new ObjectTabWindow
            {
                Owner = this,
                startTab = StartTab.Skupiny
            };
            otw.ShowDialog();
        }
        private void CanObjectSestavyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ObjectSestavyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ObjectTabWindow otw = new ObjectTabWindow
            {
                Owner = this,
                startTab = StartTab.Sestavy
            };
            otw.ShowDialog();
        }
        /// <summary>
        /// Target of ApplicationCommands.Close, including the Alt+X gesture added in the
        /// constructor.
        /// </summary>
        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
        private void CanTvaryOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }

        private void TvaryOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TvaryDefWindow win = new TvaryDefWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        /// <summary>
        /// Always false, so the command that opens TvaryWindow stays disabled and
        /// TvaryOldOverviewExecuted cannot be reached through it.
        /// </summary>
        private void CanTvaryOldOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
        }

        private void TvaryOldOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TvaryWindow win = new TvaryWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanBarvyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }

        private void BarvyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            BarvyWindow win = new BarvyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanZalamovaniOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void ZalamovaniOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ZalamovaniWindow win = new ZalamovaniWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanTypySestavOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void TypySestavOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TypySestavWindow win = new TypySestavWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        /// <summary>
        /// Customers need tech-admin rights, the same level as Kliky and Doplnky; most other
        /// catalogue windows need only admin rights.
        /// </summary>
        private void CanZakazniciOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserTechAdmin;
        }
        private void ZakazniciOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The role flags are bools read when the window opens, so a later change in the user
            // manager does not reach this open window.
            ZakazniciWindow win = new ZakazniciWindow
            {
                Owner = this,
                IsLoggedUserTechAdmin = userMng.IsLoggedUserTechAdmin,
                IsLoggedUserAdmin = userMng.IsLoggedUserAdmin,
                IsLoggedUserNonBasic = userMng.IsLoggedUserNonBasic,
                CurrUser = userMng.LoggedUser.UzivatelID,
            };

            // The handler is attached only while the modal dialog is open and is removed after
            // ShowDialog returns, so the window's event keeps no reference to this handler
            // afterwards.
            win.CustomerAssigned += ZakazniciWindow_CustomerAssigned;
            win.ShowDialog();
            win.CustomerAssigned -= ZakazniciWindow_CustomerAssigned;

        }

        /// <summary>
        /// A null AssignedCustomer is ignored, so CurrentCustomer and its label keep their previous
        /// value. A non-null customer replaces CurrentCustomer, which KonstrukceOverviewExecuted
        /// later passes to ZakazkyWindow.
        /// </summary>
        private void ZakazniciWindow_CustomerAssigned(object sender, AssignEventArgs e)
        {
            if (e.AssignedCustomer != null)
            {
                userMng.CurrentCustomer = e.AssignedCustomer;
                lblCustomer.Content = userMng.CustomerName;
            }
        }

        private void CanDruhyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void DruhyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DruhyWindow win = new DruhyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }
        private void CanRabatoveSkupinyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void RabatoveSkupinyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            RabatoveSkupinyWindow win = new RabatoveSkupinyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanModelyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void ModelyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ModelyWindow win = new ModelyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanOpracovaniOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void OpracovaniOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            OpracovaniWindow win = new OpracovaniWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanProfiloveSystemyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void ProfiloveSystemyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ProfiloveSystemyWindow win = new ProfiloveSystemyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanSestavyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SestavyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Receives the whole logged user object, whereas ZakazniciWindow receives only the
            // user's ID.
            HotoveSestavyWindow win = new HotoveSestavyWindow
            {
                Owner = this,
                CurrUser = userMng.LoggedUser
            };
            win.ShowDialog();
        }

        private void CanKonstrukceOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void KonstrukceOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // CurrCustomer is whatever CustomerAssigned last stored.
            // ZakazniciWindow_CustomerAssigned is the only place in this class that sets
            // CurrentCustomer, so before any assignment it holds the user manager's initial value.
            ZakazkyWindow win = new ZakazkyWindow
            {
                Owner = this,
                CurrCustomer = userMng.CurrentCustomer,
                CurrUser = userMng.LoggedUser
            };
            win.ShowDialog();
        }

        private void CanUsersOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UsersOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Every user may open the user list, but AllowEdit limits changes to admins;
            // PrirazeniUzivateluOverviewExecute follows the same pattern.
            UzivateleWindow win = new UzivateleWindow
            {
                Owner = this,
                AllowEdit = userMng.IsLoggedUserAdmin,
            };
            win.ShowDialog();
        }
        private void CanPrirazeniUzivateluOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void PrirazeniUzivateluOverviewExecute(object sender, ExecutedRoutedEventArgs e)
        {
            PrirazeniUzivateluWindow win = new PrirazeniUzivateluWindow
            {
                Owner = this,
                AllowEdit = userMng.IsLoggedUserAdmin
            };
            win.ShowDialog();
        }

        private void CanMaterialyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }

        private void MaterialyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MaterialyWindow win = new MaterialyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanNalehavkyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }

        private void NalehavkyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            NalehavkyWindow win = new NalehavkyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanOsyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void OsyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            OsyWindow win = new OsyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanVuleOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void VuleOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            VuleWindow win = new VuleWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanPolodrazkyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void PolodrazkyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PolodrazkyWindow win = new PolodrazkyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanBezpecnostiOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void BezpecnostiOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            BezpecnostiWindow win = new BezpecnostiWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanDornyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void DornyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DornyWindow win = new DornyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanDoprava(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void DopravaExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DopravyWindow win = new DopravyWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanOtviraniOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }

        private void OtviraniOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            OtviraniWindow win = new OtviraniWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanPoziceOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserAdmin;
        }
        private void PoziceOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            PoziceWindow win = new PoziceWindow
            {
                Owner = this
            };
            win.ShowDialog();
        }

        private void CanKlikyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserTechAdmin;
        }
        private void KlikyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            KlikyWindow win = new KlikyWindow
            {
                Owner = this
            };
           win.ShowDialog();
        }
        private void CanDoplnkyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.userMng.IsLoggedUserTechAdmin;
        }
        private void DoplnkyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DoplnkyWindow win = new DoplnkyWindow
            {
                Owner = this
            };
            var res = win.ShowDialog();
            // HasValue is checked before Value is read, because reading Value on a null bool?
            // throws InvalidOperationException.
            if (res.HasValue)
            {
                bool isOk = res.Value;

            }
        }

        private void CanAbout(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void AboutExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            AboutWindow win = new ControlsLibrary.AboutWindow
            {
                Owner = this
            };
            // Pack URI that points to an image resource in the application assembly; it is set
            // after the initializer and before ShowDialog, so the window has it when it opens.
            win.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/Images/RTkovani.jpg"));
            win.ShowDialog();
        }

        private void CanObjednavkyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void ObjednavkyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Like the HotoveSestavy and Zakazky windows, this one receives the logged user
            // object.
            ObjednavkyWindow win = new ObjednavkyWindow
            {
                Owner = this,
                CurrUser = userMng.LoggedUser
            };
            var res = win.ShowDialog();
            if (res.HasValue)
            {
                bool isOk = res.Value;

            }
        }

        private void CanObjednaciMistaOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void ObjednaciMistaOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ObjednaciMistaWindow win = new ObjednaciMistaWindow
            {
                Owner = this
            };
            var res = win.ShowDialog();
            if (res.HasValue)
            {
                bool isOk = res.Value;

            }
        }

        private void CanSadyDilu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void SadyDiluExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            SadyDiluWindow win = new SadyDiluWindow
            {
                Owner = this
            };
            var res = win.ShowDialog();
            if (res.HasValue)
            {
                bool isOk = res.Value;

            }
        }

        private void CanTextyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void TextyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            TextyWindow win = new TextyWindow
            {
                Owner = this, 
            };
            var res = win.ShowDialog();
            if (res.HasValue)
            {
                bool isOk = res.Value;

            }
        }


        private void CanUserSettings(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Lets the user pick the export folder, starting from the current setting; Cancel leaves
        /// the setting as it was. The chosen path is saved without further checks, but
        /// Window_Loaded resets it to the default on the next start if the folder no longer exists.
        /// </summary>
        private void UserSettingsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.SelectedPath = Settings.Default.ExportDir;
            // FolderBrowserDialog is a Windows Forms dialog, so its result is the Forms
            // DialogResult rather than a nullable bool.
            if (fb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Settings.Default.ExportDir = fb.SelectedPath;
                Settings.Default.Save();
            }
        }

        private void CanHotoveSestavyMaterialyOverview(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void HotoveSestavyMaterialyOverviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens without user or role data, and its CanExecute is always true, so any logged
            // user can reach it.
            HotoveSestavyMaterialyWindow win = new HotoveSestavyMaterialyWindow
            {
                Owner = this,
            };
            var res = win.ShowDialog();
            if (res.HasValue)
            {
                bool isOk = res.Value;

            }
        }
    }
}
