/*
 * Contract for a disposable data store service with start, transaction, commit, rollback and
 * reinitialize operations; Start and StartTransaction take an optional audit trail session, null
 * by default.
 */
using System;
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.DataStore.Contracts.Services
{
  public interface IProvideDataStoreService : IDisposable
  {
    Guid? AuditTrailCurrentSubEntity { get; set; }
    void Start(
      AuditTrailSession auditTrailSession = null
    );
    bool IsStarted { get; }

    void StartTransaction(
      AuditTrailSession auditTrailSession = null
    );

    void Commit(
    );

    void Rollback(
    );

    void Reinitialize(
    );
  }
}
