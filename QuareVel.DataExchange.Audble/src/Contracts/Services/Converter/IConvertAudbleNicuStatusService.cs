using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts between the Audble and the patient management nicu status object types
/// </summary>
internal interface IConvertAudbleNicuStatusService {

    /// <summary>
    /// Tries to converts a <see cref="NICUStatusType"/> to a <see cref="NicuStatus"/>.
    /// </summary>
    /// <param name="audbleNicuStatus">The Audible NICU status.</param>
    /// <returns>Tuple with the conversion result flag and the patient management nicu status. </returns>
    public (bool isConverted, NicuStatus? convertedValue) TryConvert(NICUStatusType audbleNicuStatus);

    /// <summary>
    /// Tries to convert a <see cref="NicuStatus"/> to a <see cref="NICUStatusType"/>.
    /// </summary>
    /// <param name="pathNicuStatus">The patient management nicu status.</param>
    /// <returns>Tuple with the conversion result flag and the Audble nicu status. </returns>
    public (bool isConverted, NICUStatusType? convertedValue) TryConvertToAudble(NicuStatus? pathNicuStatus);
}
