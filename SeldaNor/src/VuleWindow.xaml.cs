/*
 * Shows Vule values in a grid and manages them through VuleEditWindow and the SelbeVanine engine;
 * LoadData refetches the list after each saved dialog or confirmed delete and selects the first
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;

namespace SeldaNor
{
  public partial class VuleWindow : Window
  {
    public VuleWindow()
    {
      InitializeComponent();

    }

    private void LoadData()
    {
      List<Vule> lstVule = new SelbeVanine().GetVuleList();

      dgDruhy.ItemsSource = lstVule;
      if (lstVule.Count > 0)
        dgDruhy.SelectedIndex = 0;
      // With no rows there is nothing to edit or delete, so both buttons are disabled.
      btEdit.IsEnabled = btDelete.IsEnabled = lstVule.Count > 0;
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
      var win = new VuleEditWindow() { Owner = this };
      if (win.ShowDialog().Value)
        LoadData();
    }

    private void btEdit_Click(object sender, RoutedEventArgs e)
    {
      // The selected Vule is passed with EditMode set; the grid reloads only when the dialog
      // returns true.
      var win = new VuleEditWindow() { Owner = this, EditMode = true, vule = (Vule)dgDruhy.SelectedItem };
      if (win.ShowDialog().Value)
        LoadData();
    }

    private void btDelete_Click(object sender, RoutedEventArgs e)
    {
      Guid gdVuleID = ((Vule)dgDruhy.SelectedItem).VuleID;
      var engine = new SelbeVanine();
      // A value still in use is refused before the deletion prompt; otherwise DeleteVule runs only
      // on a Yes answer.
      if (engine.IsVuleUsed(gdVuleID))
      {
        MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
      {
        engine.DeleteVule(gdVuleID);
        LoadData();
      }
    }
  }
}
