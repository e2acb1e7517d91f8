using System.Windows;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // MainWindow reads Arguments in Window_Loaded ("noupdate" skips the update check), and
            // other windows reach its userMng through Application.Current.MainWindow.
            MainWindow win = new MainWindow
            {
                Arguments = e.Args
            };
            Application.Current.MainWindow = win;
            win.Show();
        }
    }
}
