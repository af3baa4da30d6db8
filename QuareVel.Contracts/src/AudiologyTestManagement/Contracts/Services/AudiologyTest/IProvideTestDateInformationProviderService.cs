namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Defines the test date information provider
    /// </summary>
    public interface IProvideTestDateInformationProviderService
    {
        /// <summary>
        /// Calculates the start of the test
        /// </summary>
        /// <param name="testEndDate">Test end date</param>
        /// <param name="durationMs">Test duration in milli second</param>
        /// <returns>Formatted test start date</returns>
        string GetTestStartDate(DateTime testEndDate, int durationMs);

        /// <summary>
        /// Calculates the test duration from the provided milliseconds
        /// </summary>
        /// <param name="durationMs">Test duration in milli second</param>
        /// <returns>Formatted test duration</returns>
        string GetTestDuration(int durationMs);
    }
}
