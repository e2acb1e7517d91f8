/*
 * Lists users in a grid, with each user's permission shown through a combo column. When AllowEdit
 * is true, users can be added, edited or deleted through UzivateleEditWindow, and each confirmed
 * change reloads the list. AllowEdit must be set before the window loads, because LoadData reads
 * it to enable the buttons. Deleting an administrator is refused while IsPosledniAdmin reports
 * true.
 */
using SelbeVan;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
  public partial class UzivateleWindow : Window
  {
    /// <summary>
    /// When false, LoadData disables add, edit and delete every time it runs, so the grid is
    /// read-only.
    /// </summary>
    public bool AllowEdit { get; set; }

    public UzivateleWindow()
    {
      InitializeComponent();
    }

    private void LoadData()
    {
      SelbeVanine e = new SelbeVanine();
      List< Uzivatele> us = e.GetUzivateleList();
      dgUzivatele.ItemsSource = us;

      List< UzivOpravneni> uo = e.GetUzivateleOpravneniList( false);
      // Feeds the permission combo column, which matches each user's Opravneni against the items'
      // ID.
      dgUzivatele_OpravneniColumn.ItemsSource = uo;

      if ( AllowEdit == true)
      {
        // Edit and delete stay disabled on an empty list, so their handlers always have a selected
        // user.
        if ( dgUzivatele.Items.Count > 0)
        {
          dgUzivatele.SelectedIndex = 0;

          btEdit.IsEnabled = true;
          btDelete.IsEnabled = true;
        }
        else
        {
          btEdit.IsEnabled = false;
          btDelete.IsEnabled = false;
        }
      }
      else
      {
        btAdd.IsEnabled = false;
        btEdit.IsEnabled = false;
        btDelete.IsEnabled = false;
      }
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
      UzivateleEditWindow w = new UzivateleEditWindow();
      w.Owner = this;
      // The cast is safe here because ShowDialog returns false, not null, once a modal dialog
      // closes without a save, so ok is false.
      bool ok = ( bool)w.ShowDialog();

      if ( ok)
        LoadData();
    }

    private void btEdit_Click( object sender, RoutedEventArgs e)
    {
      Uzivatele u = ( Uzivatele)dgUzivatele.SelectedItem;

      UzivateleEditWindow w = new UzivateleEditWindow();
      w.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      w.Owner = this;
      w.Uzivatel = u;
      w.EditMode = true;
      bool ok = ( bool)w.ShowDialog();

      if ( ok)
        LoadData();
    }

    private void btDelete_Click( object sender, RoutedEventArgs e)
    {
      bool allow = true;

      Uzivatele u = ( Uzivatele)dgUzivatele.SelectedItem;

      SelbeVanine eUzivatele = new SelbeVanine();

      // Only deleting an administrator triggers the IsPosledniAdmin check; other users are deleted
      // at once with no confirmation prompt.
      if ( u.Opravneni == (int)UOpravneni.Administrator && eUzivatele.IsPosledniAdmin())
      {
        MessageBox.Show( "Administrátora nelze odstranit, pokud neexistuje jiný aktivní administrátor.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        allow = false;
      }

      if ( allow == true)
      {
        eUzivatele.DeleteUzivatele( u.UzivatelID);
        LoadData();
      }
    }
  }
}
