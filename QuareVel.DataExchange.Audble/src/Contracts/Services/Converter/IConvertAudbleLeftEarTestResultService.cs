using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts the <see cref="AudiologyTestResult"/>to <see cref="LeftTestResultType"/>.
/// </summary>
internal interface IConvertAudbleLeftEarTestResultService {

    /// <summary>
    /// Tries to convert the <see cref="AudiologyTestResult"/> to the <see cref="LeftTestResultType"/>.
    /// </summary>
    /// <param name="pathAudiologyTestResult">The audiology test result.</param>
    /// <returns>If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.</returns>
    (bool isConverted, LeftTestResultType? convertedValue) TryConvert(AudiologyTestResult? pathAudiologyTestResult);
}
