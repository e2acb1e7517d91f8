/*
 * Edits the quantity of one part entry of an order. On load it fills the labels and number box
 * from DilPozice, so DilPozice must be set before the window opens. On OK it either saves the new
 * quantity or removes the entry, then closes with a true result.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;

namespace SeldaNor
{
    public partial class DilyPocetWindow : Window
    {
        public SumarDiluZakazky DilPozice { get; internal set; }
        public bool EditMode { get; internal set; }
        public Guid ZakazkaID { get; internal set; }

        public DilyPocetWindow()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty box leaves zero here, so clearing the value deletes the part entry instead
            // of saving 0.
            decimal mnozstvi = 0;

            if (sudHodnota.Value.HasValue)
                mnozstvi = sudHodnota.Value.Value;
            SelbeVanine engine = new SelbeVanine();
            if (mnozstvi > 0)
                engine.EditDilSumareZakazky(DilPozice.DilZakazkyID, mnozstvi);
            else
                engine.DeleteDilSumareZakazky(DilPozice.DilZakazkyID);

            this.DialogResult = true;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            short maxPocetDilu = short.MaxValue;
            lDilOznaceni.Content = DilPozice.Oznaceni;
            lDilNazev.Content = DilPozice.Nazev;
            Jednotky jednotka = new SelbeVanine().GetJednotky(DilPozice.Dil);
            // Units marked as whole numbers limit the box to integers; any other unit allows
            // decimals.
            sudHodnota.FormatType = jednotka.CeleCislo ? Bralarex.UpDownNumUniversal.UpDownNumUniversal.NumFormatType.Integer :
                Bralarex.UpDownNumUniversal.UpDownNumUniversal.NumFormatType.Decimal;
            sudHodnota.Maximum = maxPocetDilu;
            sudHodnota.Value = DilPozice.Mnozstvi;
        }
    }
}
