/*
 * Lists materials in a grid and lets the user add, edit or delete them through MaterialEditWindow
 * and the SelbeVanine engine. Each saved dialog or confirmed delete calls LoadData again, which
 * refetches the list and selects the first row.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;

namespace SeldaNor
{
  public partial class MaterialyWindow : Window
  {
    public MaterialyWindow()
    {
      InitializeComponent();

    }

    private void LoadData()
    {
      List<Materialy> lstMat = new SelbeVanine().getMaterialyList();

      dgDruhy.ItemsSource = lstMat;
      if (lstMat.Count > 0)
        dgDruhy.SelectedIndex = 0;
      // Edit and Delete act on the selected row, so they are enabled only when at least one
      // material exists.
      btEdit.IsEnabled = btDelete.IsEnabled = lstMat.Count > 0;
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
      var win = new MaterialEditWindow() { Owner = this };
      // ShowDialog returns true only when the dialog saved and set DialogResult, so closing it any
      // other way skips the reload.
      if (win.ShowDialog().Value)
        LoadData();
    }

    private void btEdit_Click(object sender, RoutedEventArgs e)
    {
      var win = new MaterialEditWindow() { Owner = this, EditMode = true, Material = (Materialy)dgDruhy.SelectedItem };
      if (win.ShowDialog().Value)
        LoadData();
    }

    private void btDelete_Click(object sender, RoutedEventArgs e)
    {
      Guid gdMaterialID = ((Materialy)dgDruhy.SelectedItem).MaterialID;
      var engine = new SelbeVanine();
      // A material still in use is refused with a warning before any confirmation is asked.
      if (engine.IsMaterialUsed(gdMaterialID))
      {
        MessageBox.Show("Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      if (MessageBox.Show("Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
      {
        engine.DeleteMaterial(gdMaterialID);
        LoadData();
      }
    }
  }
}
