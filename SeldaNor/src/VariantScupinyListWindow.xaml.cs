/*
 * Window listing PodskupinaSkupiny entries for one Varianty; the caller sets Varianta and
 * SkupinyList before showing it. The list is kept sorted by SkupinaKlic, bound to the grid on
 * load, and passed with the variant to ExportEngineSpec for printing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using SelbeVan;
using MelraTo;
using System.ComponentModel;
using System.Windows.Threading;

namespace SeldaNor
{
  /// <summary>
  /// Interaction logic for VariantySkupinyListWindow.xaml
  /// </summary>
  public partial class VariantySkupinyListWindow : Window
  {
    protected List<PodskupinaSkupiny> vls;

    /// <summary>
    /// The setter keeps a new sorted list, not the caller's list, so later changes to the caller's
    /// list are not shown; assigning null throws from OrderBy.
    /// </summary>
    public List<PodskupinaSkupiny> SkupinyList
    {
      get { return this.vls; }
      set
      {
        this.vls = value.OrderBy(o => o.SkupinaKlic).ToList();
      }
    }

    public Varianty Varianta { get; set; }

    public VariantySkupinyListWindow()
    {
      InitializeComponent();
      // Starts empty, so LoadData still works when SkupinyList is never set.
      vls = new List<PodskupinaSkupiny>();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      LoadData();
      // Varianta must be set before loading, or reading its Klic throws.
      Title = string.Format("Skupiny obsahující variantu " + Varianta.Klic);
    }

    private void okButton_Click(object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void LoadData()
    {
      SelbeVanine ENG = new SelbeVanine();
      // With no rows, OK stays disabled.
      okButton.IsEnabled = vls.Count >= 1;

      dgVarianty.DataContext = vls;
      dgVarianty.ItemsSource = vls;

      if (vls.Count > 0)
      {
        dgVarianty.SelectedIndex = 0;
      }
      // Setting SortDirection only shows the arrow on the first column header; the rows keep the
      // SkupinaKlic order from the setter.
      dgVarianty.ColumnFromDisplayIndex(0).SortDirection = ListSortDirection.Ascending;
      dgVarianty.Focus();
    }

    private void btPrint_Click(object sender, RoutedEventArgs e)
    {
      var ExportEng = new ExportEngineSpec()
      {
        ExportDir = Properties.Settings.Default.ExportDir
      };
      // Prints the list in its stored order; Word gives the PDF in the configured export folder.
      ExportEng.PrintSkupinyVariant(this.Varianta, this.vls, FormatExportSestavy.Word);
    }
  }
}
