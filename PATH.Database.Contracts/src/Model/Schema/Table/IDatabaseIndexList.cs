/*
 * Indexes of a table, held in a concurrent dictionary keyed by index name and reachable through a
 * name indexer.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace PATH.Database.Contracts.Model.Schema.Table
{
    public interface IDatabaseIndexList
    {
        ConcurrentDictionary<string, IDatabaseIndexReference> Indexes { get; }

        IDatabaseIndexReference this[
            [DisallowNull]string indexName]
        { get; set; }
    }
}
