/*
 * Contract that reads an executed database command and returns one tuple: its audit operation, the
 * entities to audit, and the parameter name prefixes to exclude.
 */
using QuareVel.AuditTrail.Contracts.Model;
using System.Data;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Services
{
    public interface IProvideAuditTrailExecutedDbCommandParserService
    {
        (AuditTrailOperation operation, IEnumerable<string> entitiesToAudit, IEnumerable<string> parameterNamePrefixesToExclude) Parse(IDbCommand command);
    }
}
