/*
 * Shows the Osy records in a grid and manages them through OsyEditWindow and the SelbeVanine
 * engine, reloading the grid after each saved add or edit and each confirmed delete.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;

namespace SeldaNor
{
  public partial class OsyWindow : Window
  {
    public OsyWindow()
    {
      InitializeComponent();

    }

    private void LoadData()
    {
      List<Osy> lstSpons = new SelbeVanine().getOsyList();

      dgDruhy.ItemsSource = lstSpons;
      if (lstSpons.Count > 0)
        dgDruhy.SelectedIndex = 0;
      // Both buttons act on the selected row; loading selects the first row whenever the list is
      // not empty.
      btEdit.IsEnabled = btDelete.IsEnabled = lstSpons.Count > 0;
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      LoadData();
    }

    private void okButton_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void btAdd_Click(object sender, RoutedEventArgs e)
    {
      var win = new OsyEditWindow() { Owner = this };
      if (win.ShowDialog().Value)
        LoadData();
    }

    private void btEdit_Click(object sender, RoutedEventArgs e)
    {
      // The selected row is passed as osa with EditMode set; the grid reloads only when the dialog
      // returns true.
      var win = new OsyEditWindow() { Owner = this, EditMode = true, osa = (Osy)dgDruhy.SelectedItem };
      if (win.ShowDialog().Value)
        LoadData();
    }

    private void btDelete_Click(object sender, RoutedEventArgs e)
    {
      Guid gdOsaUkon = ((Osy)dgDruhy.SelectedItem).OsaID;
      var engine = new SelbeVanine();
      // The usage check runs before the confirmation, so a record still referenced is refused
      // without asking.
      if (engine.IsOsyUsed(gdOsaUkon))
      {
        MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
      {
        engine.DeleteOsy(gdOsaUkon);
        LoadData();
      }
    }
  }



}
