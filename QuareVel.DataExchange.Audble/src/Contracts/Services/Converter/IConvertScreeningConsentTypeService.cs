using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts between <see cref="ConsentStatusType"/> and <see cref="ScreeningConsentType"/> /
/// <see cref="TrackingConsentType"/>.
/// </summary>
internal interface IConvertScreeningConsentTypeService {

    /// <summary>
    /// Tries to convert a <see cref="ConsentStatusType"/> to the consent status flags
    /// (<see cref="ScreeningConsentType"/> and <see cref="TrackingConsentType"/>).
    /// </summary>
    /// <param name="audbleConsentStatusType">The Audble consent status type.</param>
    /// <returns>Tuple with the conversion result flag and the screening consent type and the tracking consent type. </returns>
    (bool isConverted, ScreeningConsentType? screeningConsentType, TrackingConsentType? trackingConsentType) TryConvert(
        ConsentStatusType audbleConsentStatusType);

    /// <summary>
    /// Tries to convert the consent status flags (<see cref="ScreeningConsentType"/> and <see cref="TrackingConsentType"/>)
    /// to the Audble consent status type.
    /// </summary>
    /// <param name="screeningConsentType">The screening consent state.</param>
    /// <param name="trackingConsentType">The tracking consent state.</param>
    /// <returns>Tuple with the conversion result flag and the Audble consent status type. </returns>
    (bool isConverted, ConsentStatusType? convertedValue) TryConvert(
        ScreeningConsentType? screeningConsentType,
        TrackingConsentType? trackingConsentType);
}
