/*
 * Loads audit trail information for the given session ids, as one sequence or streamed
 * asynchronously with an optional chunk size.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Services.Contracts.AuditTrail;

public interface ILoadAuditTrailDataService
{
    IEnumerable<DtoAuditTrailInformation> Load(IEnumerable<Guid> auditTrailSessionIds);

    IAsyncEnumerable<DtoAuditTrailInformation> LoadAsync(IEnumerable<Guid> auditTrailSessionIds, int? chunkSize, CancellationToken cancellationToken);
}
