using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts a <see cref="TestObject"/> to a <see cref="EarType"/>.
/// </summary>
internal interface IConvertAudbleEarTypeService
{
    /// <summary>
    /// Tries to convert a <see cref="TestObject"/> to a <see cref="EarType"/>.
    /// </summary>
    /// <param name="testObject">The test object.</param>
    /// <returns>If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.</returns>
    (bool isConverted, EarType? convertedValue) TryConvert(TestObject? testObject);
}
