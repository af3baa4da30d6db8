/*
 * Checks the calendar service resolved through the shared test container. The tests cover current
 * time, end of day, the future check with its margin, Gregorian date validity and how nullable
 * dates compare.
 */
using QuareVel.Calendar;
using QuareVel.Calendar.Contracts.Services;

namespace QuareVel.Kernel.Tests;

public class CalendarTests
{
    private static IProvideDateTimeInformation Resolve() =>
        Container.Resolve<IProvideDateTimeInformation>(DependencyRegistrationCalendar.RegisterServices);

    [Fact]
    public void RegisteredProviderGivesLocalTimeAndTheLastMillisecondOfToday()
    {
        var calendar = Resolve();

        Assert.InRange(calendar.Now, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        // EndOfToday is one millisecond before the next midnight.
        Assert.Equal(calendar.Today.AddDays(1).AddMilliseconds(-1), calendar.EndOfToday);
    }

    [Fact]
    public void IsInFutureKeepsATwoDayMarginUnlessAnotherIsGiven()
    {
        var calendar = Resolve();
        var baseDate = new DateTime(2024, 1, 1, 10, 0, 0);

        // Exactly two days after the base date is not yet in the future; one second more is.
        Assert.False(calendar.IsInFuture(new DateTime(2024, 1, 3, 10, 0, 0), baseDate));
        Assert.True(calendar.IsInFuture(new DateTime(2024, 1, 3, 10, 0, 1), baseDate));
        Assert.True(calendar.IsInFuture(baseDate.AddMinutes(1), baseDate, TimeSpan.Zero));
        Assert.False(calendar.IsInFuture(null, baseDate));
        // Without a base date the current time is used, so one day ahead stays within the margin.
        Assert.False(calendar.IsInFuture(DateTime.Now.AddDays(1)));
    }

    [Theory]
    [InlineData(2000, 2, 29, true)]
    [InlineData(2024, 2, 29, true)]
    [InlineData(1900, 2, 29, false)]
    [InlineData(2023, 2, 28, true)]
    [InlineData(2023, 4, 31, false)]
    [InlineData(2023, 12, 31, true)]
    [InlineData(2023, 13, 1, false)]
    [InlineData(2023, 1, 0, false)]
    [InlineData(10000, 1, 1, false)]
    public void IsGregorianDateValidFollowsMonthLengthsAndLeapYears(int year, int month, int day, bool expected)
    {
        // Century years count as leap years only when divisible by 400, and years beyond 9999 are
        // out of range.
        Assert.Equal(expected, Resolve().IsGregorianDateValid(year, month, day));
    }

    [Fact]
    public void NullDatesRankBelowEveryDate()
    {
        var calendar = Resolve();
        var date = new DateTime(2024, 5, 10);

        // A null date ranks below every date, so GetMax returns the other argument and returns
        // null only when both are null.
        Assert.Equal(date, calendar.GetMax(null, date));
        Assert.Equal(date, calendar.GetMax(date, date.AddDays(-1)));
        Assert.Null(calendar.GetMax(null, null));
        Assert.True(calendar.IsLess(null, date));
        Assert.False(calendar.IsLarger(null, date));
        Assert.False(calendar.IsBetweenMinMax(null));
        // The lowest DateTime value counts as inside the range; null does not.
        Assert.True(calendar.IsBetweenMinMax(DateTime.MinValue));
    }
}
