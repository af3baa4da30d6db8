using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts between the Audble and the patient management consent status object types
/// </summary>
internal interface IConvertConsentStatusType {

    /// <summary>
    /// Tries to convert a <see cref="ConsentStatusType"/> to a <see cref="ConsentStatus"/>.
    /// </summary>
    /// <param name="audbleConsentStatusType">The Audble consent status type.</param>
    /// <returns>Tuple with the conversion result flag and the consent status. </returns>
    public (bool isConverted, ConsentStatus? convertedValue) TryConvert(
        ConsentStatusType audbleConsentStatusType);

    /// <summary>
    /// Tries to convert a <see cref="ConsentStatus"/>
    /// to the Audble consent status type.
    /// </summary>
    /// <param name="pathConsentStatus">The consent status.</param>
    /// <returns>Tuple with the conversion result flag and the Audble consent status type. </returns>
    public (bool isConverted, ConsentStatusType? convertedValue) TryConvertToAudble(
        ConsentStatus? pathConsentStatus);
}
