using QuareVel.ANNA.Dto.PatientManagement.Results;

namespace QuareVel.ANNA.DataLayer.Contracts.Services.PatientManagement;

/// <summary>
/// Loads the screening overview rows of the patient list for a chunk of patient ids.
/// </summary>
public interface IProvidePatientScreeningOverviewDataAccessService
{
    IEnumerable<DtoPatientScreeningOverview> Get(Guid[] patientIdChunk);

    Task<IEnumerable<DtoPatientScreeningOverview>> GetAsync(Guid[] patientIdChunk, CancellationToken cancellationToken);
}
