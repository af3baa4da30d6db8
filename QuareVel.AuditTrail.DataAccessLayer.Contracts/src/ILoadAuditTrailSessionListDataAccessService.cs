/*
 * Contract for reading audit trail sessions in three ways: all of them, only those matching given
 * ids, or a yes/no check on one id; each query has a blocking and a cancellable asynchronous form.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface ILoadAuditTrailSessionListDataAccessService
    {
        IEnumerable<AuditTrailSession> LoadAuditTrailSessions();

        Task<IEnumerable<AuditTrailSession>> LoadAuditTrailSessionsAsync(CancellationToken cancellationToken);

        IEnumerable<AuditTrailSession> LoadAuditTrailSessionsBySessionIds(IEnumerable<Guid> sessionIds);

        Task<IEnumerable<AuditTrailSession>> LoadAuditTrailSessionsBySessionIdsAsync(IEnumerable<Guid> sessionIds, CancellationToken cancellationToken);

        /// <summary>
        /// Answers whether one id is stored without returning the session itself.
        /// </summary>
        bool DoesSessionExist(Guid sessionId);

        Task<bool> DoesSessionExistAsync(Guid sessionId, CancellationToken cancellationToken);
    }
}
