/*
 * Base for the schema providers. Each subclass fills DatabaseTablesDictionary in Initialize, and
 * every public member reaches EnsureInitialized first, so the dictionary is built on first use by
 * one thread under a lock. Lookups go by entity type, and GetSkippedTables reports the names of
 * the same tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal abstract class ProvideSchemaInformationServiceBase : IProvideSchemaInformationService,
    IProvideAuditTrailSkipService
{
    #region Construction

    protected ProvideSchemaInformationServiceBase()
    {
        // The default Lazy constructor creates an empty dictionary on first Value access, so
        // subclasses can Add without creating it.
        DatabaseTablesDictionary = new Lazy<Dictionary<Type, IDatabaseTable>>();
    }

    #endregion

    #region Methods

    protected abstract void Initialize();

    public IEnumerator<KeyValuePair<Type, IDatabaseTable>> GetEnumerator()
    {
        // The first access runs Initialize once, under a lock, and waits for it to finish.
        // Later accesses skip it.
        EnsureInitialized();

        return DatabaseTablesDictionary.Value.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public bool Contains(Type entityType)
    {
        EnsureInitialized();

        return DatabaseTablesDictionary.Value.ContainsKey(entityType);
    }

    public IDatabaseTable this[Type entityType]
    {
        get
        {
            EnsureInitialized();

            // An unregistered type and a type registered with a null table both end in this
            // exception. For example, asking RaceTypeSchemaInformationService for typeof(Site)
            // throws instead of returning null.
            if (DatabaseTablesDictionary.Value==null || !DatabaseTablesDictionary.Value.ContainsKey(entityType) || DatabaseTablesDictionary.Value[entityType]==null)
            {
                throw new InvalidOperationException(
                    $"Database doesn't contain a table definition for entity type \"{entityType}\"");
            }

            return DatabaseTablesDictionary.Value[entityType];
        }
    }

    public IEnumerable<string> GetSkippedTables()
    {
        // Enumerating this runs initialization too. Null or whitespace names are dropped and the
        // result is copied into a list.
        return this.Select(t => t.Value?.Name).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
    }

    private void EnsureInitialized()
    {
        if (_initialized) return;

        lock (_initializeLock)
        {
            // A thread that waited while another ran Initialize sees the volatile flag set and
            // returns. If Initialize throws, the flag stays false and the next call runs it again.
            if (_initialized) return;

            Initialize();
            _initialized = true;
        }
    }

    #endregion

    #region Fields

    protected Lazy<Dictionary<Type, IDatabaseTable>> DatabaseTablesDictionary { get; }

    private readonly object _initializeLock = new object();

    private volatile bool _initialized;

    #endregion
}
