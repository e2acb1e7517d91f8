/*
 * Extension helpers for WPF windows and data entities: a visual-tree search handed on to
 * WpfExtensions, display strings for HotoveSestavy and Uzivatele, and a pair of DataGrid sorting
 * helpers. SortDataGrid picks a sort column by its position in Columns, and GetSortParams reports
 * the first column that shows a sort direction, with its DisplayIndex.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using SelbeVan;

namespace SeldaNor
{
    public static class Extensions
    {
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj) where T : DependencyObject => WpfExtensions.Extensions.FindVisualChildren<T>(depObj);
        public static string NazevOznaceni(this HotoveSestavy hs)
        {
            // The key goes in brackets before the name, so Klic "K1" and Nazev "X" give "[K1] X".
            return "[" + hs.Klic + "] " + hs.Nazev;
        }

        public static void SortDataGrid(this Window wnd, DataGrid dataGrid, int columnIndex = 0, System.ComponentModel.ListSortDirection sortDirection = System.ComponentModel.ListSortDirection.Ascending)
        {
            // columnIndex counts positions in the Columns collection; a value outside it throws
            // ArgumentOutOfRangeException.
            var column = dataGrid.Columns[columnIndex];

            // Clear current sorts
            dataGrid.Items.SortDescriptions.Clear();

            // Add the new sort description
            dataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(column.SortMemberPath, sortDirection));

            // Clear current sort adorners
            foreach (var col in dataGrid.Columns)
            {
                // The header arrows follow each column's SortDirection, not SortDescriptions, so
                // every column is reset and only the chosen one is marked.
                col.SortDirection = null;
            }

            column.SortDirection = sortDirection;

            // Refresh items to display sort
            dataGrid.Items.Refresh();

        }

        public static (int index, System.ComponentModel.ListSortDirection sortDirection) GetSortParams(this Window wnd, DataGrid dataGrid)
        {
            // Only the first column with a direction is reported, even if several are marked.
            var column = dataGrid.Columns.FirstOrDefault(w => w.SortDirection != null);
            if (column == null)
            {
                // -1 means no column is sorted; the direction is then just Ascending.
                return (-1, System.ComponentModel.ListSortDirection.Ascending);
            }
            else
            {
                return (column.DisplayIndex, column.SortDirection ?? System.ComponentModel.ListSortDirection.Ascending);
            }
            
        }

        public static string FullName(this Uzivatele uz)
        {
            // Surname comes first: Prijmeni "A" and Jmeno "B" give "A B".
            return string.Join(" ", new string[] { uz.Prijmeni , uz.Jmeno} );
        }
    }
}
