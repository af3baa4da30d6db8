/*
 * Holds the exclusion lists for operations, entities, entity name prefixes and parameter name
 * prefixes that are left out of auditing.
 */
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.AuditTrail.DataAccessLayer.Contracts.Model;

public class AuditTrailDbCommandExecutionParameters
{
    /// <summary>
    /// Each list is null until it is assigned, so code that reads these lists must handle null.
    /// </summary>
    public IEnumerable<AuditTrailOperation> AuditTrailOperationNamesToExclude { get; set; }

    public IEnumerable<string> AudiTrailEntitiesToExclude { get; set; }

    public IEnumerable<string> AuditTrailEntityNamePrefixesToExclude { get; set; }

    public IEnumerable<string> AuditTrailParameterNamePrefixesToExclude { get; set; }
}
