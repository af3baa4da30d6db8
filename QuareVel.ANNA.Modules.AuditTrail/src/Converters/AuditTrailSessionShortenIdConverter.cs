/*
 * Shortens a Guid to the first eight characters of its default string form. For example,
 * 1a2b3c4d-... becomes 1a2b3c4d. Any other value, including null, passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuareVel.ANNA.Modules.AuditTrail.Converters
{
    public class AuditTrailSessionShortenIdConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Guid)) return value;
            return ((Guid)value).ToString().Substring(0, 8);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
