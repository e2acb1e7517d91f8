/*
 * Dialog that adds or changes one Vule value, an integer that must parse and must not already
 * exist; only a successful save sets DialogResult true, so the caller's grid reloads only then.
 */
using System;
using System.Data.Entity.Validation;
using System.Windows;
using SelbeVan;

namespace SeldaNor
{
  public partial class VuleEditWindow : Window
  {
    /// <summary>
    /// Chooses between AddVule and EditVule on OK; in edit mode vule must also be set, since its
    /// VuleID is read.
    /// </summary>
    public bool EditMode;

    public Vule vule { get; set; }

    public VuleEditWindow()
    {
      InitializeComponent();
    }

    private void okButton_Click(object sender, RoutedEventArgs e)
    {
      bool blnSaveOk = true;
      // Int32.TryParse rejects empty or non-numeric text in the up-down control.
      int nHod;
      if (!Int32.TryParse(sudHodnota.Text, out nHod))
      {
        MessageBox.Show("Zadejte platnou číselnou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      // Guid.Empty is passed when adding, as there is no record ID yet; in edit mode the record's
      // own ID goes with the value.
      if (SelbeVanine.ExistsVuleHodnota(nHod, vule == null ? Guid.Empty : vule.VuleID))
      {
        MessageBox.Show("Hodnota vůle již existuje. Zadejte jinou hodnotu.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
        blnSaveOk = false;
      }
      else
      {
        SelbeVanine engine = new SelbeVanine();
        if (!EditMode)
          engine.AddVule(nHod);
        else
          engine.EditVule(vule.VuleID, nHod);
      }

      if (blnSaveOk)
      {
        this.DialogResult = true;
        this.Close();
      }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      if (vule != null)
        sudHodnota.Text = vule.Hodnota.ToString();
      sudHodnota.Focus();
    }
  }
}
