using System;
using System.Globalization;
using System.Windows.Data;

namespace QuareVel.ANNA.UserInterface.Converters;

/// <summary>
/// Converts the value during 'ConvertBack'. Only works when the editor is not in read-only mode!
/// </summary>
public class StringValueTrimConverter : IValueConverter
{
    /// <summary>
    /// Passes the value through unchanged; trimming happens only on the way back to the source.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Non-string values, including null, go back unchanged.
        if (value is string v)
        {
            return v.Trim();
        }

        return value;
    }
}
