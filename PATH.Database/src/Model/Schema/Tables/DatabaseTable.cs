/*
 * Describes the schema of one table: its name and columns, an optional primary key and concurrency
 * column, and its indexes and foreign keys. A new table starts with empty lists and no key or
 * concurrency column.
 */
using PATH.Database.Contracts.Model.Schema.Table;
using PATH.Database.Contracts.Model.Schema.Column;
using System;

namespace PATH.Database.Model.Schema.Tables;

internal class DatabaseTable : IDatabaseTable
{
    #region Private Member Variables
    private IDatabaseColumn _concurrencyCheckColumn;
    #endregion Private Member Variables

    #region Constructors
    public DatabaseTable(string tableName)
    {
        Name = tableName;
        Columns = new DatabaseColumnList();
        PrimaryKey = null;
        ConcurrencyCheckColumn = null;
        ForeignKeys = new DatabaseForeignKeyList();
        Indexes = new DatabaseIndexList();
    }
    #endregion Constructors
    public string Name { get; set; }
    public IDatabaseColumnList Columns { get; set; }
    public IDatabasePrimaryKey PrimaryKey { get; set; }
    public IDatabaseColumn ConcurrencyCheckColumn
    {
        get => _concurrencyCheckColumn;
        set
        {
            // Null clears the column. Any non-DateTime column is refused and the current value is
            // kept.
            if (value != null && value.DbType != DatabaseColumnType.DateTime)
                throw new NotSupportedException("ConcurrencyCheckColumn supports DateTime DbType only.");

            _concurrencyCheckColumn = value;
        }
    }

    public IDatabaseIndexList Indexes { get; set; }
    public IDatabaseForeignKeyList ForeignKeys { get; set; }

    #region Internal Methods
    /// <summary>
    /// The column list is looked up by property name, and the column's database name is returned.
    /// </summary>
    public string GetColumnName(string propertyName) => Columns[propertyName].Name;
    #endregion Internal Methods
}
