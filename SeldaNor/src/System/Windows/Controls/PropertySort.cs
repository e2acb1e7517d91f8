using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    /// <summary>
    /// Declared in System.Windows.Controls to provide the sort-order names under that namespace.
    /// </summary>
    public enum PropertySort
    {
        // Summary:
        //     Properties are not sorted.
        NoSort = 0,
        // Summary:
        //     Properties are sorted alphabetically.
        Alphabetical = 1,
        // Summary:
        //     Properties are categorized by their groups as specified by the System.ComponentModel.CategoryAttribute.
        Categorized = 2,
        // Summary:
        //     Properties are categorized and the categories are sorted alphabetically.
        CategorizedAlphabetical = 3
    }
}
