/*
 * Declares IAuditTrailListViewModel, a contract that has no members at all.
 */
namespace QuareVel.ANNA.Modules.Contracts.AuditTrail.ViewModels;

public interface IAuditTrailListViewModel
{
}
