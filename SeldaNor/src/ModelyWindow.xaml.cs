/*
 * Lists models in a grid and opens ModelyEditWindow to add or edit them, reloading the list from a
 * new SelbeVanine instance after each confirmed change. LoadData selects the first row and enables
 * edit and delete only when rows exist, so the handlers that cast SelectedItem always have a row
 * to read. Deleting is refused for models that IsModelUsed reports and otherwise needs a Yes
 * confirmation.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
  public partial class ModelyWindow : Window
  {
    public ModelyWindow()
    {
      InitializeComponent();
    }

    private void LoadData()
    {
      List< Modely> mf = new SelbeVan.SelbeVanine().GetModelyList();
      dgModely.ItemsSource = mf;

      if ( mf.Count > 0)
        dgModely.SelectedIndex = 0;

      btEdit.IsEnabled = btDelete.IsEnabled = ( mf.Count > 0);
    }

    private void Window_Loaded( object sender, RoutedEventArgs e)
    {
      LoadData();
    }

    private void okButton_Click( object sender, RoutedEventArgs e)
    {
      Close();
    }

    private void btAdd_Click( object sender, RoutedEventArgs e)
    {
      ModelyEditWindow w = new ModelyEditWindow();
      w.Owner = this;

      // ShowDialog returns true only when the dialog set DialogResult after a save; cancelling
      // returns false and the reload is skipped.
      if ( w.ShowDialog().Value == true)
        LoadData();
    }

    private void btEdit_Click( object sender, RoutedEventArgs e)
    {
      ModelyEditWindow w = new ModelyEditWindow();
      w.Owner = this;
      w.EditMode = true;
      // The selected row goes to the dialog, which prefills its name field from it when it loads.
      w.Model = ( Modely)dgModely.SelectedItem;

      if ( w.ShowDialog().Value == true)
        LoadData();
    }

    private void btDelete_Click( object sender, RoutedEventArgs e)
    {
      // Depends on LoadData having selected a row; the delete button is disabled when the list is
      // empty.
      Guid modelyID = ( ( Modely)dgModely.SelectedItem).ModelID;

      SelbeVanine engine = new SelbeVanine();
      if ( engine.IsModelUsed( modelyID))
      {
        MessageBox.Show( "Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      if ( MessageBox.Show( "Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
      {
        engine.DeleteModel( modelyID);
        LoadData();
      }
    }
  }
}
