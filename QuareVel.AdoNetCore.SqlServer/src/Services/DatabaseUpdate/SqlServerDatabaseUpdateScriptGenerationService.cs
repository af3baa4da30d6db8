/*
 * Generates a T-SQL script that brings a SQL Server database in line with a data store's schema
 * description. Each table gets a block that creates the table when sys.tables lacks it, and
 * otherwise adds only the columns that are absent. Foreign keys and unique indexes follow as
 * separate blocks, each guarded by a catalog lookup by name, so rerunning the script skips what
 * already exists. The whole-database script emits every table block first, then every foreign key,
 * then every index. Schema tables are resolved through the type resolver, keyed by data store id,
 * on each call.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Model.Schema.Table;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;
using QuareVel.AdoNetCore.SqlServer.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuareVel.AdoNetCore.SqlServer.Services.DatabaseUpdate
{
    internal class SqlServerDatabaseUpdateScriptGenerationService : IProvideDatabaseUpdateScriptGenerationService
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Resolves the schema information service anew on each call, keyed by the data store id
        /// passed in.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        public SqlServerDatabaseUpdateScriptGenerationService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService)
        {
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }
            _typeResolverService = typeResolverService;

            _logger = logFactoryService.Create(AdoNetCoreSqlServerConstants.LoggerName);
        }

        /// <summary>
        /// Null tables in the schema are skipped in all three passes. Any exception is logged and
        /// rethrown, so callers receive either the full script or nothing.
        /// </summary>
        public string GetUpdateScript(Guid dataStoreId)
        {
            try
            {
                var schemaInformationService = _typeResolverService.Resolve<IProvideSchemaInformationService>(dataStoreId);
                // Materialised once so that the three passes below walk the same tables in the
                // same order.
                var databaseTables = schemaInformationService.Select(kvp => kvp.Value).ToList();

                var scriptBuilder = new StringBuilder();
                foreach (var table in databaseTables)
                {
                    if (table != null)
                    {
                        //Generate table
                        scriptBuilder.AppendLine(GetTableUpdateScript(table));

                        scriptBuilder.AppendLine();
                    }
                }

                // Foreign keys follow all table blocks because a constraint needs its referenced
                // table to exist. Emitting them table by table would fail whenever a table
                // references one created later in the script.
                scriptBuilder.AppendLine("-- Foreign Keys");
                foreach (var table in databaseTables)
                {
                    if (table != null)
                    {
                        //Generate foreign keys
                        scriptBuilder.AppendLine(GetTableForeignKeyScript(table));
                    }
                }

                scriptBuilder.AppendLine();
                // Indexes come last, after every table they are built on has been created or
                // extended.
                scriptBuilder.AppendLine("-- Indexes");
                foreach (var table in databaseTables)
                {
                    if (table != null)
                    {
                        //Generate indexes
                        scriptBuilder.AppendLine(GetTableIndexScript(table));
                    }
                }

                return scriptBuilder.ToString();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while generating database update script.");
                throw;
            }
        }

        /// <summary>
        /// Generates an update script for a requested database table.
        /// Will attempt to add columns and foreign key constraints where the table already exists.
        /// </summary>
        /// <param name="dataStoreId">The Id of the connected datastore.</param>
        /// <param name="dbTableName">The name of the database table to generate the update script for.</param>
        /// <returns>A table update script.</returns>
        public string GetTableUpdateScript(Guid dataStoreId, string dbTableName)
        {
            // Picks the first schema table whose name equals dbTableName, compared ordinally and
            // case-sensitively. First throws InvalidOperationException when no table matches, and
            // a null dbTableName throws NullReferenceException. Unlike GetUpdateScript, failures
            // here are not logged.
            var schemaInformationService = _typeResolverService.Resolve<IProvideSchemaInformationService>(dataStoreId);
            var dbTable = schemaInformationService.Where(kvp => dbTableName.Equals(kvp.Value?.Name)).Select(kvp => kvp.Value).First();

            var scriptBuilder = new StringBuilder();
            // All three parts for this single table are emitted together, so its foreign keys can
            // only reference tables that already exist in the database.
            scriptBuilder.AppendLine(GetTableUpdateScript(dbTable));
            scriptBuilder.AppendLine(GetTableForeignKeyScript(dbTable));
            scriptBuilder.AppendLine(GetTableIndexScript(dbTable));

            return scriptBuilder.ToString();
        }

        /// <summary>
        /// Produces one IF/ELSE block for the table. The IF branch creates the table with all its
        /// columns plus the primary key. The ELSE branch adds each missing column individually.
        /// </summary>
        private string GetTableUpdateScript(IDatabaseTable dbTable)
        {
            var scriptBuilder = new StringBuilder();

            var dbTableName = dbTable.Name;
            var dbTableColumns = dbTable.Columns;

            var columnCreationScripts = dbTableColumns.Select(c => GetColumnCreationUpdateScript(dbTable, c)).ToArray();
            // Puts the first column on its own line and prefixes each later one with a comma. For
            // example, columns A and B yield "CREATE TABLE [T] (", then "      A", then "    , B",
            // then "  );". With no columns, the parentheses are empty.
            var createTableBaseScript = $@"  CREATE TABLE [{dbTableName}] ({Environment.NewLine}{((columnCreationScripts.Length != 0) ? $"      {columnCreationScripts[0]}" : string.Empty)}{((columnCreationScripts.Length > 1) ? $"{Environment.NewLine}{string.Join(Environment.NewLine, columnCreationScripts.Skip(1).Take(columnCreationScripts.Length - 1).Select(t => { return $@"    , {t}"; }).ToList())}" : string.Empty)}{Environment.NewLine}  );";
            // Null key columns are dropped. A missing key or an empty list of key columns means no
            // constraint is added.
            var primaryKey = dbTable.PrimaryKey?.Columns.Where(c => c != null).Select(c => c.Name).ToList();

            if (primaryKey != null && primaryKey.Any())
            {
                var primaryKeyName = dbTable.PrimaryKey.Name;
                // The primary key is added only in the create branch, so a table that already
                // exists never receives one from this script.
                var primaryKeyColumnUpdateScript = $@"ALTER TABLE [{dbTableName}] ADD CONSTRAINT [{primaryKeyName}] PRIMARY KEY ({string.Join(", ", primaryKey)});";
                createTableBaseScript = $@"{createTableBaseScript}{Environment.NewLine}{primaryKeyColumnUpdateScript}";
            }

            // Scopes the column existence checks to this table's object_id, because sys.columns
            // holds the columns of every table.
            var tableObjectIdSubQuery = $@"SELECT TOP 1 [object_id] FROM [sys].[tables] WHERE [name] = '{dbTableName}'";
            var tableColumnUpdateScripts = dbTableColumns.Select(c => GetMissingColumnCreationUpdateScript(dbTable, dbTableName, tableObjectIdSubQuery, c)).ToList();
            var alterTableBaseScript = string.Join(Environment.NewLine, tableColumnUpdateScripts.Select(t => { return $@"{t}"; }).ToList());

            // The ";" passed to Concat lands after the final END and its newline, ending the whole
            // block.
            scriptBuilder.AppendLine(string.Concat($"--{dbTableName}{Environment.NewLine}" +
                    $"IF (SELECT COUNT(*) FROM [sys].[tables] WHERE [name] = '{dbTableName}') = 0{Environment.NewLine}" +
                    $"BEGIN{Environment.NewLine}" +
                    $"{createTableBaseScript}{Environment.NewLine}" +
                    $"END{Environment.NewLine}" +
                    $"ELSE{Environment.NewLine}" +
                    $"BEGIN{Environment.NewLine}" +
                    $"{alterTableBaseScript}{Environment.NewLine}" +
                    $"END{Environment.NewLine}", ";"));

            return scriptBuilder.ToString();
        }

        /// <summary>
        /// Emits one guarded ALTER TABLE for each named foreign key of the table. The check in
        /// sys.objects filters by name, by type 'F' and by this table as the parent, so a
        /// same-named key on another table does not suppress it.
        /// </summary>
        private string GetTableForeignKeyScript(IDatabaseTable dbTable)
        {
            var scriptBuilder = new StringBuilder();

            var dbTableName = dbTable.Name;
            var dbTableForeignKeys = dbTable.ForeignKeys;
            foreach (var foreignKeyPair in dbTableForeignKeys.ForeignKeys)
            {
                var foreignKeyName = foreignKeyPair.Key;
                var foreignKeyEntry = foreignKeyPair.Value;

                var dbTableFKColumns = foreignKeyEntry?.Columns.Select(c => c?.Name).ToArray() ?? Array.Empty<string>();
                var dbTableFKReferenceColumns = foreignKeyEntry?.ReferenceColumns.Select(c => c?.Name).ToArray() ?? Array.Empty<string>();
                var tableObjectIdSubQuery = $@"SELECT TOP 1 [object_id] FROM [sys].[tables] WHERE [name] = '{dbTableName}'";

                // A null entry, or one whose reference table has an empty name, produces no text.
                if (!string.IsNullOrEmpty(foreignKeyEntry?.ReferenceTable.Name))
                {
                    // Each local column goes inside its own pair of brackets, so keys with
                    // several columns list each name separately.
                    scriptBuilder.AppendLine(string.Concat($"IF (SELECT COUNT(*) FROM [sys].[objects] WHERE [name] = '{foreignKeyName}' AND [type] = 'F' AND [parent_object_id] = ({tableObjectIdSubQuery})) = 0{Environment.NewLine}" +
                        $"BEGIN{Environment.NewLine}" +
                        $"  ALTER TABLE [{dbTableName}] ADD CONSTRAINT [{foreignKeyName}] FOREIGN KEY ([{string.Join("],[", dbTableFKColumns)}]) REFERENCES [{foreignKeyEntry.ReferenceTable.Name}]({string.Join(", ", dbTableFKReferenceColumns)}){Environment.NewLine}" +
                        $"END{Environment.NewLine}", ";"));
                }
            }
            return scriptBuilder.ToString();
        }

        /// <summary>
        /// Emits one guarded CREATE INDEX for each unique index of the table, with each column
        /// written with its sort order.
        /// </summary>
        private string GetTableIndexScript(IDatabaseTable dbTable)
        {
            var scriptBuilder = new StringBuilder();

            var dbTableName = dbTable.Name;
            var dbTableIndexes = dbTable.Indexes;
            foreach (var indexPair in dbTableIndexes.Indexes)
            {
                var indexName = indexPair.Key;
                var indexEntry = indexPair.Value;

                // Null columns are dropped. A column named Name with Descending order becomes
                // "[Name] DESC", and one with no recognised order becomes "[Name]".
                var dbTableIndexColumns = indexEntry?.Columns.Where(c => c != null).Select(c =>
                {
                    return $"[{c.Name}]{GetSortOrderText(c.SortOrder)}";
                }).ToArray() ?? Array.Empty<string>();
                var tableObjectIdSubQuery = $@"SELECT TOP 1 [object_id] FROM [sys].[tables] WHERE [name] = '{dbTableName}'";

                // Only unique indexes get a script, so a non-unique entry produces no text.
                if (indexEntry != null && indexEntry.IsUnique)
                {
                    // The existence check matches by index name and by type 2, the nonclustered
                    // index type, on this table's object_id.
                    scriptBuilder.AppendLine(string.Concat($"IF (SELECT COUNT(*) FROM [sys].[indexes] WHERE [name] = '{indexName}' AND [type] = 2 AND [object_id] = ({tableObjectIdSubQuery})) = 0{Environment.NewLine}" +
                        $"BEGIN{Environment.NewLine}" +
                        $"CREATE {(indexEntry.IsUnique ? "UNIQUE " : "")}INDEX [{indexName}] ON [{dbTableName}]({string.Join(",", dbTableIndexColumns)}){Environment.NewLine}" +
                        $"END{Environment.NewLine}", ";"));
                }
            }
            return scriptBuilder.ToString();
        }

        /// <summary>
        /// Builds one column definition. For example, an Int32 column that is part of an identity
        /// primary key starting at 1 with step 1 becomes "[Id] [Int] IDENTITY(1,1) NOT NULL". A
        /// nullable string column of length 50 becomes "[Name] [NVarchar](50) NULL".
        /// </summary>
        private string GetColumnCreationUpdateScript(IDatabaseTable dbTable, IDatabaseColumn c)
        {
            if (c == null)
            {
                throw new ArgumentNullException(nameof(c));
            }

            var tableColumnUpdateScript = $"[{c.Name}] {MapDatabaseColumnType(c)}{(IsCreatingColumnAnIdentityColumn(c) ? $" IDENTITY({dbTable.PrimaryKey.IdentityStartValue},{dbTable.PrimaryKey.IdentityIncrementValue}) " : " ")}{(c.IsRequired ? "NOT " : "")}NULL";

            return tableColumnUpdateScript;

            // A column gets IDENTITY only when it belongs to the primary key and that key is
            // flagged as an identity key. Containment is tested with Contains on the key's column
            // collection.
            bool IsCreatingColumnAnIdentityColumn(IDatabaseColumn c) => dbTable.PrimaryKey?.Columns?.Contains(c) == true && dbTable.PrimaryKey.IsIdentity;
        }

        /// <summary>
        /// Wraps one column in an IF that adds it with ALTER TABLE only when sys.columns has no
        /// column of that name, after trimming, on this table.
        /// </summary>
        private string GetMissingColumnCreationUpdateScript(IDatabaseTable dbTable, string dbTableName, string tableObjectIdSubQuery, IDatabaseColumn? c)
        {
            var tableColumnUpdateScript = $"  IF (SELECT COUNT(*) FROM [sys].[columns] WHERE [name] = '{c?.Name.Trim()}' AND [object_id] = ({tableObjectIdSubQuery})) = 0{Environment.NewLine}" +
                $"  BEGIN{Environment.NewLine}" +
                $"    ALTER TABLE [{dbTableName}] ADD {GetColumnCreationUpdateScript(dbTable, c)};{Environment.NewLine}" +
                $"  END";

            return tableColumnUpdateScript;
        }

        /// <summary>
        /// Maps the column's type to a bracketed SQL Server type name, adding a length suffix when
        /// DataLength is set. Signed and unsigned integers of the same width share one SQL type.
        /// </summary>
        private static string MapDatabaseColumnType(IDatabaseColumn databaseColumn)
        {
            if (databaseColumn == null)
            {
                throw new ArgumentNullException(nameof(databaseColumn));
            }

            var typeMapping = new Dictionary<DatabaseColumnType, string> {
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

            string? sqlString = null;
            if (typeMapping.ContainsKey(databaseColumn.DbType))
            {
                sqlString = $"[{typeMapping[databaseColumn.DbType]}]";
            }

            // This is a shortcut to accomply Max types (e.g. NVARCHAR(max)).
            // To do this set the dataLength to int.MaxValue in the database definition object.
            if (databaseColumn.DataLength != null)
            {
                // A length of int.MaxValue yields Max and any other value is written as is. For
                // example, String with length 50 gives "[NVarchar](50)", with int.MaxValue gives
                // "[NVarchar](Max)", and with no length gives "[NVarchar]".
                sqlString += $"({(databaseColumn.DataLength == int.MaxValue ? "Max" : databaseColumn.DataLength)})";
            }

            return sqlString;
        }

        /// <summary>
        /// Returns the suffix that follows an index column name. Each suffix carries its own
        /// leading space, so any other sort order adds nothing.
        /// </summary>
        internal static string GetSortOrderText(DatabaseIndexReferenceSortOrder sortOrder)
        {
            return sortOrder switch
            {
                DatabaseIndexReferenceSortOrder.Ascending => $" ASC",
                DatabaseIndexReferenceSortOrder.Descending => $" DESC",
                _ => string.Empty,
            };
        }
    }
}
