/*
 * Dialog that adds or renames one material for the material list window, which reloads only when
 * DialogResult comes back true. An empty or already used name keeps the dialog open without
 * saving.
 */
using System;
using System.Data.Entity.Validation;
using System.Windows;
using System.Windows.Controls;
using SelbeVan;

namespace SeldaNor
{
  public partial class MaterialEditWindow : Window
  {
    /// <summary>
    /// When true, OK renames the passed-in Material; when false, it adds a new one, so edit mode
    /// also needs Material set.
    /// </summary>
    public bool EditMode;

    public Materialy Material { get; set; }

    public MaterialEditWindow()
    {
      InitializeComponent();
    }

    private void okButton_Click(object sender, RoutedEventArgs e)
    {
      bool blnSaveOk = true;
      string materialy = tbNazev.Text;

      foreach (TextBox txt in Extensions.FindVisualChildren<TextBox>(this))
      {
        // Of all text boxes only the name box is required; an empty name moves focus there and
        // leaves the dialog open.
        if (((txt != null) && (txt.Text == "")) && (txt.Name == "tbNazev"))
        {
          txt.Focus();
          return;
        }
      }

      // Guid.Empty is passed when adding, as no record exists yet; in edit mode the material's own
      // ID goes with the name.
      if (SelbeVanine.ExistsMaterialNazev(materialy, Material == null ? Guid.Empty : Material.MaterialID))
      {
        MessageBox.Show("Název materialu již existuje. Zadejte jiný název.", "Varování", MessageBoxButton.OK, MessageBoxImage.Warning);
        blnSaveOk = false;
      }
      else
      {
        SelbeVanine engine = new SelbeVanine();
        if (!EditMode)
          engine.AddMaterial(materialy);
        else
          engine.EditMaterial(Material.MaterialID, materialy);
      }

      if (blnSaveOk)
      {
        this.DialogResult = true;
        this.Close();
      }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      if (Material != null)
        tbNazev.Text = Material.Material;
      tbNazev.Focus();
    }
  }
}
