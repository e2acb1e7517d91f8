/*
 * Lets the user pick a report type before printing or exporting. The caller sets KonstukceID,
 * TiskPozice and Export, then shows the dialog. When it closes with a true DialogResult, the
 * caller reads TypSestavy, FormatExportu and TiskPozice. Window_Loaded shapes which options are
 * visible, and okButton_Click turns the checked radio button into TypSestavy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for VyberSestavyWindow.xaml
    /// </summary>
    public partial class VyberSestavyWindow : Window
    {
        #region Propeties
        public Guid KonstukceID { get; internal set; }
        public bool TiskPozice { get; internal set; }
        public bool Export { get; internal set; }

        #endregion

        #region fields

        /// <summary>
        /// Cenova from both the constructor and Window_Loaded until the OK handler or the Export
        /// branch changes it.
        /// </summary>
        public TypTiskSestavy TypSestavy;
        public FormatExportSestavy FormatExportu;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public VyberSestavyWindow()
        {
            InitializeComponent(); TypSestavy = TypTiskSestavy.Cenova; FormatExportu = FormatExportSestavy.Excel;
        }

        #endregion

        #region Event handlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Resets to Cenova on every load, so only the Export branch below starts with another
            // type.
            TypSestavy = TypTiskSestavy.Cenova;

            // Position printing shows the range panel and hides the Sestavy option, so that type
            // cannot be picked then.
            if (TiskPozice)
            {
                spRozsah.Visibility = Visibility.Visible;
                rbSeznamPozic.Visibility = Visibility.Collapsed;
            }

            if (Export)
            {
                Title = "Export do souboru";
                // FormaExcel is set only here; the OK handler never touches FormatExportu, so
                // without Export it stays Excel from the constructor.
                FormatExportu = FormatExportSestavy.FormaExcel;
                rbCenovyList.Visibility = Visibility.Collapsed;
                rbVyrobniList.Visibility = Visibility.Collapsed;
                TypSestavy = TypTiskSestavy.SumarKomponent;
                rbSumarKomponent.IsChecked = true;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // First checked button in this order wins; if none is checked, TypSestavy keeps the
            // value set on load.
            if (this.rbVyrobniList.IsChecked.Value)
            {
                this.TypSestavy = TypTiskSestavy.Vyrobni;
            }
            else if (this.rbCenovyList.IsChecked.Value)
            {
                this.TypSestavy = TypTiskSestavy.Cenova;
            }
            else if (this.rbSumarKomponent.IsChecked.Value)
            {
                this.TypSestavy = TypTiskSestavy.SumarKomponent;
            }
            else if (this.rbSeznamPozic.IsChecked.Value)
            {
                this.TypSestavy = TypTiskSestavy.Sestavy;
            }

            // Overwrites the caller's TiskPozice, which therefore only affects the initial layout.
            this.TiskPozice = this.rbPozice.IsChecked.Value;

            this.DialogResult = true;

            Close();
        }
        #endregion
    }
}
