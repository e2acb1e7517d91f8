/*
 * Dialog that takes a model name and either adds a new model or, in edit mode, passes
 * Model.ModelID and the new name to EditVarianta. It closes with DialogResult true only after a
 * save, which the caller uses to decide whether to reload.
 */
using System.Windows;
using System.Windows.Controls;

namespace SeldaNor
{
  public partial class ModelyEditWindow : Window
  {
    // spustit v editacnim rezimu
    public bool EditMode = false;
    public SelbeVan.Modely Model { get; set; }

    public ModelyEditWindow()
    {
      InitializeComponent();
    }

    private void okButton_Click( object sender, RoutedEventArgs e)
    {
      bool close = true;

      // Any empty text box blocks submission: focus moves to it and the dialog stays open.
      foreach ( TextBox tb in this.FindVisualChildren<TextBox>())
        if ( tb != null && tb.Text == "")
        {
          tb.Focus();
          return;
        }

      string nazev = tbNazev.Text;

      // Duplicate names are checked only when adding; a duplicate shows a warning and clears
      // close, so the dialog stays open.
      if ( EditMode == false)
      {
        if ( SelbeVan.SelbeVanine.ExistsModelNazev( nazev))
        {
          MessageBox.Show( "Název modelu již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Exclamation);
          close = false;
        }
        else
          new SelbeVan.SelbeVanine().AddModel( nazev);
      }
      else
        new SelbeVan.SelbeVanine().EditVarianta( Model.ModelID, tbNazev.Text);


      if ( close == true)
      {
        DialogResult = true;
        Close();
      }
    }

    private void Window_Loaded( object sender, RoutedEventArgs e)
    {
      // The caller must set Model before showing the dialog in edit mode, or this line throws a
      // null reference.
      if ( EditMode == true)
        tbNazev.Text = Model.Nazev;

      tbNazev.Focus();
    }
  }
}
