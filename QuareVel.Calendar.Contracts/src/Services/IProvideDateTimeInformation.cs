using System.Globalization;

namespace QuareVel.Calendar.Contracts.Services;

public interface IProvideDateTimeInformation
{
    CultureInfo Culture { get; set; }

    DateTime Now { get; }

    DateTime Today { get; }

    DateTime EndOfToday { get; }

    DateTime MaxDate { get; }

    DateTime MinDate { get; }

    /// <summary>
    /// The arguments are nullable, so each comparison gives a result when either side is null.
    /// </summary>
    bool IsLess(DateTime? dateTime1, DateTime? dateTime2);

    bool IsLessOrEqual(DateTime? dateTime1, DateTime? dateTime2);

    bool IsLarger(DateTime? dateTime1, DateTime? dateTime2);

    bool IsLargerOrEqual(DateTime? dateTime1, DateTime? dateTime2);

    DateTime GetFirstOfMonth(DateTime date);

    DateTime GetLastOfMonth(DateTime date);

    DateTime AddMonths(DateTime date, int months);

    DateTime BeginningOfNextDay(DateTime dateTime);

    /// <summary>
    /// currentDate defaults to Now and delta to the provider's own margin.
    /// </summary>
    bool IsInFuture(DateTime? dateTime, DateTime? currentDate = null, TimeSpan? delta = null);

    bool IsBetweenMinMax(DateTime? dateTime);

    DateTime? GetMax(DateTime? date1, DateTime? date2);

    bool IsGregorianDateValid(int year, int month, int day);
}
