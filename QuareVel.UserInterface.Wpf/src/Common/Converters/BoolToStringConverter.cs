using System.Globalization;
using System.Windows.Data;

namespace QuareVel.UserInterface.Wpf.Common.Converters;

/// <summary>
/// Shows TrueString for true and FalseString for anything else; back, only TrueString gives true.
/// </summary>
public class BoolToStringConverter : IValueConverter
{
    public string? TrueString { get; set; }

    public string? FalseString { get; set; }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is true ? TrueString : FalseString;

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => string.Equals(value as string, TrueString, StringComparison.Ordinal);
}
