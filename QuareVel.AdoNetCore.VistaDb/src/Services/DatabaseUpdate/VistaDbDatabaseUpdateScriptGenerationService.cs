/*
 * Builds a T-SQL script from the tables resolved for a data store id. Every statement sits inside
 * an IF that queries the sys catalog views, so a second run skips tables, columns, foreign keys
 * and unique indexes that already exist. GetUpdateScript writes all table blocks first, then all
 * foreign keys, then all indexes. GetTableUpdateScript writes the same three parts for one table.
 * The helpers share the column formatting and the subquery that finds a table's object_id by its
 * name.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Model.Schema.Table;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.VistaDb.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuareVel.AdoNetCore.VistaDb.Services.DatabaseUpdate;

/// <summary>
/// Generates the T-SQL script that creates the tables, columns, foreign keys and unique indexes
/// of a data store's schema which a VistaDB database does not hold yet.
/// </summary>
internal class VistaDbDatabaseUpdateScriptGenerationService : IProvideDatabaseUpdateScriptGenerationService
{
    /// <summary>
    /// Maps schema column types to SQL type names. Each unsigned type maps to the signed type of
    /// the same size, and a type missing here gets no type name at all.
    /// </summary>
    private static readonly Dictionary<DatabaseColumnType, string> TypeMapping = new()
    {
        { DatabaseColumnType.Guid, "UniqueIdentifier" },
        { DatabaseColumnType.Bool, "Bit" },
        { DatabaseColumnType.String, "NVarchar" },
        { DatabaseColumnType.DateTime, "DateTime" },
        { DatabaseColumnType.UnsignedByte, "TinyInt" },
        { DatabaseColumnType.Byte, "TinyInt" },
        { DatabaseColumnType.UnsignedInt16, "SmallInt" },
        { DatabaseColumnType.Int16, "SmallInt" },
        { DatabaseColumnType.UnsignedInt32, "Int" },
        { DatabaseColumnType.Int32, "Int" },
        { DatabaseColumnType.UnsignedInt64, "BigInt" },
        { DatabaseColumnType.Int64, "BigInt" },
        { DatabaseColumnType.Double, "Float" },
        { DatabaseColumnType.Blob, "VarBinary" }
    };

    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;

    public VistaDbDatabaseUpdateScriptGenerationService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService)
    {
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _logger = logFactoryService.Create(AdoNetCoreVistaDbConstants.LoggerName);
    }

    public string GetUpdateScript(Guid dataStoreId)
    {
        try
        {
            // Null entries are dropped, so a schema slot without a table gives no script block.
            var databaseTables = _typeResolverService.Resolve<IProvideSchemaInformationService>(dataStoreId)
                .Select(kvp => kvp.Value).Where(t => t != null).ToList();

            var scriptBuilder = new StringBuilder();
            foreach (var table in databaseTables)
            {
                scriptBuilder.AppendLine(GetTableCreationScript(table));
                scriptBuilder.AppendLine();
            }

            // Foreign keys come after every table block, so a key may reference a table that
            // appears later in the list; indexes come last.
            scriptBuilder.AppendLine("-- Foreign Keys");
            foreach (var table in databaseTables)
            {
                scriptBuilder.AppendLine(GetTableForeignKeyScript(table));
            }

            scriptBuilder.AppendLine();
            scriptBuilder.AppendLine("-- Indexes");
            foreach (var table in databaseTables)
            {
                scriptBuilder.AppendLine(GetTableIndexScript(table));
            }

            return scriptBuilder.ToString();
        }
        catch (Exception ex)
        {
            // The error is logged once here and rethrown unchanged.
            _logger.Error(ex, "Failure while generating database update script.");
            throw;
        }
    }

    /// <inheritdoc/>
    public string GetTableUpdateScript(Guid dataStoreId, string dbTableName)
    {
        // The name match is exact and case-sensitive. First throws InvalidOperationException when
        // no table has that name, and this method has no logging wrapper, so that error reaches
        // the caller unlogged.
        var dbTable = _typeResolverService.Resolve<IProvideSchemaInformationService>(dataStoreId)
            .Where(kvp => dbTableName.Equals(kvp.Value?.Name)).Select(kvp => kvp.Value).First();

        var scriptBuilder = new StringBuilder();
        scriptBuilder.AppendLine(GetTableCreationScript(dbTable));
        scriptBuilder.AppendLine(GetTableForeignKeyScript(dbTable));
        scriptBuilder.AppendLine(GetTableIndexScript(dbTable));

        return scriptBuilder.ToString();
    }

    /// <summary>
    /// One IF block: CREATE TABLE plus the primary key when the table is missing, else one guarded
    /// ADD per missing column.
    /// </summary>
    private string GetTableCreationScript(IDatabaseTable dbTable)
    {
        var dbTableName = dbTable.Name;
        // Each column becomes, for example, "[Id] [Int] IDENTITY(1,1) NOT NULL" or "[Name]
        // [NVarchar](50) NULL"; a null column throws ArgumentNullException.
        var columnScripts = dbTable.Columns.Select(c => GetColumnCreationScript(dbTable, c)).ToList();
        // Columns are joined one per line with a leading comma, such as "[Id] ..." followed by "
        // , [Name] ...".
        var createTableScript = $"  CREATE TABLE [{dbTableName}] ({Environment.NewLine}      {string.Join($"{Environment.NewLine}    , ", columnScripts)}{Environment.NewLine}  );";

        // The primary key is added only in the create branch, so a table that already exists gets
        // no primary key from this script. Key column names are written unbracketed, as in PRIMARY
        // KEY (Id).
        var primaryKey = dbTable.PrimaryKey?.Columns.Where(c => c != null).Select(c => c.Name).ToList();
        if (primaryKey != null && primaryKey.Any())
        {
            createTableScript += $"{Environment.NewLine}ALTER TABLE [{dbTableName}] ADD CONSTRAINT [{dbTable.PrimaryKey!.Name}] PRIMARY KEY ({string.Join(", ", primaryKey)});";
        }

        var tableObjectIdSubQuery = GetTableObjectIdSubQuery(dbTableName);
        // Each column gets its own guard on sys.columns by name and the table's object_id, so only
        // missing columns are added and existing ones are left as they are.
        var alterTableScript = string.Join(Environment.NewLine, dbTable.Columns.Select(c =>
            $"  IF (SELECT COUNT(*) FROM [sys].[columns] WHERE [name] = '{c?.Name.Trim()}' AND [object_id] = ({tableObjectIdSubQuery})) = 0{Environment.NewLine}" +
            $"  BEGIN{Environment.NewLine}" +
            $"    ALTER TABLE [{dbTableName}] ADD {GetColumnCreationScript(dbTable, c)};{Environment.NewLine}" +
            "  END"));

        // A table-name comment heads the block, and sys.tables decides between the create branch
        // and the add-columns branch.
        return $"--{dbTableName}{Environment.NewLine}" +
               $"IF (SELECT COUNT(*) FROM [sys].[tables] WHERE [name] = '{dbTableName}') = 0{Environment.NewLine}" +
               $"BEGIN{Environment.NewLine}{createTableScript}{Environment.NewLine}END{Environment.NewLine}" +
               $"ELSE{Environment.NewLine}" +
               $"BEGIN{Environment.NewLine}{alterTableScript}{Environment.NewLine}END{Environment.NewLine};{Environment.NewLine}";
    }

    /// <summary>
    /// Each foreign key is added only when the table has no foreign key of that name yet.
    /// </summary>
    private string GetTableForeignKeyScript(IDatabaseTable dbTable)
    {
        var scriptBuilder = new StringBuilder();
        foreach (var foreignKeyPair in dbTable.ForeignKeys.ForeignKeys)
        {
            var foreignKeyEntry = foreignKeyPair.Value;
            // Entries without a reference table name produce no statement.
            if (string.IsNullOrEmpty(foreignKeyEntry?.ReferenceTable.Name))
            {
                continue;
            }

            var columns = foreignKeyEntry!.Columns.Select(c => c?.Name);
            var referenceColumns = foreignKeyEntry.ReferenceColumns.Select(c => c?.Name);
            // Guarded by a foreign key object of the same name on this table. For example, key
            // FK_Order_Person on column PersonId gives "FOREIGN KEY ([PersonId]) REFERENCES
            // [Person](Id)", with the referenced columns left unbracketed.
            scriptBuilder.AppendLine(
                $"IF (SELECT COUNT(*) FROM [sys].[objects] WHERE [name] = '{foreignKeyPair.Key}' AND [type] = 'F' AND [parent_object_id] = ({GetTableObjectIdSubQuery(dbTable.Name)})) = 0{Environment.NewLine}" +
                $"BEGIN{Environment.NewLine}" +
                $"  ALTER TABLE [{dbTable.Name}] ADD CONSTRAINT [{foreignKeyPair.Key}] FOREIGN KEY ([{string.Join("],[", columns)}]) REFERENCES [{foreignKeyEntry.ReferenceTable.Name}]({string.Join(", ", referenceColumns)}){Environment.NewLine}" +
                $"END{Environment.NewLine};");
        }

        return scriptBuilder.ToString();
    }

    /// <summary>
    /// Only unique indexes are created; non-unique entries are skipped.
    /// </summary>
    private string GetTableIndexScript(IDatabaseTable dbTable)
    {
        var scriptBuilder = new StringBuilder();
        foreach (var indexPair in dbTable.Indexes.Indexes)
        {
            var indexEntry = indexPair.Value;
            if (indexEntry == null || !indexEntry.IsUnique)
            {
                continue;
            }

            // Null columns are dropped, so Name ascending and Created descending give "[Name]
            // ASC,[Created] DESC".
            var columns = indexEntry.Columns.Where(c => c != null).Select(c => $"[{c.Name}]{GetSortOrderText(c.SortOrder)}");
            // The guard matches the index name, the type code 2 and this table's object_id.
            scriptBuilder.AppendLine(
                $"IF (SELECT COUNT(*) FROM [sys].[indexes] WHERE [name] = '{indexPair.Key}' AND [type] = 2 AND [object_id] = ({GetTableObjectIdSubQuery(dbTable.Name)})) = 0{Environment.NewLine}" +
                $"BEGIN{Environment.NewLine}" +
                $"CREATE UNIQUE INDEX [{indexPair.Key}] ON [{dbTable.Name}]({string.Join(",", columns)}){Environment.NewLine}" +
                $"END{Environment.NewLine};");
        }

        return scriptBuilder.ToString();
    }

    /// <summary>
    /// TOP 1 keeps the subquery to a single value; the table is found by its name alone, without a
    /// schema.
    /// </summary>
    private static string GetTableObjectIdSubQuery(string dbTableName) =>
        $"SELECT TOP 1 [object_id] FROM [sys].[tables] WHERE [name] = '{dbTableName}'";

    /// <summary>
    /// "[name] [type] NOT NULL", or "NULL" when the column is optional; the columns of an identity
    /// primary key also get IDENTITY(start,increment).
    /// </summary>
    private static string GetColumnCreationScript(IDatabaseTable dbTable, IDatabaseColumn? column)
    {
        if (column == null)
        {
            throw new ArgumentNullException(nameof(column));
        }

        // Identity applies only when the column belongs to the primary key and the key is marked
        // as identity; a start of 1 and an increment of 1 give " IDENTITY(1,1) ".
        var isIdentity = dbTable.PrimaryKey?.Columns?.Contains(column) == true && dbTable.PrimaryKey.IsIdentity;
        var identity = isIdentity ? $" IDENTITY({dbTable.PrimaryKey!.IdentityStartValue},{dbTable.PrimaryKey.IdentityIncrementValue}) " : " ";

        // Required columns get NOT NULL and all others NULL, written out either way.
        return $"[{column.Name}] {MapDatabaseColumnType(column)}{identity}{(column.IsRequired ? "NOT " : "")}NULL";
    }

    /// <summary>
    /// "[Type]" or "[Type](n)"; a data length of int.MaxValue gives "(Max)".
    /// </summary>
    private static string MapDatabaseColumnType(IDatabaseColumn databaseColumn)
    {
        // A type missing from the map gives an empty name, so only the length, if there is one, is
        // written.
        var sqlString = TypeMapping.TryGetValue(databaseColumn.DbType, out var typeName) ? $"[{typeName}]" : string.Empty;
        if (databaseColumn.DataLength != null)
        {
            sqlString += $"({(databaseColumn.DataLength == int.MaxValue ? "Max" : databaseColumn.DataLength)})";
        }

        return sqlString;
    }

    /// <summary>
    /// An unset or any other sort order adds no direction keyword.
    /// </summary>
    private static string GetSortOrderText(DatabaseIndexReferenceSortOrder sortOrder) => sortOrder switch
    {
        DatabaseIndexReferenceSortOrder.Ascending => " ASC",
        DatabaseIndexReferenceSortOrder.Descending => " DESC",
        _ => string.Empty
    };
}
