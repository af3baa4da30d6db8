/*
 * Searches for the ids of patients changed between optional start and end dates, with or without
 * worklist patients, blocking or awaitable.
 */
using QuareVel.Dto;

namespace QuareVel.ANNA.Services.Contracts.PatientManagement;

public interface ISearchChangedPatientsService
{
    DtoBusinessResultValues<Guid> Search(DateTime? startDate, DateTime? endDate, bool includeWorkListPatients);

    Task<DtoBusinessResultValues<Guid>> SearchAsync(DateTime? startDate, DateTime? endDate, bool includeWorkListPatients, CancellationToken cancellationToken);
}
