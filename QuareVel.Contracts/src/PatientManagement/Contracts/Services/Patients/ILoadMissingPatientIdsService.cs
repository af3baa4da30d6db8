/*
 * Given patient ids, returns the missing ones as DtoBusinessResultValues of Guid, sync or async
 * with cancellation.
 */
using QuareVel.Dto;

namespace QuareVel.PatientManagement.Contracts.Services.Patients;

public interface ILoadMissingPatientIdsService
{
    DtoBusinessResultValues<Guid> GetMissingPatientIds(IEnumerable<Guid> patientIds);

    Task<DtoBusinessResultValues<Guid>> GetMissingPatientIdsAsync(
        IEnumerable<Guid> patientIds,
        CancellationToken cancellationToken);
}
