/*
 * Loads the audit trail transfer objects, each a session with its entries, synchronously or as a
 * cancellable task.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.Business.Contracts.Services;

public interface ILoadDtoAuditTrailInformationService
{
    IEnumerable<DtoAuditTrailInformation> Load();

    Task<IEnumerable<DtoAuditTrailInformation>> LoadAsync(CancellationToken cancellationToken);
}
