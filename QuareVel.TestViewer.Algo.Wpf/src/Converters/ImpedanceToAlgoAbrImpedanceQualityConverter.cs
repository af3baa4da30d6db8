/*
 * Maps an integer impedance to one of three quality levels for WPF bindings: below 8 is Good, 8 to
 * 11 is Concern, and 12 or more is Bad, so 10 gives Concern.
 */
using System;
using QuareVel.TestViewer.Algo.Wpf.Models;
using System.Globalization;
using System.Windows.Data;

namespace QuareVel.TestViewer.Algo.Wpf.Converters;

public class ImpedanceToAlgoAbrImpedanceQualityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any value that is not a boxed int, including null or a double, converts to null.
        if (value is not int impedance )
        {
            return null;
        }
        if (impedance < 8)
        { 
            return AlgoAbrImpedanceQuality.Good; 
        }

        if (impedance < 12)
        { 
            return AlgoAbrImpedanceQuality.Concern;
        }

        return AlgoAbrImpedanceQuality.Bad;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
