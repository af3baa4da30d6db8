using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts the screening attempt stimulus type to the Audble screening application type
/// </summary>
internal interface IConvertAudbleScreeningApplicationTypeService {

    /// <summary>
    /// Converts the stimulus level to a <see cref="ScreeningApplicationType"/>.
    /// </summary>
    /// <param name="abrStimulusLevel">The stimulus level in db, when a value was recorded.</param>
    /// <returns>Tuple with the conversion result flag and the Audble screening application type. </returns>
    public (bool isConverted, ScreeningApplicationType? convertedValue) TryConvert(int? abrStimulusLevel);
}
