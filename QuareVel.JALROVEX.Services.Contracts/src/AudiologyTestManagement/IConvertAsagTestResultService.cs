namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;

using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;

/// <summary>
/// Provides an interface converting the internal ASAG test result into common result.
/// </summary>
public interface IConvertAsagTestResultService
{
    /// <summary>
    /// Gets the common test result <see cref="AudiologyTestResult" />.
    /// </summary>
    /// <param name="testResultDetail">
    /// The test result detail <see cref="JalrovexTestResultDetail" />.
    /// </param>
    AudiologyTestResult Convert(JalrovexTestResultDetail testResultDetail);
}
