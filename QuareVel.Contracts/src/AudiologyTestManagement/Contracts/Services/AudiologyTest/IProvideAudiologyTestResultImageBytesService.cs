using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest
{
    /// <summary>
    /// Defines the provider of test result image raw bytes
    /// </summary>
    public interface IProvideAudiologyTestResultImageBytesService
    {
        /// <summary>
        /// Get the appropriate image file
        /// </summary>
        /// <param name="result">Test result</param>
        byte[] Get (AudiologyTestResult? result);
    }
}
