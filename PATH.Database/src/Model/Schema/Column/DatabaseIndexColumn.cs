/*
 * An index column: an ordinary column plus a sort order. The copy constructor copies the table,
 * name, type, property and required flag, but not DataLength or HasOrderNumber. SortOrder starts
 * at its enum default.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using System.Reflection;

namespace PATH.Database.Model.Schema.Column;

internal class DatabaseIndexColumn : DatabaseColumn, IDatabaseIndexColumn
{
    public DatabaseIndexColumn(IDatabaseTable databaseTable, string name, DatabaseColumnType dbType, PropertyInfo propertyInfo, bool required = false)
        : base(databaseTable, name, dbType, propertyInfo, required)
    { }
    /// <summary>
    /// The source column goes through the base checks again, so a blank name or a null table or
    /// property throws.
    /// </summary>
    public DatabaseIndexColumn(IDatabaseColumn databaseColumn)
        : this(databaseColumn.DatabaseTable, databaseColumn.Name, databaseColumn.DbType, databaseColumn.PropertyInfo, databaseColumn.IsRequired)
    { }
    public DatabaseIndexReferenceSortOrder SortOrder { get; set; }
}
