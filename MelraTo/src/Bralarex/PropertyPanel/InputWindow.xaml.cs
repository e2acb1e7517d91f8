namespace Bralarex.PropertyPanel {


    /// <summary>
    /// InputWindow
    /// </summary>
    public partial class InputWindow : System.Windows.Window
    {
        public InputWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Focus waits for Loaded, so typing goes straight to tbValue without a click.
            this.tbValue.Focus();
        }
    }
}
