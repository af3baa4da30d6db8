/*
 * IAuditTrailHomeViewModel is an empty contract with no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.AuditTrail;

public interface IAuditTrailHomeViewModel
{
}
