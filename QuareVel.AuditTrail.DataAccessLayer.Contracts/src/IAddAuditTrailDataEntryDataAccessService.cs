/*
 * Declares how one audit trail data entry is stored, either by a blocking call or asynchronously
 * with cancellation.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface IAddAuditTrailDataEntryDataAccessService
    {
        void AddAuditTrailDataEntry(AuditTrailDataEntry auditTrailDataEntry);

        Task AddAuditTrailDataEntryAsync(AuditTrailDataEntry auditTrailDataEntry, CancellationToken cancellationToken);
    }
}
