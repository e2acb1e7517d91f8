/*
 * Lists RabatoveSkupiny records in a grid, opens RabatoveSkupinyEditWindow to add or edit them,
 * and deletes records that IsRabatovaSkupinaUsed does not report. It also imports records from an
 * XLSX file for one customer: a tech admin picks the customer in ZakazniciOverviewWindow, and any
 * other user imports for the logged-in customer. Every change path ends in LoadData, which rebinds
 * the grid, selects the first row and enables edit and delete only when rows exist.
 */
using SelbeVan;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using WPFUtils;

namespace SeldaNor
{
  public partial class RabatoveSkupinyWindow : Window
  {
    public RabatoveSkupinyWindow()
    {
      InitializeComponent();
    }

    private void LoadData()
    {
      List< RabatoveSkupiny> rs = new SelbeVan.SelbeVanine().GetRabatoveSkupinyList();
      dgRabatoveSkupiny.ItemsSource = rs;

      if ( rs.Count > 0)
        dgRabatoveSkupiny.SelectedIndex = 0;

      btEdit.IsEnabled = btDelete.IsEnabled = ( rs.Count > 0);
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
      RabatoveSkupinyEditWindow w = new RabatoveSkupinyEditWindow();
      w.Owner = this;

      if ( w.ShowDialog().Value == true)
        LoadData();
    }

    private void btEdit_Click( object sender, RoutedEventArgs e)
    {
      RabatoveSkupinyEditWindow w = new RabatoveSkupinyEditWindow();
      w.Owner = this;
      w.EditMode = true;
      w.rabatovaSkupina = ( RabatoveSkupiny)dgRabatoveSkupiny.SelectedItem;

      if ( w.ShowDialog().Value == true)
        LoadData();
    }

    private void btDelete_Click( object sender, RoutedEventArgs e)
    {
      SelbeVanine engine = new SelbeVanine();

      // Errors from reading the selection, checking usage or deleting are shown as a warning
      // instead of escaping the handler.
      try
      {
        Guid rabatovaSkupinaID = ( ( RabatoveSkupiny)dgRabatoveSkupiny.SelectedItem).RabatovaSkupinaID;

        if ( engine.IsRabatovaSkupinaUsed( rabatovaSkupinaID))
          MessageBox.Show( "Položka je použita. Není možno ji odstranit.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        else if ( MessageBox.Show( "Opravdu smazat?", "Varování", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
          engine.DeleteRabatovaSkupina( rabatovaSkupinaID);
      }
      catch ( Exception ex)
      {
        MessageBox.Show( ex.Message, "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
      }

      // The grid reloads whether the record was deleted, the deletion was declined or an error
      // occurred.
      LoadData();
    }

    private void btImport_Click( object sender, RoutedEventArgs e)
    {
      // close is set only when a tech admin cancels customer selection, which stops the file
      // dialog from opening.
      bool close = false;
      Guid zakaznikID = Guid.Empty;

      // The cast assumes the application's main window is a MainWindow, whose userMng holds the
      // logged-in user.
      if ( ( ( MainWindow)Application.Current.MainWindow).userMng.IsLoggedUserTechAdmin)
      {
        ZakazniciOverviewWindow w = new ZakazniciOverviewWindow();
        w.Owner = this;

        if ( w.ShowDialog() == true)
          zakaznikID = w.Zakaznik;
        else
          close = true;
      }
      else
        zakaznikID = ( ( MainWindow)Application.Current.MainWindow).userMng.CurrentCustomer.ZakaznikID;

      if ( close == false)
      {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.Multiselect = false;
        ofd.Title = "Import XLSX souboru";
        ofd.Filter = "Excel soubory (*.xlsx)|*.xlsx|všechny soubory (*.*)|*.*";
        ofd.InitialDirectory = Environment.GetFolderPath( Environment.SpecialFolder.Personal);
        if ( ofd.ShowDialog().GetValueOrDefault() == true)
        {
          // The hourglass is hidden on both the success path and the failure path, and on failure
          // this happens before the error message is shown.
          HourGlass hg = new HourGlass();
          hg.Show( true);
          try
          {
            new SelbeVanine().ImportRabatoveSkupiny( ofd.FileName, zakaznikID);
            hg.Show( false);
          }
          catch ( Exception ex)
          {
            hg.Show( false);
            MessageBox.Show( ex.Message, "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          }
          // The grid reloads after an import attempt whether it succeeded or threw.
          LoadData();
        }
      }
    }
  }
}
