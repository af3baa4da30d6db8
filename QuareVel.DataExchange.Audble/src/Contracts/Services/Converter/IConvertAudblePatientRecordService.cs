using QuareVel.CommentManagement.Model;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.Dto.DataExchange;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.Audble.Contracts.Services.Converter;

/// <summary>
/// Defines a service that converts <see cref="PatientRecord"/> to <see cref="PatientModelType"/>.
/// </summary>
internal interface IConvertAudblePatientRecordService {
    /// <summary>
    /// Convert Audble to the patient record
    /// </summary>
    /// <param name="audblePatient">The audble patient</param>
    /// <param name="hiTrackPatientExtension">The hi track patient extension</param>
    /// <returns>If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="audblePatient"/> is null.
    /// OR
    /// <paramref name="hiTrackPatientExtension"/> is null.
    /// </exception>
    (bool isConverted, Patient? patient, IEnumerable<FreeTextComment>?) TryConvert(
        PatientModelType audblePatient,
        HiTrack_PatientModelType hiTrackPatientExtension);

    /// <summary>
    /// Convert patient record to Audble
    /// </summary>
    /// <param name="patient">The patient</param>
    /// <returns>If the conversion was successful <c>true</c> and the converted value, otherwise <c>false</c>.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="patient"/> is null.
    /// </exception>
    (bool isConverted, PatientModelType? patientModelType, HiTrack_PatientModelType? hiTrack_PatientModelType) TryConvert(
        DtoExportPatientData patient);
}
