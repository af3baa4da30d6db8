/*
 * Cleans the worklist and returns a business entity, blocking or awaitable.
 */
using QuareVel.Dto;

namespace QuareVel.ANNA.Services.Contracts.PatientManagement;

public interface ICleanWorklistService
{
    DtoBusinessEntity CleanWorklist();

    Task<DtoBusinessEntity> CleanWorklistAsync(CancellationToken cancellationToken);
}
