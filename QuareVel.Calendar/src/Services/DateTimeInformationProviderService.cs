/*
 * Supplies the base provider's clock from the local system time and keeps the current culture and
 * the full DateTime range as defaults.
 */
using System.Globalization;

namespace QuareVel.Calendar.Services;

internal class DateTimeInformationProviderService : BaseDateTimeInformationProvider
{
    public DateTimeInformationProviderService()
    {
        Culture = CultureInfo.CurrentCulture;
        MinDate = DateTime.MinValue;
        MaxDate = DateTime.MaxValue;
    }

    public override DateTime Now => DateTime.Now;
}
