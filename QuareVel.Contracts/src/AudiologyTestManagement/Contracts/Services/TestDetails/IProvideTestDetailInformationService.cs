using QuareVel.AudiologyTestManagement.Contracts.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails
{
    /// <summary>
    /// Provides the test detail information on a unified way
    /// </summary>
    public interface IProvideTestDetailInformationService
    {
        /// <summary>
        /// Verify if test contains results for the both ears - right and left.
        /// </summary>
        /// <param name="testDetailInformation">Test detail information.</param>
        /// <returns>True if both ears test result(s) are provided.</returns>
        bool IsBothEarsTest(ITestInformation? testDetailInformation);

        /// <summary>
        /// Verify if left ear test is provided.
        /// </summary>
        /// <param name="testDetailInformation">Test detail information.</param>
        /// <returns>True if left ear test is provided.</returns>
        bool IsLeftEarTestAvailable(ITestInformation? testDetailInformation);

        /// <summary>
        /// Get the left ear test.
        /// </summary>
        /// <param name="testDetailInformation">Test detail information.</param>
        /// <returns>Left ear test.</returns>
        ITestInformation? GetLeftEarTest(ITestInformation? testDetailInformation);

        /// <summary>
        /// Verify if right ear test is provided.
        /// </summary>
        /// <param name="testDetailInformation">Test detail information.</param>
        /// <returns>True if right ear test is provided.</returns>
        bool IsRightEarTestAvailable(ITestInformation? testDetailInformation);

        /// <summary>
        /// Get the right ear test.
        /// </summary>
        /// <param name="testDetailInformation">Test detail information.</param>
        /// <returns>Right ear test.</returns>
        ITestInformation? GetRightEarTest(ITestInformation? testDetailInformation);
    }
}
