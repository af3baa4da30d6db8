/*
 * Loads one patient's audiology test overviews by id, either blocking or as a cancellable task.
 */
using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;

namespace QuareVel.ANNA.Services.Contracts.AudiologyTestManagement;

public interface ILoadAudiologyTestInformationOverviewService
{
    IEnumerable<DtoAudiologyTestOverview> GetById(Guid patientId);

    Task<IEnumerable<DtoAudiologyTestOverview>> GetByIdAsync(Guid patientId, CancellationToken cancellationToken);
}
