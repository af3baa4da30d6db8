/*
 * Keeps a table's columns keyed by property name in a plain dictionary, so each property has at
 * most one column and a later assignment replaces the earlier one. Reads throw for unknown names
 * or null entries, and removal ignores them. Enumeration yields every stored value, including any
 * null assigned through the setter.
 */
namespace PATH.Database.Model.Schema.Tables
{
    using Database.Contracts.Model.Schema.Column;
    using Database.Contracts.Model.Schema.Table;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal class DatabaseColumnList : IDatabaseColumnList
    {
        private readonly Dictionary<string, IDatabaseColumn> _databaseColumns;

        public DatabaseColumnList()
        {
            _databaseColumns = new Dictionary<string, IDatabaseColumn>();
        }

        public IDatabaseColumn this[string propertyName]
        {
            get
            {
                // A key stored with a null value counts as missing, so the getter never returns
                // null.
                if (!_databaseColumns.ContainsKey(propertyName) || _databaseColumns[propertyName] == null) { throw new InvalidOperationException($"No column information for property \"{propertyName}\"."); }

                return _databaseColumns[propertyName];
            }
            set { _databaseColumns[propertyName] = value; }
        }

        public void Remove(string propertyName)
        {
            // A name stored with a null value is left in place, and an unknown name is ignored
            // without error.
            if (_databaseColumns.TryGetValue(propertyName, out var column) && column != null) { _databaseColumns.Remove(propertyName); }
        }

        public IEnumerator<IDatabaseColumn> GetEnumerator()
        {
            return _databaseColumns.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
