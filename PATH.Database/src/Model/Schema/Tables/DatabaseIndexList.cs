/*
 * Describes table indexes as a concurrent dictionary of named index references. Each reference
 * holds its own concurrent list of index columns, keyed by property name, plus a uniqueness flag.
 * Both lists replace entries on assignment and throw on lookups that find no entry or a null one.
 */
namespace PATH.Database.Model.Schema.Tables
{
    using Database.Contracts.Model.Schema.Table;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    internal class DatabaseIndexColumnList : IDatabaseIndexColumnList
    {
        private readonly ConcurrentDictionary<string, Contracts.Model.Schema.Column.IDatabaseIndexColumn> _databaseColumns;

        public DatabaseIndexColumnList()
        {
            _databaseColumns = new ConcurrentDictionary<string, Contracts.Model.Schema.Column.IDatabaseIndexColumn>();
        }

        public Contracts.Model.Schema.Column.IDatabaseIndexColumn this[string propertyName]
        {
            get
            {
                // A stored null counts as missing, so the getter never returns null.
                if (!_databaseColumns.ContainsKey(propertyName) || _databaseColumns[propertyName] == null) { throw new InvalidOperationException($"No index column information for property \"{propertyName}\"."); }

                return _databaseColumns[propertyName];
            }
            set { _databaseColumns[propertyName] = value; }
        }

        public void Remove(string propertyName)
        {
            // Removal goes through TryRemove and drops null entries as well, and an absent name is
            // ignored.
            _databaseColumns.TryRemove(propertyName, out _);
        }

        public IEnumerator<Contracts.Model.Schema.Column.IDatabaseIndexColumn> GetEnumerator()
        {
            return _databaseColumns.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class DatabaseIndexList : IDatabaseIndexList
    {
        public ConcurrentDictionary<string, IDatabaseIndexReference> Indexes { get; }

        public DatabaseIndexList()
        {
            Indexes = new ConcurrentDictionary<string, IDatabaseIndexReference>();
        }

        public IDatabaseIndexReference this[string indexName]
        {
            // Missing names and names stored with null both reach the throw.
            get => (Indexes.TryGetValue(indexName, out var index) ? index : null) ?? throw new ArgumentOutOfRangeException($"The column \"{indexName}\" isn't declared as index.");
            set => Indexes[indexName] = value;
        }
    }

    internal class DatabaseIndexReference : IDatabaseIndexReference
    {
        public IDatabaseIndexColumnList Columns { get; set; }
        /// <summary>
        /// The constructor does not set IsUnique, so it stays false unless assigned afterwards.
        /// </summary>
        public bool IsUnique { get; set; }

        public DatabaseIndexReference(IDatabaseIndexColumnList columnList)
        {
            Columns = columnList;
        }
    }
}
