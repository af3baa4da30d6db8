/*
 * Contract that lists the table names for auditing to skip.
 */
namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;

public interface IProvideAuditTrailSkipService
{
    IEnumerable<string> GetSkippedTables();
}
