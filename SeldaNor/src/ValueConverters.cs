/*
 * WPF binding converters: integer property types map to a background color name or a Czech label,
 * strings map to Guid with Guid.Empty for unparsable input, and a permission level maps to a rank
 * image from the assembly resources. Only the two Guid converters convert back; the others throw
 * NotSupportedException from ConvertBack.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SeldaNor
{
  [ValueConversion(typeof(int), typeof(String))]
  public class VlastnostTyp2ColorConverter : IValueConverter
  {
    public object Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      System.Drawing.Color color = System.Drawing.Color.White;
      // The cast throws when the bound value is not a boxed int, including null.
      switch ((int)value) {
        case 0: color = System.Drawing.Color.Cornsilk; break;
        case 1: color = System.Drawing.Color.LightPink; break;
        case 2: color = System.Drawing.Color.Wheat; break;
        case 3: color = System.Drawing.Color.LightCyan; break;
        case 4: color = System.Drawing.Color.PaleGreen; break;
        case 5:
        default:
          // Type 5 and every unknown value share LightSkyBlue, so an unknown type looks like type
          // 5.
          color = System.Drawing.Color.LightSkyBlue; break;
      }
      // Returns a string such as "LightPink" for type 1, not a Color object.
      return color.Name;
    }

    public object ConvertBack(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
  [ValueConversion(typeof(int), typeof(String))]
  public class VlastnostTyp2TextConverter : IValueConverter
  {
    public object Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      // The same types as VlastnostTyp2ColorConverter; an unknown type has no text.
      switch ((int)value) {
        case 0: return "Text";
        case 1: return "Ano/Ne";
        case 2: return "Číslo";
        case 3: return "Výčet";
        case 4: return "Číslo z vazby";
        case 5: return "Zákazník";
        default: return string.Empty;
      }
    }

    public object ConvertBack(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
  [ValueConversion(typeof(String), typeof(Guid))]
  public class ZakaznikIDStr2GuidConverter : IValueConverter
  {
    public object Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      // The as-cast gives null for non-string input, so TryParse fails and Guid.Empty is returned
      // instead of an exception.
      if (!Guid.TryParse(value as string, out Guid guidResult)) {
        guidResult = Guid.Empty;
      }
      return guidResult;
    }

    public object ConvertBack(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      // Writes the hyphenated lowercase default format, so a braced or uppercase input string
      // comes back in a different form.
      return ((Guid)value).ToString();
    }
  }
  [ValueConversion(typeof(String), typeof(Guid))]
  public class GuidIDStr2GuidConverter : IValueConverter
  {
    public object Convert(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      // Unlike ZakaznikIDStr2GuidConverter this casts, so a non-string value throws
      // InvalidCastException; null still becomes Guid.Empty.
      if (!Guid.TryParse((string)value, out Guid guidResult)) {
        guidResult = Guid.Empty;
      }
      return guidResult;
    }

    public object ConvertBack(object value, Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
    {
      return ((Guid)value).ToString();
    }
  }
  [System.Windows.Data.ValueConversion(typeof(int), typeof(System.Windows.Media.Imaging.BitmapImage))]
  public class Opravneni2BitmapConverter : System.Windows.Data.IValueConverter {
    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      // A null permission is treated as 0, which has no image.
      if (value == null) {
        value = 0;
      }
      string imageFileName;
      switch ((int)value) {
        case 1: imageFileName = "/SeldaNor;component/Images/Staff Sergeant First Class.png"; break;
        case 2: imageFileName = "/SeldaNor;component/Images/Staff Sergeant.png"; break;
        case 3: imageFileName = "/SeldaNor;component/Images/Corporal.png"; break;
        case 4: imageFileName = "/SeldaNor;component/Images/Army Private First Class.png"; break;
        default: imageFileName = string.Empty;  break;
      }
      System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
      // Levels outside 1 to 4 return a BitmapImage that was never initialised, rather than null.
      if (!string.IsNullOrEmpty(imageFileName)) {
        bitmap.BeginInit();
        // The path names an image in the SeldaNor assembly's component resources.
        bitmap.UriSource = new System.Uri(imageFileName, System.UriKind.RelativeOrAbsolute);
        bitmap.EndInit();
      }
      return bitmap;
    }
    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      throw new System.NotSupportedException();
    }
  }
}
