/*
 * Adds a Zalamovani by name or, when EditMode is set, renames the one passed in Zalamovani. The
 * caller sets both before showing the window. The window closes with DialogResult true only when
 * nothing blocked the save.
 */
using SelbeVan;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{    
    public partial class ZalamovaniEditWindow : Window
    {
        
        public Zalamovani Zalamovani { get; set; }
        public bool EditMode = false;


        public ZalamovaniEditWindow()
        {
            InitializeComponent();
        }
        


        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool validationFailed = false;
            // Any TextBox in the window left exactly empty takes focus and stops the save without
            // closing; whitespace-only text passes.
            foreach (TextBox item in this.FindVisualChildren<TextBox>())
            {
                if (item != null && item.Text == "")
                {
                    item.Focus();
                    return;
                }
            }
            string Nazev = tbNazev.Text;

            
           

            // Only adding checks ExistsZalamovaniNazev. On a match a warning is shown, nothing is
            // saved and the window stays open; editing saves without that check.
            if (!EditMode)
            {
                if (SelbeVanine.ExistsZalamovaniNazev(Nazev))
                {
                    MessageBox.Show("Název zalamování již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
                    validationFailed = true;
                }
                else
                {
                    SelbeVanine eng = new SelbeVanine();
                    eng.AddZalamovani(Nazev);
                }
            }
            else
            {
                SelbeVanine eng = new SelbeVanine();                
                eng.EditZalamovani(Zalamovani.ZalamovaniID, Nazev);
            }


            if (!validationFailed)
            {
                DialogResult = true;
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {                        
            // In edit mode the field starts with the current name.
            if (EditMode)
            {
                tbNazev.Text = Zalamovani.Nazev;
            }
            tbNazev.Focus();            
        }
    }
}
