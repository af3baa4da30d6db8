/*
 * Produces the localized caption for a sort direction from two bindings, the column's editor
 * settings and its ColumnSortOrder. Date columns, recognized by DateEditSettings, get oldest and
 * newest wording, while any other settings object, null included, gets ascending and descending
 * wording.
 */
using DevExpress.Data;
using DevExpress.Xpf.Editors.Settings;
using System.Globalization;
using System.Windows.Data;

namespace QuareVel.ANNA.Modules.Patient.Converters;

public class OrderNameConverter : IMultiValueConverter
{
    public object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Any value count other than two, or a second value that isn't a ColumnSortOrder, yields
        // null, so no caption is given.
        if (values.Length != 2)
        {
            return null;
        }

        if (values[1] is not ColumnSortOrder)
        {
            return null;
        }

        DateEditSettings dateEditSettings = values[0] as DateEditSettings;
        var columnSortOrder = (ColumnSortOrder) values[1];
        if (dateEditSettings is not null)
        {
            // Any direction other than Ascending or Descending falls to the discard arm here and
            // below and returns null.
            return columnSortOrder switch
            {
                ColumnSortOrder.Ascending => Resources.StringResources.Patient_OrderNameConverter_DateEditSettings_Oldest_Text,
                ColumnSortOrder.Descending => Resources.StringResources.Patient_OrderNameConverter_DateEditSettings_Newest_Text,
                _ => null
            };
        }

        return columnSortOrder switch
        {
            ColumnSortOrder.Ascending => Resources.StringResources.Patient_OrderNameConverter_Settings_Ascending_Text,
            ColumnSortOrder.Descending => Resources.StringResources.Patient_OrderNameConverter_Settings_Descending_Text,
            _ => null
        };
    }

    public object?[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
