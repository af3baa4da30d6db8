using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Contracts.Services
{
    /// <summary>
    /// Provides the result texts of a test result detail: the coarse result, the detailed result
    /// and both together.
    /// </summary>
    public interface IProvideTestResultTextService
    {
        string GetCommonTestResultName(AudiologyTestResultDetail? testDetailResult);

        string GetDetailTestResultName(AudiologyTestResultDetail? testDetailResult);

        string GetCommonAndDetailTestResult(AudiologyTestResultDetail? testResult);
    }
}
