using System.Globalization;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Provides audiology test result text service.
    /// </summary>
    public interface IProvideAudiologyTestResultTextService
    {
        /// <summary>
        /// Get the audiology test result text according to the input result.
        /// </summary>
        /// <param name="audiologyTestResult">Audiology test result.</param>
        /// <param name="cultureInfo">Culture information.</param>
        /// <returns>Audiology test result text.</returns>
        string Get(AudiologyTestResult audiologyTestResult, CultureInfo? cultureInfo = null);
    }
}
