/*
 * Decodes a byte array into a BitmapImage for a binding that targets ImageSource. The converter is
 * one-way only.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace QuareVel.ANNA.UserInterface.Converters;

public class ByteArrayToBitmapImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returns null for a non-array value, an empty array, or any target type other than
        // exactly ImageSource, so the bound image stays empty.
        if (value is not byte[] buffer || buffer.Length == 0 || targetType != typeof(System.Windows.Media.ImageSource))
        {
            return null;
        }

        BitmapImage result = new BitmapImage();
        result.BeginInit();
        result.StreamSource = new MemoryStream(buffer);
        result.EndInit();

        return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
