using System;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest
{
    /// <summary>
    ///     The audiology test date information provider service is ready to provide date information of a test.
    /// </summary>
    internal class TestDateInformationProviderService : IProvideTestDateInformationProviderService
    {
        /// <summary>
        ///     Gets the audiology test date.
        /// </summary>
        /// <param name="testEndDate">
        ///     End date and time of the test.
        /// </param>
        /// <param name="durationMs">
        ///     Duration of the test in milliseconds.
        /// </param>
        /// <returns>
        ///     Returns a formatted <see cref="string" /> of the audiology test start date including date and time,
        ///     e.g. "03.09.2018 13:49:27".
        /// </returns>
        public string GetTestStartDate(DateTime testEndDate, int durationMs)
        {
            // The start is derived by going back from the end, e.g. an end of 13:50:27 with 60000
            // ms gives 13:49:27; a negative duration moves the start after the end.
            var startDate = testEndDate.Subtract(TimeSpan.FromMilliseconds(durationMs));
            // The "G" format follows the current culture, so the text differs between machines
            // with different regional settings.
            return $"{startDate:G}";
        }

        /// <summary>
        ///     The get test duration.
        /// </summary>
        /// <param name="durationMs">
        ///     The duration ms.
        /// </param>
        /// <returns>
        ///     Returns a <see cref="string" /> of the audiology test duration.
        /// </returns>
        public string GetTestDuration(int durationMs)
        {
            // The format writes every unit, e.g. 95000 ms gives "0d 00h01m35s", and trimming
            // leading zeros, unit letters and spaces leaves "1m35s".
            return TimeSpan
                .FromMilliseconds(durationMs)
                .ToString(
                    @"d\d\ hh\hmm\mss\s")
                .TrimStart(' ', 'd', 'h', 'm', 's', '0');
        }
    }
}
