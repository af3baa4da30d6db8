using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that convert a <see cref="AlgoScreeningMethod"/> to a <see cref="ScreeningMethodType"/>.
/// </summary>
internal interface IConvertScreeningMethodTypeService
{
    /// <summary>
    /// Tries to convert a <see cref="AlgoScreeningMethod"/> to a <see cref="ScreeningMethodType"/>.
    /// </summary>
    /// <param name="pathScreeningMethod">The screening method.</param>
    /// <returns>If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.</returns>
    (bool isConverted, ScreeningMethodType? convertedValue) TryConvert(AlgoScreeningMethod? pathScreeningMethod);
}
