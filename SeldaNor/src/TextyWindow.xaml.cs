namespace SeldaNor
{
    #region using

    using System.Windows;
    using System.Windows.Controls;
    using SelbeVan;
    using System;

    #endregion

    /// <summary>
    /// Interaction logic for TextyWindow.xaml
    /// </summary>
    public partial class TextyWindow : Window
    {
        #region Ctors

        /// <summary>
        /// Main ctor
        /// </summary>
        public TextyWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Load Data
        /// <summary>
        /// Load data and fill the data grid
        /// </summary>
        private void LoadData()
        {
            // Get texts
            var texty = new SelbeVanine().GetTextyList();

            // DataSource
            dgTexty.ItemsSource = texty;

            // Select first row, if exists
            if (texty.Count > 0)
                dgTexty.SelectedIndex = 0;

            // Enable buttons
            btEdit.IsEnabled = btDelete.IsEnabled = texty.Count > 0;
        }
        #endregion

        #region Events
        /// <summary>
        /// On load window
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Edit and Delete keep their XAML state until this first load sets them by row count.
            LoadData();
        }

        #region Events Bottom Menu

        /// <summary>
        /// On click OK
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Close window
            Close();
        }
        #endregion // Events Bottom Menu

        #region Events Right menu
        /// <summary>
        /// On click Add
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new TextyEditWindow
            {
                Owner = this
            };
            // ShowDialog returns false when the dialog is cancelled, so Value always has a value
            // and the grid reloads only after OK.
            if (dlg.ShowDialog().Value)
                LoadData();
        }


        /// <summary>
        /// On click Edit
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            // LoadData selects the first row and enables Edit and Delete only when rows exist, so
            // this relies on a row being selected.
            var item = (Texty)dgTexty.SelectedItem;
            // Edit mode to dialog
            var dlg = new TextyEditWindow
            {
                EditMode = true,
                Text = item,
                Owner = this
            };
            // The dialog gets the grid's own row object. After OK the grid is reloaded from the
            // engine, not from dlg.Text.
            if (dlg.ShowDialog().Value)
                LoadData();
        }

        /// <summary>
        /// On click Delete
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            var eng = new SelbeVanine();

            // The cast, the usage check and the delete all run inside the try. Any exception is
            // shown as a warning, and the grid is still reloaded below.
            try
            {
                var textId = ((Texty)dgTexty.SelectedItem).TextyID;
                // A text in use is refused before the user is asked to confirm.
                if (eng.IsTextUsed(textId))
                {
                    MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // Confirm Delete 
                    if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Delete Text
                        eng.DeleteText(textId);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Refresh data grid
            LoadData();
        }

        #endregion // events Right menu
        #endregion // Events
    }
}
