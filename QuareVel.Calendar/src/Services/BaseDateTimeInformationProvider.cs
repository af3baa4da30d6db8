/*
 * Date and time helpers built on one abstract clock, Now, which subclasses supply; Today,
 * EndOfToday and IsInFuture all read it. The comparison helpers use Nullable.Compare, so null
 * sorts before every date, and IsInFuture, IsBetweenMinMax and GetMax build on that ordering.
 * MinDate and MaxDate bound IsBetweenMinMax, and the constructor defaults them to the full
 * DateTime range.
 */
using System.Globalization;
using QuareVel.Calendar.Contracts.Services;

namespace QuareVel.Calendar.Services;

internal abstract class BaseDateTimeInformationProvider : IProvideDateTimeInformation
{
    public abstract DateTime Now { get; }

    public CultureInfo Culture { get; set; }
    /// <summary>
    /// Default look-ahead of two days, used by IsInFuture when the caller passes no delta.
    /// </summary>
    internal TimeSpan InFutureDelta = new(2, 0, 0, 0);

    protected BaseDateTimeInformationProvider()
    {
        Culture = CultureInfo.CurrentCulture;
        MinDate = DateTime.MinValue;
        MaxDate = DateTime.MaxValue;
    }

    public DateTime Today => Now.Date;

    public DateTime EndOfToday
    {
        get
        {
            var now = Now;
            // Builds 23:59:59.999 on Now's date with Kind Unspecified, so a time within the last
            // millisecond of the day compares later than this value.
            return new DateTime(now.Year,now.Month,now.Day,23,59,59,999);
        }
    }

    public DateTime MaxDate { get; protected set; }

    public DateTime MinDate { get; protected set; }

    public DateTime GetFirstOfMonth(DateTime date)
    {
        return new DateTime(date.Year, date.Month, 1);
    }

    public DateTime GetLastOfMonth(DateTime date)
    {
        // DaysInMonth handles leap years, so 2024-02-10 gives 2024-02-29; the time of day is
        // dropped.
        return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
    }

    public DateTime BeginningOfNextDay(DateTime dateTime)
    {
        return dateTime.AddDays(1).Date;
    }

    public DateTime AddMonths(DateTime date, int months)
    {
        return date.AddMonths(months);
    }

    public bool IsInFuture(DateTime? dateTime, DateTime? currentDate = null, TimeSpan? delta = null)
    {
        // With Now at Monday 10:00 and no delta, the bound is Wednesday 10:00, and only a strictly
        // later dateTime counts; a null dateTime is never in the future.
        DateTime lowerBoundToCheck = (currentDate ?? Now).Add(delta ?? InFutureDelta);

        return IsLarger(dateTime, lowerBoundToCheck);
    }

    public Boolean IsLess(DateTime? dateTime1, DateTime? dateTime2)
    {
        // Nullable.Compare ranks null below any date and treats two nulls as equal, so
        // IsLess(null, date) is true; the three comparison helpers below follow the same rule.
        int compareResult = Nullable.Compare(dateTime1, dateTime2);
        return compareResult < 0;
    }

    public bool IsLessOrEqual(DateTime? dateTime1, DateTime? dateTime2)
    {
        int compareResult = Nullable.Compare(dateTime1, dateTime2);
        return compareResult <= 0;
    }

    public bool IsLarger(DateTime? dateTime1, DateTime? dateTime2)
    {
        int compareResult = Nullable.Compare(dateTime1, dateTime2);
        return compareResult > 0;
    }

    public bool IsLargerOrEqual(DateTime? dateTime1, DateTime? dateTime2)
    {
        int compareResult = Nullable.Compare(dateTime1, dateTime2);
        return compareResult >= 0;
    }

    public bool IsBetweenMinMax(DateTime? dateTime)
    {
        // A null dateTime ranks below MinDate, so the result is false.
        var isLargerOrEqualToMin = IsLargerOrEqual(dateTime, MinDate);
        var isLessOrEqual = IsLessOrEqual(dateTime, MaxDate);
        var isBetweenMaxMin = isLargerOrEqualToMin && isLessOrEqual;

        return isBetweenMaxMin;
    }

    public DateTime? GetMax(DateTime? date1, DateTime? date2)
    {
        // A null argument loses to a non-null one; when the two are equal, date1 is returned, so
        // two nulls give null.
        if (Nullable.Compare(date1, date2) < 0)
        {
            return date2;
        }

        return date1;
    }

    public bool IsGregorianDateValid(int year, int month, int day)
    {
        // Range checks run first, so the month switch below only needs per-month day limits.
        if (year is < 0 or > 9999)
        {
            return false;
        }

        if (month is < 1 or > 12)
        {
            return false;
        }

        if (day is < 1 or > 31)
        {
            return false;
        }

        switch (month)
        {
            case 1:
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 12:
                return true;
            case 2:
                // Gregorian leap rule: 1900 is not a leap year, but 2000 is, so February 29 fails
                // for 1900 and passes for 2000.
                bool isLeapYear = ((year % 4 == 0) && (year % 100 != 0)) || (year % 400 == 0);
                return isLeapYear ? day <= 29 : day <= 28;
            case 4:
            case 6:
            case 9:
            case 11:
                return day <= 30;
        }

        return true;
    }
}
