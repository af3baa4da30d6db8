using System.Globalization;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Provides audiology test name
    /// </summary>
    public interface IProvideAudiologyTestNameService
    {
        /// <summary>
        /// Verify localized audiology test name
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information</param>
        /// <param name="cultureInfo">Culture information.</param>
        /// <returns>Localized test name</returns>
        string Get(AudiologyTestInformation audiologyTestInformation, CultureInfo? cultureInfo = null);

        /// <summary>
        /// Gets an audiological test name or the string 'UNKNOWN' if it doesn't exist (not found)
        /// </summary>
        /// <param name="audiologyTestType">Specific test type</param>
        /// <param name="audiologyTestTypeSignature">Unique signature identifying audiology test type</param>
        /// <param name="testName">User defined additional test name</param>
        /// <returns>An audiological test name or the string 'UNKNOWN'</returns>
        string GetTestName(int? audiologyTestType, Guid? audiologyTestTypeSignature, string testName);
    }
}
