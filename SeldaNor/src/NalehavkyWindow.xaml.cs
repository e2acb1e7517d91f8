/*
 * Lists every Nalehavky record in a grid and lets the user add, edit or delete one. Add and edit
 * open NalehavkyEditWindow modally and reload the grid only when it returns true. Delete first
 * asks the engine whether the record is used, then asks for confirmation. Each action, like the
 * initial load, refetches the whole list from a new SelbeVanine instance rather than patching the
 * bound list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for NalehavkyWindow.xaml
    /// </summary>
    public partial class NalehavkyWindow : Window
    {
        public NalehavkyWindow()
        {
            InitializeComponent();
        }


        private void LoadData()
        {
            List<SelbeVan.Nalehavky> refDruhy = new SelbeVan.SelbeVanine().GetNalehavkyList();
            dgDruhy.ItemsSource = refDruhy;

            if (refDruhy.Count > 0)
            {
                dgDruhy.SelectedIndex = 0;
            }

            // Edit and delete cast SelectedItem without a null check, so they are enabled only
            // while the list has rows, and the first row is preselected above.
            btEdit.IsEnabled = btDelete.IsEnabled = refDruhy.Count > 0;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadData();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btAdd_Click(object sender, RoutedEventArgs e)
        {
            NalehavkyEditWindow polodrazkaWindow = new NalehavkyEditWindow();
            polodrazkaWindow.Owner = this;
            // ShowDialog gives false when the dialog is closed without saving, so no reload
            // happens then.
            if (polodrazkaWindow.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btEdit_Click(object sender, RoutedEventArgs e)
        {
            NalehavkyEditWindow polodrazkaWindow = new NalehavkyEditWindow();
            polodrazkaWindow.Owner = this;
            polodrazkaWindow.EditMode = true;
            polodrazkaWindow.nalehavka = (SelbeVan.Nalehavky)dgDruhy.SelectedItem;
            if (polodrazkaWindow.ShowDialog().Value)
            {
                LoadData();
            }
        }

        private void btDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid id = ((SelbeVan.Nalehavky)dgDruhy.SelectedItem).NalehavkaID;

            SelbeVan.SelbeVanine engine = new SelbeVan.SelbeVanine();
            // A record still in use is refused outright, before the confirmation prompt is shown.
            if (engine.IsNalehavkyUsed(id))
            {
                MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                engine.DeleteNalehavky(id);

                LoadData();
            }
        }
    }
}
