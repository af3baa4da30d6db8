/*
 * Contract for reading the audit trail data entries that belong to a set of session ids, in a
 * blocking form and a cancellable asynchronous form.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface ILoadAuditTrailDataEntryListDataAccessService
    {
        IEnumerable<AuditTrailDataEntry> LoadAuditTrailDataEntriesBySessionIds(IEnumerable<Guid> auditTrailSessionIds);

        Task<IEnumerable<AuditTrailDataEntry>> LoadAuditTrailDataEntriesBySessionIdsAsync(IEnumerable<Guid> auditTrailSessionIds, CancellationToken cancellationToken);
    }
}
