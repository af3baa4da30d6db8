/*
 * Contract for storing a single audit trail entity field, offering a blocking call and an
 * asynchronous call that takes a cancellation token.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface IAddAuditTrailEntityFieldDataAccessService
    {
        void AddAuditTrailEntityField(AuditTrailEntityField auditTrailEntityField);

        Task AddAuditTrailEntityFieldAsync(AuditTrailEntityField auditTrailEntityField, CancellationToken cancellationToken);
    }
}
