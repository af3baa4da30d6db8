/*
 * IAuditTrailListView declares no members; implementing it needs nothing further.
 */
namespace QuareVel.ANNA.Modules.Contracts.AuditTrail.Views;

public interface IAuditTrailListView
{
}
