namespace QuareVel.TestViewer.Common.Wpf.Converters;

using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

/// <summary>
/// Shades a noise bar from green at 0 to red at 100 by linear interpolation of each channel.
/// </summary>
public class NoiseBarValueToColorConverter : IValueConverter
{
   public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
   {
      // measurement has to be between 0-100 (%)
      double measurement = 0;
      if (value is double)
      {
         var val = (double) value;
         // A non-double value (including a boxed int) stays at 0 and shows pure green. Example: 50
         // gives 0.5, so red = 75 + 125 * 0.5 = 137.5.
         measurement = val / 100;
      }

      // interpolate colors
      var color1 = Color.FromRgb(75, 200, 75);
      var color2 = Color.FromRgb(200, 75, 75);
      double red = color1.R + ((color2.R - color1.R) * measurement);
      double green = color1.G + ((color2.G - color1.G) * measurement);
      double blue = color1.B + ((color2.B - color1.B) * measurement);

      // The byte casts truncate, so 137.5 becomes 137; outside 0-100 the channels leave the byte
      // range and the result is not clamped.
      return new SolidColorBrush(Color.FromRgb((byte)red, (byte)green, (byte)blue));
   }

   public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
   {
      throw new NotImplementedException();
   }
}
