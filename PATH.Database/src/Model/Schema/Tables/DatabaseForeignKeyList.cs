/*
 * Holds a table's foreign keys by name in a concurrent dictionary, each entry pairing local
 * columns with the columns they point to in a referenced table. The indexer sets or replaces an
 * entry by name and throws ArgumentOutOfRangeException when the name is unknown or maps to null.
 */
namespace PATH.Database.Model.Schema.Tables
{
    using Database.Contracts.Model.Schema.Table;
    using System;
    using System.Collections.Concurrent;

    internal class DatabaseForeignKeyList : IDatabaseForeignKeyList
    {
        public ConcurrentDictionary<string, IDatabaseForeignKeyReference> ForeignKeys { get; }

        public DatabaseForeignKeyList()
        {
            ForeignKeys = new ConcurrentDictionary<string, IDatabaseForeignKeyReference>();
        }

        public IDatabaseForeignKeyReference this[string fkName]
        {
            // TryGetValue yields null for a missing name, and the null-coalescing throw also
            // covers a name stored with a null value.
            get => (ForeignKeys.TryGetValue(fkName, out var foreignKey) ? foreignKey : null) ?? throw new ArgumentOutOfRangeException($"The column \"{fkName}\" isn't declared as foreign key.");
            set => ForeignKeys[fkName] = value;
        }
    }

    internal class DatabaseForeignKeyReference : IDatabaseForeignKeyReference
    {
        public IDatabaseColumnList Columns { get; set; }
        public Database.Contracts.Model.Schema.Column.IDatabaseTable ReferenceTable { get; set; }
        public IDatabaseColumnList ReferenceColumns { get; set; }

        public DatabaseForeignKeyReference(Database.Contracts.Model.Schema.Column.IDatabaseTable databaseTable, IDatabaseColumnList columns, IDatabaseColumnList referenceColumns)
        {
            ReferenceTable = databaseTable;
            Columns = columns;
            ReferenceColumns = referenceColumns;
        }
    }
}
