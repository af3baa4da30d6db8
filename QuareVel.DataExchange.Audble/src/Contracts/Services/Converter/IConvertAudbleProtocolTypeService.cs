using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts a <see cref="TestType"/> to <see cref="ProtocolType"/>.
/// </summary>
internal interface IConvertAudbleProtocolTypeService
{
    /// <summary>
    /// Converts a <see cref="TestType"/> to <see cref="ProtocolType"/>.
    /// </summary>
    /// <param name="cybeVoType">The test type.</param>
    /// <returns>If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.</returns>
    public (bool isConverted, ProtocolType? convertedValue) Convert(TestType? cybeVoType);
}
