/*
 * Bundles the settings for turning database commands into audit entries. These are a pattern
 * string, the names for the select, insert, update and delete operations, and four exclusion
 * lists: entities, operation names, entity-name prefixes and parameter-name prefixes. Every value
 * is set once through the constructor and then exposed through getter-only properties, so an
 * instance cannot be changed after it is built.
 */
using System.Collections.Generic;

namespace QuareVel.AuditTrail.Contracts.Model
{
    public class AuditTrailDatabaseCommandConstantsInformation
    {
        public string AuditTrailCommandTextPartsRegex { get; }

        public string AuditTrailSelectOperationName { get; }

        public string AuditTrailInsertOperationName { get; }

        public string AuditTrailUpdateOperationName { get; }

        public string AuditTrailDeleteOperationName { get; }

        public IEnumerable<string> AudiTrailEntitiesToExclude { get; }

        public IEnumerable<string> AuditTrailOperationNamesToExclude { get; }

        public IEnumerable<string> AuditTrailEntityNamePrefixesToExclude { get; }

        public IEnumerable<string> AuditTrailParameterNamePrefixesToExclude { get; }

        public AuditTrailDatabaseCommandConstantsInformation(
            string commandTextPartsRegex,
            string selectOperationName,
            string insertOperationName,
            string updateOperationName,
            string deleteOperationName,
            IEnumerable<string> entitiesToExclude,
            IEnumerable<string> operationNamesToExclude,
            IEnumerable<string> entityNamePrefixesToExclude,
            IEnumerable<string> parameterNamePrefixesToExclude)
        {
            // Each argument is assigned as given, with no checks and no copying. A null argument
            // stays null, and each list property refers to the caller's own enumerable, so later
            // changes to a passed list show through here.
            AuditTrailCommandTextPartsRegex = commandTextPartsRegex;
            AuditTrailSelectOperationName = selectOperationName;
            AuditTrailInsertOperationName = insertOperationName;
            AuditTrailUpdateOperationName = updateOperationName;
            AuditTrailDeleteOperationName = deleteOperationName;
            AudiTrailEntitiesToExclude = entitiesToExclude;
            AuditTrailOperationNamesToExclude = operationNamesToExclude;
            AuditTrailEntityNamePrefixesToExclude = entityNamePrefixesToExclude;
            AuditTrailParameterNamePrefixesToExclude = parameterNamePrefixesToExclude;
        }
    }
}
