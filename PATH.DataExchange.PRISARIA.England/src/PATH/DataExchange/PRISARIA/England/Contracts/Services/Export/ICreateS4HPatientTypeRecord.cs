using PATH.DataExchange.PRISARIA.England.Services.Export;
using QuareVel.DataExchange.PRISARIA.England;

namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

/// <summary>
/// An interface declaring the anticipated responsibilities of a service to populate a <see cref="PatientType"/> for S4H test results.
/// </summary>
internal interface ICreateS4HPatientTypeRecord
{
    /// <summary>
    /// Creates a <see cref="PatientType"/> for a S4H test results based on relevant information about the patient, his audio tests and his pathway.
    /// </summary>
    /// <param name="patientCandidate">Local patient candidate containing the patient and its possible pathways.</param>
    /// <param name="dataExchangeContext">The context of the exporter carrying out the S4H data export.</param>
    /// <returns>The newly populated <see cref="PatientType"/>.</returns>
    PatientType Create(LocalExportPatientCandidate patientCandidate,
                       Contracts.Model.IS4HDataExchangeContext dataExchangeContext);
}
