using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts <see cref="JalrovexTestResultDetail"/> to <see cref="EarScreeningStateType"/>.
/// </summary>
internal interface IConvertAudbleEarScreeningStateValueService
{
    /// <summary>
    /// Tries to convert a <see cref="JalrovexTestResultDetail"/> to a <see cref="EarScreeningStateType"/>.
    /// </summary>
    /// <param name="audiologyTestResultDetail">The audiology test result detail.</param>
    /// <returns>
    /// If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.
    /// </returns>
    (bool isConverted, EarScreeningStateType? convertedValue) TryConvert(JalrovexTestResultDetail? audiologyTestResultDetail);
}
