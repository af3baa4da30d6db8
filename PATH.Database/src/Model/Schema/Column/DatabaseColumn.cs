/*
 * Holds the schema of one table column: its owning table, name, database type, backing
 * PropertyInfo and flags. The public constructor chains through both private ones. The type is set
 * first, then the table, then the name, property and required flag. Because of these checks, a
 * column cannot be built without a table, a non-blank name and a property.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using System;
using System.Reflection;

namespace PATH.Database.Model.Schema.Column;

internal class DatabaseColumn : IDatabaseColumn
{
    #region Constructors
    public DatabaseColumn(IDatabaseTable databaseTable, string name, DatabaseColumnType dbType, PropertyInfo propertyInfo, bool required = false)
        : this(databaseTable, dbType)
    {
        // Empty or whitespace names are rejected with ArgumentNullException, not
        // ArgumentException.
        if (string.IsNullOrWhiteSpace(name))
            throw new ArgumentNullException(nameof(name));

        DatabaseTable = databaseTable ?? throw new ArgumentNullException(nameof(databaseTable));
        PropertyInfo = propertyInfo ?? throw new ArgumentNullException(nameof(propertyInfo));
        Name = name;
        IsRequired = required;
    }

    private DatabaseColumn(IDatabaseTable databaseTable, DatabaseColumnType dbType)
        : this(dbType)
    {
        if (databaseTable == null)
            throw new ArgumentNullException(nameof(databaseTable));

        DatabaseTable = databaseTable;
    }

    private DatabaseColumn(DatabaseColumnType dbType)
    {
        DbType = dbType;
        // These defaults are overwritten by the public constructor after it checks its arguments.
        Name = string.Empty;
        IsRequired = false;
    }
    #endregion Constructors

    public IDatabaseTable DatabaseTable { get; set; }
    public string Name { get; set; }
    public PropertyInfo PropertyInfo { get; set; }
    public DatabaseColumnType DbType { get; set; }
    public bool IsRequired { get; set; }
    public int? DataLength { get; set; }
    public int? HasOrderNumber { get; set; }
}
