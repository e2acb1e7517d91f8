/*
 * Shows a dialog that loads data through the view model, presents it as a table in the grid and
 * writes it back when OK is pressed. Window_Loaded fills the view model, binds the grid to the
 * table's default view and builds one grid column per table column, chosen by the column's
 * position. btOk_Click saves through the same view model instance and closes the dialog with a
 * positive result. Both handlers show the hourglass while they work.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
    /// <summary>
    /// Interaction logic for HotoveSestavyMaterialyWindow.xaml
    /// </summary>
    public partial class HotoveSestavyMaterialyWindow : Window
    {
        /// <summary>
        /// Created in the constructor, before InitializeComponent, so it already exists when any
        /// handler wired in XAML runs.
        /// </summary>
        ViewModels.HotoveSestavyMaterialyViewModel vm;
        public HotoveSestavyMaterialyWindow()
        {
            vm = new ViewModels.HotoveSestavyMaterialyViewModel();
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WPFUtils.HourGlass hg = new WPFUtils.HourGlass();
            hg.Show(true);

            vm.LoadData();
            // The DataContext is set only after LoadData, so bindings first see the loaded state.
            this.DataContext = vm;
            System.Data.DataView dv = vm.GetDataAsTable().DefaultView;
            dgHSM.ItemsSource = dv;

            // Columns are assigned by index: 0 is a read-only key that cannot be sorted or moved,
            // 1 is a sortable read-only name, 2 is bound but hidden, and every later column
            // becomes an editable checkbox. For example, a five-column table yields two visible
            // text columns, one hidden column and two checkbox columns.
            for (int i = 0; i < dv.Table.Columns.Count; i++)
            {
                string sl = dv.Table.Columns[i].ColumnName;
                switch (i)
                {
                    case 0:
                        {
                            DataGridTextColumn c = new DataGridTextColumn();
                            c.Header = "Klíč";
                            c.Binding = new System.Windows.Data.Binding(sl);
                            c.CanUserSort = false;
                            c.IsReadOnly = true;
                            c.CanUserReorder = false;
                            dgHSM.Columns.Add(c);
                            break;
                        }
                    case 1:
                        {
                            DataGridTextColumn c = new DataGridTextColumn();
                            c.Header = "Název";
                            c.Binding = new System.Windows.Data.Binding(sl);
                            c.CanUserSort = true;
                            c.Width = DataGridLength.SizeToCells;
                            c.IsReadOnly = true;
                            dgHSM.Columns.Add(c);
                            break;
                        }
                    case 2:
                        {
                            DataGridTextColumn c = new DataGridTextColumn();
                            c.Header = sl;
                            c.Binding = new System.Windows.Data.Binding(sl);
                            c.Visibility = Visibility.Collapsed;
                            dgHSM.Columns.Add(c);
                            break;
                        }
                    default:
                        {
                            DataGridCheckBoxColumn c = new DataGridCheckBoxColumn();
                            c.Header = sl;
                            c.Binding = new System.Windows.Data.Binding(sl);
                            dgHSM.Columns.Add(c);
                            break;
                        }
                }

            }
            hg.Show(false);
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            WPFUtils.HourGlass hg = new WPFUtils.HourGlass();
            hg.Show(true);
            vm.SaveData();
            hg.Show(false);
            // DialogResult is set only after SaveData returns, so the caller sees true only once
            // saving has completed.
            this.DialogResult = true;
            this.Close();
        }
    }
}
