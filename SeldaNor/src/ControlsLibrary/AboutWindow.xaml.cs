using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ControlsLibrary
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// Set this before the window loads, because Window_Loaded reads it only once, into the
        /// logo.
        /// </summary>
        public BitmapImage Image { get; set; }
        public AboutWindow()
        {
            InitializeComponent();
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            lVersion.Content = string.Format("Verze : {0}", assembly.GetName().Version);
            iLogo.Source = Image;
            // The entry assembly is the started program, which need not be this library's
            // assembly.
            var fileReader = System.Diagnostics.FileVersionInfo.GetVersionInfo(
                (System.Reflection.Assembly.GetEntryAssembly().Location));
            lName.Content = fileReader.ProductName;
            lDescription.Text = fileReader.Comments;
            lCopyright.Content = fileReader.LegalCopyright;
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
