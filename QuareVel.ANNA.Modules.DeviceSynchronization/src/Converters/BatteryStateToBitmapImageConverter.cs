/*
 * Picks a battery icon for a WPF multi-binding from three bound values (level, charging flag, AC
 * plug flag). It turns the chosen bitmap resource into an image through one shared bitmap
 * converter. The AC plug check runs before the level bands, so it wins at any level.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.UserInterface.Wpf.Common.Converters;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Converters
{
    public class BatteryStateToBitmapImageConverter : IMultiValueConverter
    {
        /// <summary>
        /// Created once in the constructor and reused for every conversion; each result passes
        /// through it with the caller's targetType, parameter and culture.
        /// </summary>
        private readonly BitmapToBitmapImageConverter _converter;

        public BatteryStateToBitmapImageConverter()
        {
            _converter = new BitmapToBitmapImageConverter();
        }
        public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
        {
            // With fewer than three values or no level yet, no icon is shown; null charging or AC
            // flags still go on.
            if (values.Length < 3 || values[0] == null)
            {
                return null;
            }

            // Unboxing needs a boxed Int32 exactly; a boxed Int64 or Double would throw
            // InvalidCastException.
            var batteryLevel = (Int32)values[0];
            // A null flag compares unequal to true below, so it counts as not charging or not
            // plugged.
            var isCharging = (Nullable<Boolean>)values[1];
            var isAcPlugUsed = (Nullable<Boolean>)values[2];

            //AC adapter plugged and battery not charging.
            if (isAcPlugUsed == true && isCharging != true)
            {
                //show battery icon with AC Adapter symbol.
                return _converter.Convert(IconResources.power_plug_64, targetType, parameter, culture);
            }

            // Bands are strict lower bounds checked from the top: 81 and up full, 61–80 high,
            // 41–60 medium, 21–40 low, 11–20 red, 10 or less (negatives too) empty; e.g. 80 fails
            // > 80 and shows high.
            if (batteryLevel > 80)
            {
                //show full battery icon.
                return _converter.Convert(IconResources.full_battery_32, targetType, parameter, culture);
            }

            if (batteryLevel > 60)
            {
                //show high battery icon.
                return _converter.Convert(IconResources.high_battery_32, targetType, parameter, culture);
            }

            if (batteryLevel > 40)
            {
                //show medium battery icon.
                return _converter.Convert(IconResources.medium_battery_32, targetType, parameter, culture);
            }

            if (batteryLevel > 20)
            {
                //show low battery icon.
                return _converter.Convert(IconResources.low_battery_32, targetType, parameter, culture);
            }

            if (batteryLevel > 10)
            {
                //show red battery icon.
                return _converter.Convert(IconResources.red_battery_32, targetType, parameter, culture);
            }

            //default state show empty battery icon.
            return _converter.Convert(IconResources.empty_battery_32, targetType, parameter, culture);
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
        {
            //Converter does not support convert back.
            return null;
        }
    }
}
