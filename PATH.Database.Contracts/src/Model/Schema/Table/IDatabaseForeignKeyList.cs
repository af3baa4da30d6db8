/*
 * Foreign key constraints of a table, held in a concurrent dictionary keyed by constraint name and
 * reachable through a name indexer.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace PATH.Database.Contracts.Model.Schema.Table
{
    public interface IDatabaseForeignKeyList
    {
        ConcurrentDictionary<string, IDatabaseForeignKeyReference> ForeignKeys { get; }

        IDatabaseForeignKeyReference this[
            [DisallowNull]string fkName]
        { get; set; }
    }
}
