using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;

/// <summary>
/// Builds a single Audble test node from the left and right ear information, so both ears must be
/// supplied together; either being null throws ArgumentNullException.
/// </summary>
public interface IConvertAudiologyTestInformationToAudbleService {
    /// <summary>
    /// Convert the audiology information to the audble data type
    /// </summary>
    /// <param name="leftEarAudiologyTestInformation">The left ear test information</param>
    /// <param name="rightEarAudiologyTestInformation">The right ear test information</param>
    /// <returns>The converted Test node.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="leftEarAudiologyTestInformation"/> is null. -or-
    /// <paramref name="rightEarAudiologyTestInformation"/> is null.
    /// </exception>
    MedicalRecordsPatientTestRecordTest Convert(
        AudiologyTestInformation leftEarAudiologyTestInformation,
        AudiologyTestInformation rightEarAudiologyTestInformation);
}
