/*
 * Edits the quantity of one part in a dialog: Dil must be set before the window loads,
 * Window_Loaded copies its Oznaceni, Nazev and Mnozstvi into the controls, and okButton_Click
 * writes the box value back to Mnozstvi and closes with DialogResult true.
 */
using System.Windows;
using Bralarex.UpDownNumUniversal;

namespace SeldaNor
{
  /// <summary>
  /// Interaction logic for DilyPocetSimplyWindow.xaml
  /// </summary>
  public partial class DilyPocetSimplyWindow : Window
  {
    public SelbeVan.DilyCeny Dil { get; set; }
    public DilyPocetSimplyWindow()
    {
      var maxValue = 32767;

      InitializeComponent();
      sudHodnota.Maximum = maxValue;
    }

    private void okButton_Click(object sender, RoutedEventArgs e)
    {
      decimal temp = 0;
      // An empty box saves zero.
      if (sudHodnota.Value.HasValue) {
        temp = sudHodnota.Value.Value;
      }
      (Dil as SelbeVan.Dily).Mnozstvi = temp;
      DialogResult = true;
      Close();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      lDilOznaceni.Content = (Dil as SelbeVan.Dily).Oznaceni;
      lDilNazev.Content = (Dil as SelbeVan.Dily).Nazev;
      var jednotky = new SelbeVan.SelbeVanine().GetJednotky((Dil as SelbeVan.Dily).DilID);
      // Units marked CeleCislo show no decimals, others three.
      sudHodnota.FormatType = jednotky.CeleCislo ? UpDownNumUniversal.NumFormatType.Numeric0 : UpDownNumUniversal.NumFormatType.Numeric3;
      sudHodnota.Value = (Dil as SelbeVan.Dily).Mnozstvi;
    }
  }
}
