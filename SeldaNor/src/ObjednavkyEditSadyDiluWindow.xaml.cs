/*
 * A WPF dialog for choosing a SelbeVan.SadyDilu set and a quantity, either starting from a new
 * empty set or editing one loaded by its ID. The caller sets EditMode, SadaDiluID and ZakaznikID
 * before the window loads. The pick button replaces the current set through a list dialog. OK
 * copies the spinner value into Pocet and the set's ID into SadaDiluID, then closes with a true
 * DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Логика взаимодействия для ObjednavkyEditSadyDiluWindow.xaml
    /// </summary>
    public partial class ObjednavkyEditSadyDiluWindow : Window
    {
        public Guid SadaDiluID { get; set; }

        public int Pocet { get; set; }

        public bool EditMode { get; set; }

        public SelbeVan.SadyDilu SadaDilu { get; private set; }

        public Guid ZakaznikID { get; internal set; }

        public ObjednavkyEditSadyDiluWindow()
        {
            InitializeComponent();

            this.EditMode = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelbeVan.SelbeVanine selbeVanine = new SelbeVan.SelbeVanine();

            if (!this.EditMode)
            {
                this.SadaDilu = new SelbeVan.SadyDilu();

                this.snPocet.Value = 1;
            }
            else
            {
                // In edit mode, SadaDiluID must already be set when the window loads, because it
                // decides which set is fetched.
                this.SadaDilu = selbeVanine.GetSadyDilu(this.SadaDiluID);

                this.tbSadaDilu.Text = this.SadaDilu.Nazev ?? "";
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool allFill = true;

            // Only an empty tbSadaDilu blocks confirming. It gets focus and the method returns
            // without setting DialogResult.
            foreach (var tbox in this.FindVisualChildren<TextBox>())
            {
                if (tbox != null && tbox.Text == "" && tbox.Name == "tbSadaDilu")
                {
                    tbox.Focus();

                    return;
                }
            }

            SelbeVan.SelbeVanine selbeVanine = new SelbeVan.SelbeVanine();

            this.Pocet = this.snPocet.Value;

            // If no set was picked in new mode, this is the ID of the SadyDilu created on load.
            this.SadaDiluID = this.SadaDilu.SadaDiluID;

            if (allFill)
            {
                this.DialogResult = true;

                this.Close();
            }
        }

        private void btSadyDilu_Click(object sender, RoutedEventArgs e)
        {
            SadyDiluListWindow sadyDiluListWindow = new SadyDiluListWindow();

            sadyDiluListWindow.Owner = this;

            sadyDiluListWindow.ZakaznikID = this.ZakaznikID;

            sadyDiluListWindow.ShowAll = true;

            bool? result = sadyDiluListWindow.ShowDialog();

            // ShowDialog gives null or false when the list dialog is cancelled. Only a true result
            // replaces the current set.
            if (result.HasValue && result.Value)
            {
                this.SadaDilu = sadyDiluListWindow.SadaDilu;

                this.tbSadaDilu.Text = this.SadaDilu.Nazev ?? "";
            }
        }
    }
}
