/*
 * Turns the error-icon bitmap into a left margin that leaves room for the icon beside the editor
 * text. Any other value gives a zero margin.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuareVel.ANNA.UserInterface.Converters;

public class TextEditBaseValidationMarginConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is System.Drawing.Bitmap image)
        {
            int maxErrorIconSize = image.Width;
            if (image.Width >= 15) /* 15 = Maximum size of the error icons given from DevExpress */
            {
                maxErrorIconSize = 15;
            }
                    
            // The width is capped at 15 and then 3 and 5 are added. A 20-pixel icon gives
            // 15+3+5=23, and a 10-pixel icon gives 18.
            return new Thickness(maxErrorIconSize + 3 /* 3 = Padding from Label */ + 5, 0, 0, 0);
        }
        return new Thickness(0, 0, 0, 0);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }
}
