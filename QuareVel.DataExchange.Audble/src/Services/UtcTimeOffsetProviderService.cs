/*
 * Returns the local system time zone's UTC offset in effect at the given date, so daylight-saving
 * changes follow the date.
 */
using QuareVel.DataExchange.Audble.Contracts.Services;

namespace QuareVel.DataExchange.Audble.Services;

internal class UtcTimeOffsetProviderService : IProvideUtcTimeOffsetService
{
    public TimeSpan GetOffsetFromLocalDateTime(DateTime dateTime)
    {
        var timeZoneInfo = TimeZoneInfo.Local;
        var offset = timeZoneInfo.GetUtcOffset(dateTime);
        return offset;
    }
}
