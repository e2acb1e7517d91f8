/*
 * Dialog for creating or editing a NettoCeny record. The constructor prepares a blank record with
 * a fresh Guid, and a caller editing an existing record replaces NettoCena before the window
 * loads. Window_Loaded copies the record's OznaceniDilu, Nazev and Cena into the text boxes, and
 * the OK handler checks them and writes them back.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using SelbeVan;

namespace SeldaNor
{
  /// <summary>
  /// Interaction logic for NettoCenyEditWindow.xaml
  /// </summary>
  public partial class NettoCenyEditWindow : Window
  {
    public NettoCeny NettoCena { get; set; }

    public bool EditMode;

    public NettoCenyEditWindow()
    {
      InitializeComponent();
      EditMode = false;
      // A blank record ready in advance means a caller that never assigns NettoCena gets a new
      // entry instead of a null reference in Window_Loaded.
      NettoCena = new NettoCeny()
      {
        NettoCenyID = Guid.NewGuid(),
        Cena = 0.0M,
        Nazev = string.Empty,
        OznaceniDilu = string.Empty
      };
    }

    /// <summary>
    /// This runs after the caller could replace NettoCena, so the boxes show the assigned record,
    /// and the price is formatted with the current culture.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      tbOznaceni.Text = NettoCena.OznaceniDilu;
      tbNazev.Text = NettoCena.Nazev;
      tbCena.Text = NettoCena.Cena.ToString();
    }

    private void okButton_Click(object sender, RoutedEventArgs e)
    {
      bool Proceed = true;
      var TextBoxes = this.FindVisualChildren<TextBox>();

      foreach (TextBox TB in TextBoxes)
      {
        if (TB != null)
        {
          if (string.IsNullOrEmpty(TB.Text))
          {
            // tbNazev is the only box allowed to stay empty; any other empty box takes focus and
            // the click does nothing more.
            if (!TB.Name.Equals("tbNazev"))
            {
              switch (TB.Name)
              {
                // An empty string never parses, so an empty price box stops here; a non-empty but
                // unparsable price such as "abc" passes the loop and is caught below.
                case "tbCena":
                  decimal test;
                  if (!Decimal.TryParse(TB.Text, out test))
                  {
                    TB.Focus();
                    return;
                  }
                  break;
                default:
                  TB.Focus();
                  return;
              }
            }
          }
        }
      }
      // The price is parsed with the current culture, matching how Window_Loaded formatted it.
      decimal cena;
      if (!Decimal.TryParse(tbCena.Text, out cena))
      {
        tbCena.Focus();
        return;
      }
      // The record changes only after every check has passed, so a failed check leaves NettoCena
      // as it was.
      NettoCena.OznaceniDilu = tbOznaceni.Text;
      NettoCena.Nazev = tbNazev.Text;
      NettoCena.Cena = cena;
      if (Proceed)
      {
        // ShowDialog hands this true back to the caller, which then reads the updated NettoCena.
        this.DialogResult = true;
        this.Close();
      }
    }
  }
}
