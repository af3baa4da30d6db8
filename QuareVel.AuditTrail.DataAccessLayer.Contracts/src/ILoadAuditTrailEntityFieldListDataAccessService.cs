/*
 * Contract for fetching the audit trail entity fields attached to given data entry ids, so a
 * caller can go from loaded entries down to their fields.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface ILoadAuditTrailEntityFieldListDataAccessService
    {
        IEnumerable<AuditTrailEntityField> LoadAuditTrailEntityFieldsByDataEntryIds(IEnumerable<Guid> auditTrailDataEntryIds);

        Task<IEnumerable<AuditTrailEntityField>> LoadAuditTrailEntityFieldsByDataEntryIdsAsync(IEnumerable<Guid> auditTrailDataEntryIds, CancellationToken cancellationToken);
    }
}
