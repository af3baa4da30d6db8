/*
 * Contract for culture-aware date and time queries: current time, day and month boundaries, min
 * and max bounds, month arithmetic and comparisons. The comparisons take nullable DateTime values.
 */
namespace QuareVel.Infrastructure.Calendar.Contracts.Services {
    using System;
    using System.Globalization;


    public interface IProvideDateTimeInformation {
        CultureInfo Culture { get; set; }

        DateTime Now { get; }

        DateTime Today { get; }
        DateTime EndOfToday { get; }

        DateTime MaxDate { get; }

        DateTime MinDate { get; }

        /// <summary>
        /// Both operands are nullable, so callers may pass unset dates; every implementation has to
        /// decide how null compares.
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
        /// When omitted, currentDate and delta arrive as null, which the implementation has to
        /// handle.
        /// </summary>
        bool IsInFuture(DateTime? dateTime, DateTime? currentDate = null, TimeSpan? delta = null);

        bool IsBetweenMinMax(DateTime? dateTime);

        DateTime? GetMax(DateTime? date1, DateTime? date2);
    }
}
