namespace SeldaNor
{
    #region using

    using System.Windows;
    using System.Windows.Controls;
    using System;
    using SelbeVan;

    #endregion

    /// <summary>
    /// Interaction logic for TextyEditWindow.xaml
    /// </summary>
    public partial class TextyEditWindow : Window
    {
        #region Public Members

        /// <summary>
        /// Edit mode if not false (false = add mode)
        /// </summary>
        public bool EditMode = false;

        #endregion

        #region Public Properties
		
        /// <summary>
        /// ZakaznikID
        /// </summary>
		public Guid ZakaznikID { get; set; }


        /// <summary>
        /// Text
        /// </summary>
        public Texty Text { get; set; }

        #endregion

        #region Ctors

        /// <summary>
        /// Default ctor
        /// </summary>
        public TextyEditWindow()
        {
            InitializeComponent();
            // This runs before any object initializer, so a ZakaznikID set in the caller's
            // initializer still applies.
            ZakaznikID = Guid.Empty;
        }

        #endregion


        #region Events OK
        /// <summary>
        /// On click OK
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool closeCondition = true;

            // Check for empty TextBoxes and focus the first one
            foreach (var child in Extensions.FindVisualChildren<TextBox>(this))
            {
                // Every TextBox in the window is required, so any TextBox added to the XAML
                // becomes mandatory too. Only an exactly empty string counts, so whitespace
                // passes. The dialog stays open and shows no message.
                if (child != null && child.Text == "")
                {
                    child.Focus();
                    return;
                }
            }

            var zkratka = tbOznaceni.Text;

            if (!EditMode)
            {
                if (SelbeVanine.ExistsTextZkratka(zkratka))
                {
                    MessageBox.Show("Zkratka textu již existuje. Zadejte jinou zkratku.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    closeCondition = false;
                }
                else
                {
                    // Add Text
                    var textyID = new SelbeVanine().AddText(zkratka, tbText.Text, ZakaznikID);

                    // Return value
                    Text = new Texty()
                    {
                        TextyID = textyID,
                        Text = tbText.Text,
                        Zakaznik = ZakaznikID,
                        Zkratka = zkratka
                    };
                }
            }
            else
            {
                // Edit mode also passes the customer and the edited text's own ID to the duplicate
                // check, while add mode checks the abbreviation alone.
                if (SelbeVanine.ExistsTextZkratka(zkratka, ZakaznikID, Text.TextyID))
                {
                    MessageBox.Show("Zkratka textu již existuje. Zadejte jinou zkratku.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    closeCondition = false;
                }
                else
                {
                    // Edit Text
                    new SelbeVanine().EditText(Text.TextyID, zkratka, tbText.Text);

                    // Return value
                    Text = new Texty()
                    {
                        Text = tbText.Text,
                        Zkratka = zkratka
                    };
                }
            }

            // A refused abbreviation keeps the dialog open with the typed values. Only a saved add
            // or edit returns true, which tells the list window to reload.
            if (closeCondition)
            {
                // Call close with OK
                DialogResult = true;
                Close();
            }
        }

        #endregion

        #region Events Other
        /// <summary>
        /// On load window
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event args</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus
            tbOznaceni.Focus();

            // Fill TextBoxes in Edit mode
            if (EditMode)
            {
                // EditMode requires Text to be set before the window loads. Text fills both boxes
                // here and supplies TextyID on OK.
                tbOznaceni.Text = this.Text.Zkratka;
                tbText.Text = this.Text.Text;
            }
        }

        #endregion // Events
    }

}
