/*
 * Turns a bound DeviceEarCode into a new SolidColorBrush for drawing a trace by looking its color
 * up in a fixed ear-to-color table.
 */
namespace QuareVel.TestViewer.Common.Wpf.Converters;

using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;

/// <summary>
/// Maps a DeviceEarCode to a trace brush: left is blue, right red.
/// </summary>
public class DeviceEarToTraceColorConverter : IValueConverter
{
   public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
   {
      if (value is DeviceEarCode deviceEarCode &&
          _earColorDictionary.ContainsKey(deviceEarCode))
      {
         // Each call creates a new brush; brushes are not shared between calls.
         return new SolidColorBrush(_earColorDictionary[deviceEarCode]);
      }

      // Values that are not a DeviceEarCode, and codes other than LeftEar and RightEar, fall back
      // to blue, the same color as the left ear.
      return new SolidColorBrush(Colors.Blue);
   }

   public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
   {
      throw new NotImplementedException();
   }

   private readonly IReadOnlyDictionary<DeviceEarCode, Color> _earColorDictionary = new Dictionary<DeviceEarCode, Color>
   {
      {DeviceEarCode.LeftEar, Colors.Blue},
      {DeviceEarCode.RightEar, Colors.Red}
   };
}
