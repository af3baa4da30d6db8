/*
 * Turns the field-number name given as the binding parameter into its label from a bound
 * dictionary keyed by PatientFieldNumber, falling back to the parameter text itself.
 */
using System.Globalization;
using System.Windows.Data;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Modules.Patient.Converters;

public class FieldConfigurationFieldNumberToLayoutItemLabelConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A wrong value type, a non-string parameter or a name that doesn't parse all return the
        // parameter unchanged.
        if (value is not Dictionary<PatientFieldNumber, string> fieldLabels ||
            !Enum.TryParse(parameter as string, out PatientFieldNumber fieldNumber))
        {
            return parameter;
        }

        return fieldLabels?.TryGetValue(fieldNumber, out var fieldLabel) == true ? fieldLabel : parameter;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
