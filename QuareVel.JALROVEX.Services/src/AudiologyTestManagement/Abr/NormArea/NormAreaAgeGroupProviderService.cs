/*
 * Classifies a patient's age at test time into a norm area patient type from the whole days
 * between the birth and test dates.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;
using QuareVel.JALROVEX.Services.Model;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Abr.NormArea
{
    internal class NormAreaAgeGroupProviderService : IProvideNormAreaAgeGroupService
    {
        public NormAreaPatientType GetByTimeSpan(DateTime dateOfBirth, DateTime testDate)
        {
            // Dropping the time of day makes both values midnights, so the difference below is a
            // whole number of days.
            var today = new DateTime(testDate.Year, testDate.Month, testDate.Day) ;
            var dob = new DateTime(dateOfBirth.Year, dateOfBirth.Month, dateOfBirth.Day);
            // DateTime.MinValue is treated as a missing date, and a birth after the test has no
            // valid age.
            if (dob == DateTime.MinValue ||
                today == DateTime.MinValue ||
                dob > today)
            {
                return NormAreaPatientType.None;
            }

            // Bounds are inclusive: 0–7 days gives NewBorn, 8–60 Child2Month, 61–180 Child6Month,
            // 181–360 Child12Month, and above 360 Adult. For example, born 1 Jan and tested 9 Jan
            // gives 8 days, which is Child2Month.
            var days = (long) Math.Round(today.Subtract(dob).TotalDays, 0, MidpointRounding.AwayFromZero);
            if (days <= TimeSpan.FromDays(7).TotalDays)
            {
                return NormAreaPatientType.NewBorn;
            }

            if (days <= TimeSpan.FromDays(60).TotalDays)
            {
                return NormAreaPatientType.Child2Month;
            }

            if (days <= TimeSpan.FromDays(180).TotalDays)
            {
                return NormAreaPatientType.Child6Month;
            }

            if (days <= TimeSpan.FromDays(360).TotalDays)
            {
                return NormAreaPatientType.Child12Month;
            }

            return NormAreaPatientType.Adult;
        }
    }
}
