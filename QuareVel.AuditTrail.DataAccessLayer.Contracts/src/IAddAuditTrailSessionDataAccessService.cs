/*
 * Contract for storing one audit trail session, either by blocking or asynchronously with a token
 * that can cancel the write.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface IAddAuditTrailSessionDataAccessService
    {
        void AddAuditTrailSession(AuditTrailSession auditTrailSession);

        Task AddAuditTrailSessionAsync(AuditTrailSession auditTrailSession, CancellationToken cancellationToken);
    }
}
