/*
 * Turns a noise-bar value, given as a percentage, into a brush whose color moves linearly from
 * green at 0 to red at 100.
 */
namespace QuareVel.TestViewer.Common.Wpf.Converters;

using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

public class NoiseBarValueToColorConverter : IValueConverter
{
   public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
   {
      // measurement has to be between 0-100 (%)
      double measurement = 0;
      if (value is double)
      {
         var val = (double) value;
         // Scales the value to 0..1, so 40 becomes 0.4; a non-double value leaves measurement at
         // 0, which gives plain green.
         measurement = val / 100;
      }

      // interpolate colors
      var greenColor = Color.FromRgb(75, 200, 75);
      var redColor = Color.FromRgb(200, 75, 75);
      // Each channel is interpolated on its own; at 50, red = 75 + (125 * 0.5) = 137.5, which the
      // byte cast truncates to 137.
      double red = greenColor.R + ((redColor.R - greenColor.R) * measurement);
      double green = greenColor.G + ((redColor.G - greenColor.G) * measurement);
      // Both endpoint colors have a blue of 75, so blue stays 75 at every value.
      double blue = greenColor.B + ((redColor.B - greenColor.B) * measurement);

      return new SolidColorBrush(Color.FromRgb((byte)red, (byte)green, (byte)blue));
   }

   public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
   {
      throw new NotImplementedException();
   }
}
