/*
 * Loads patient screening overviews for a set of patient ids, all at once or streamed
 * asynchronously with an optional chunk size.
 */
using QuareVel.ANNA.Dto.PatientManagement.Results;

namespace QuareVel.ANNA.Services.Contracts.PatientManagement;

public interface ILoadPatientsOverviewService
{
    IEnumerable<DtoPatientScreeningOverview> Load(HashSet<Guid> patientIds);

    IAsyncEnumerable<DtoPatientScreeningOverview> LoadAsync(HashSet<Guid> patientIds, int? chunkSize, CancellationToken cancellationToken);
}
