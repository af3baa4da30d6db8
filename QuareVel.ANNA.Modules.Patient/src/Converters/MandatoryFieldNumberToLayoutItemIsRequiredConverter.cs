/*
 * Tells a layout item whether its field is required: the parameter names a PatientFieldNumber and
 * the bound MandatoryFieldsInfo answers, while a wrong value type or an unparsable parameter
 * yields false, so the item counts as optional.
 */
using System.Globalization;
using System.Windows.Data;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Modules.Patient.Converters;

public class MandatoryFieldNumberToLayoutItemIsRequiredConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not MandatoryFieldsInfo mandatoryFields ||
            !Enum.TryParse(parameter as string, out PatientFieldNumber fieldNumber))
        {
            return false;
        }

        return mandatoryFields.IsFieldNumberRequired(fieldNumber);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
