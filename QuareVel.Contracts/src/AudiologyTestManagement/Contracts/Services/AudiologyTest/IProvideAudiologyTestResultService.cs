using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Provides audiology test result service.
    /// </summary>
    public interface IProvideAudiologyTestResultService
    {
        /// <summary>
        /// Verify if right ear audiology test result is available.
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information.</param>
        /// <returns>True if right ear audiology test result is available.</returns>
        bool IsRightEarTestResultAvailable(AudiologyTestInformation audiologyTestInformation);

        /// <summary>
        /// Get the right ear audiology test result.
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information.</param>
        /// <returns>Right ear audiology test result.</returns>
        AudiologyTestResult? GetRightEarAudiologyTestResult(AudiologyTestInformation audiologyTestInformation);

        /// <summary>
        /// Verify if left ear audiology test result is available.
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information.</param>
        /// <returns>True if left ear audiology test result is available.</returns>
        bool IsLeftEarTestResultAvailable(AudiologyTestInformation audiologyTestInformation);

        /// <summary>
        /// Get the left ear audiology test result.
        /// </summary>
        /// <param name="audiologyTestInformation">Audiology test information.</param>
        /// <returns>Left ear audiology test result.</returns>
        AudiologyTestResult? GetLeftEarAudiologyTestResult(AudiologyTestInformation audiologyTestInformation);
    }
}
