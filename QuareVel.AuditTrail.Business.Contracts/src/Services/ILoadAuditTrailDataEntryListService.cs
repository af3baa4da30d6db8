/*
 * Loads the audit trail data entries that belong to a set of session identifiers, either
 * synchronously or as a cancellable task.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.Business.Contracts.Services;

public interface ILoadAuditTrailDataEntryListService
{
    IEnumerable<AuditTrailDataEntry> LoadByAuditTrailSessionIds(IEnumerable<Guid> auditTrailSessionIds);

    Task<IEnumerable<AuditTrailDataEntry>> LoadByAuditTrailSessionIdsAsync(IEnumerable<Guid> auditTrailSessionIds, CancellationToken cancellationToken);
}
