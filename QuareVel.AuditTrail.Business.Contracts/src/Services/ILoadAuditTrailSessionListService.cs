/*
 * Loads audit trail sessions without any filter, either synchronously or as a cancellable task.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.Business.Contracts.Services;

public interface ILoadAuditTrailSessionListService
{
    IEnumerable<AuditTrailSession> Load();

    Task<IEnumerable<AuditTrailSession>> LoadAsync(CancellationToken cancellationToken);
}
