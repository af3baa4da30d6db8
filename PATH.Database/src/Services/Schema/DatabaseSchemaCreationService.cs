/*
 * Builds an in-memory description of a database table from a model class, then lets callers refine
 * it through lambda expressions that name model properties. CreateTableUsingPropertyNames produces
 * the table, with one column per virtual property of a mappable type, keyed by property name.
 * Every other public method mutates that table: adjusting columns, or setting the primary key,
 * foreign keys, indexes and the concurrency check column. Member names are pulled from the
 * expressions by the member expression service and looked up in the table's column list, and a
 * missing column raises InvalidOperationException. Order matters: columns can be ignored only
 * while no key or index exists, and a sort order can be set only on an index that was already
 * added.
 */
using PATH.Database.Contracts.Model;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Model.Schema.Table;
using PATH.Database.Contracts.Services.Map;
using PATH.Database.Contracts.Services.Schema;
using PATH.Database.Model.Schema.Column;
using PATH.Database.Model.Schema.Tables;
using QuareVel.Expressions.Contracts.Services;
using QuareVel.Extensions.Contracts;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Reflection.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace PATH.Database.Services.Schema
{
    internal class DatabaseSchemaCreationService : ICreateDatabaseSchemaDefinitionService
    {
        private readonly IMemberExpressionService _memberExpressionService;
        private readonly IProvidePropertyNameReflectionService _reflectionService;
        private readonly IProvideDatabaseColumnTypeMapService _databaseColumnTypeMappingService;
        private readonly ITypeInformationService _typeInformationService;
        /// <summary>
        /// Types in this list get DefaultVariableDataColumnLength when the table is built, and
        /// MapColumnDataLength rejects a column whose type is not in it.
        /// </summary>
        private readonly DatabaseColumnType[] _dataLengthSettableColumnDbTypes;

        /// <summary>
        /// Upper bound on index names, checked by AddIndex, AddCombinedIndex and
        /// SetIndexColumnSortOrder before any work is done; a 129-character name throws
        /// ArgumentException.
        /// </summary>
        private const int MaxIndexNameLength = 128;
        /// <summary>
        /// A column with this name, compared ignoring case, becomes the table's concurrency check
        /// column when the table is built.
        /// </summary>
        private const string DefaultConcurrencyCheckColumnName = "Modified";
        private const int DefaultVariableDataColumnLength = 255;

        public DatabaseSchemaCreationService(
            IMemberExpressionService memberExpressionService,
            IProvidePropertyNameReflectionService reflectionService,
            IProvideDatabaseColumnTypeMapService databaseColumnTypeMappingService,
            ITypeInformationService typeInformationService)
        {
            _memberExpressionService = memberExpressionService ?? throw new ArgumentNullException(nameof(memberExpressionService));
            _reflectionService = reflectionService ?? throw new ArgumentNullException(nameof(reflectionService));
            _databaseColumnTypeMappingService = databaseColumnTypeMappingService ?? throw new ArgumentNullException(nameof(databaseColumnTypeMappingService));
            _typeInformationService = typeInformationService ?? throw new ArgumentNullException(nameof(typeInformationService));
            // The DbType members that take a size.
            _dataLengthSettableColumnDbTypes = new[]
            {
                DatabaseColumnType.String, DatabaseColumnType.AnsiString, DatabaseColumnType.StringFixedLength,
                DatabaseColumnType.AnsiStringFixedLength, DatabaseColumnType.Binary
            };
        }

        /// <summary>
        /// Rejects null, empty and whitespace-only names with ArgumentNullException, then builds
        /// the table from T's properties.
        /// </summary>
        public IDatabaseTable CreateTableUsingPropertyNames<T>(string tableName) where T : class
        {
            if (string.IsNullOrWhiteSpace(tableName))
                throw new ArgumentNullException(nameof(tableName));

            IDatabaseTable databaseTable = CreateTableByPropertyNames<T>(tableName);
            databaseTable.Name = tableName;

            return databaseTable;
        }

        private IDatabaseTable CreateTableByPropertyNames<T>(string tableName) where T : class
        {
            var databaseTable = new DatabaseTable(tableName);
            IDatabaseColumnList databaseColumnList = databaseTable.Columns;

            // Keeps only properties whose getter is virtual, or whose setter is virtual when the
            // property cannot be read. A null PropertyInfo gives a null accessor and is dropped
            // here. A plain non-virtual auto-property therefore never becomes a column.
            var properties = _reflectionService.Get<T>()
                .Where(p =>
                {
                    MethodInfo accessor = p.Value != null && p.Value.CanRead ? p.Value.GetMethod : p.Value?.SetMethod;
                    return accessor != null && accessor.IsVirtual;
                })
                .ToDictionary(
                    x => x.Key,
                    x => x.Value);

            foreach (KeyValuePair<string, PropertyInfo> properyInfo in properties)
            {
                string propertyName = properyInfo.Key;
                PropertyInfo propertyData = properyInfo.Value;

                if (propertyName == null || propertyData == null)
                    continue;

                Type propertyType = propertyData.PropertyType;

                // Properties whose type the map service does not support, or for which it returns
                // no column type, are skipped silently rather than raising an error.
                if (_databaseColumnTypeMappingService.IsSupportedType(propertyType) == false)
                    continue;

                if (_databaseColumnTypeMappingService.TryGet(propertyType, out DatabaseColumnType? databaseColumnType) == false ||
                    databaseColumnType.HasValue == false)
                    continue;

                // Only string, DateTime?, Guid? and the types the type information service reports
                // as nullable primitives or nullable enums count as nullable. The constructor
                // receives the negation, so an int property gets true and a string property gets
                // false.
                bool isNullable =
                    typeof(string) == propertyType ||
                    typeof(DateTime?) == propertyType ||
                    typeof(Guid?) == propertyType ||
                    _typeInformationService.IsNullablePrimitive(propertyType) ||
                    _typeInformationService.IsNullableEnum(propertyType);

                var databaseColumn = new DatabaseColumn(databaseTable, propertyName, databaseColumnType.Value, propertyData, !isNullable);

                // A string or binary column starts with a length of 255; every other type keeps
                // the column's own default length.
                if (_dataLengthSettableColumnDbTypes.Contains(databaseColumnType.Value))
                    databaseColumn.DataLength = DefaultVariableDataColumnLength;

                // Columns are stored under the property name, which is the key that all later
                // expression lookups use.
                databaseColumnList[propertyName] = databaseColumn;
            }

            // The first column named "Modified" in any casing, for example "MODIFIED", is chosen.
            // If no column matches, the concurrency check column is left null.
            databaseTable.ConcurrencyCheckColumn =
                databaseColumnList.FirstOrDefault(c =>
                    string.Compare(DefaultConcurrencyCheckColumnName, c?.Name, StringComparison.InvariantCultureIgnoreCase) == 0);

            return databaseTable;
        }

        /// <summary>
        /// Removes a column that was created from a property. The guard refuses to work once a
        /// primary key with columns, any foreign key or any index exists, so none of them can end
        /// up holding a removed column. A primary key with an empty column list does not block
        /// removal.
        /// </summary>
        public void IgnoreColumn<T>(IDatabaseTable databaseTable, Expression<Func<T, object>> columnExpression) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (columnExpression == null)
                throw new ArgumentNullException(nameof(columnExpression));

            if (databaseTable.PrimaryKey?.Columns.Any() == true ||
                databaseTable.ForeignKeys.ForeignKeys.Any() ||
                databaseTable.Indexes.Indexes.Any())
                throw new InvalidOperationException("Columns can be ignored only before defining primary keys, foreign keys and indexes.");

            // Only the first member named in the expression is used. An empty name or a name with
            // no matching column throws InvalidOperationException without a message.
            string name = _memberExpressionService.FirstMemberName(columnExpression);

            if (string.IsNullOrWhiteSpace(name))
                throw new InvalidOperationException();

            IDatabaseColumn databaseColumn = databaseTable.Columns[name];
            if (databaseColumn == null)
                throw new InvalidOperationException();

            databaseTable.Columns.Remove(name);

            // Comparing by reference clears the concurrency check column only when it is the
            // removed column itself, so the table never points at a column that is no longer in
            // its list.
            if (databaseTable.ConcurrencyCheckColumn == databaseColumn)
                databaseTable.ConcurrencyCheckColumn = null;
        }

        /// <summary>
        /// The column is found by the property name in the expression, and only its Name is
        /// changed. The lookup key is whatever the column list uses, so later calls still pass the
        /// same property expression.
        /// </summary>
        public void MapColumnName<T>(IDatabaseTable databaseTable, Expression<Func<T, object>> columnExpression, string newColumnName) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (columnExpression == null)
                throw new ArgumentNullException(nameof(columnExpression));

            string name = _memberExpressionService.FirstMemberName(columnExpression);

            if (string.IsNullOrWhiteSpace(name))
                throw new InvalidOperationException();

            IDatabaseColumn databaseColumn = databaseTable.Columns[name];
            if (databaseColumn == null)
                throw new InvalidOperationException();

            databaseTable.Columns[name].Name = newColumnName;
        }

        public void MapColumnDataLength<T>(IDatabaseTable databaseTable, Expression<Func<T, object>> columnExpression, int length) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (columnExpression == null)
                throw new ArgumentNullException(nameof(columnExpression));

            // The expression must name exactly one member. More than one throws the error below,
            // and an expression that names none fails on First() with the LINQ
            // InvalidOperationException.
            string[] columnNames = _memberExpressionService.AllMemberNames(columnExpression);

            if (columnNames.Length > 1)
                throw new InvalidOperationException($"Column data length on table \"{databaseTable.Name}\" could not be set. Provided index column expression returns multiple results.");

            string columnName = columnNames.First();

            IDatabaseColumn databaseColumn = databaseTable.Columns[columnName];

            if (databaseColumn == null)
                throw new InvalidOperationException($"Column data length for column \"{columnName}\" on table \"{databaseTable.Name}\" could not be set. Column \"{columnName}\" was not found.");

            // A length is accepted only for types in the settable list, so an Int32 column throws
            // here. The length value itself is stored as given, with no range check.
            if (_dataLengthSettableColumnDbTypes.Contains(databaseColumn.DbType) == false)
                throw new InvalidOperationException($"Column data length for column \"{columnName}\" on table \"{databaseTable.Name}\" could not be set. Column's data type \"{databaseColumn.DbType}\" is not " +
                    $"in the list of variable length data types.");

            databaseColumn.DataLength = length;
        }

        /// <summary>
        /// Overrides the required flag that was derived from nullability when the table was built.
        /// It follows the same single-member rule as MapColumnDataLength.
        /// </summary>
        public void MapColumnIsRequired<T>(IDatabaseTable databaseTable, Expression<Func<T, object>> columnExpression, bool isRequired) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (columnExpression == null)
                throw new ArgumentNullException(nameof(columnExpression));

            string[] columnNames = _memberExpressionService.AllMemberNames(columnExpression);

            if (columnNames.Length > 1)
                throw new InvalidOperationException($"Column is required on table \"{databaseTable.Name}\" could not be set. Provided column expression returns multiple results.");

            string columnName = columnNames.First();

            IDatabaseColumn databaseColumn = databaseTable.Columns[columnName];

            if (databaseColumn == null)
                throw new InvalidOperationException($"Column is required for column \"{columnName}\" on table \"{databaseTable.Name}\" could not be set. Column \"{columnName}\" was not found.");

            databaseColumn.IsRequired = isRequired;
        }

        /// <summary>
        /// Only DbType is changed, and DataLength is not touched. A string column retyped to Int32
        /// keeps its length of 255, and an Int32 column retyped to String does not receive the
        /// default length.
        /// </summary>
        public void MapColumnDataType<T>(IDatabaseTable databaseTable, Expression<Func<T, object>> columnExpression, DatabaseColumnType columnType) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (columnExpression == null)
                throw new ArgumentNullException(nameof(columnExpression));

            string[] columnNames = _memberExpressionService.AllMemberNames(columnExpression);

            if (columnNames.Length > 1)
                throw new InvalidOperationException($"Column data type on table \"{databaseTable.Name}\" could not be set. Provided column expression returns multiple results.");

            string columnName = columnNames.First();

            IDatabaseColumn databaseColumn = databaseTable.Columns[columnName];

            if (databaseColumn == null)
                throw new InvalidOperationException($"Column data type for column \"{columnName}\" on table \"{databaseTable.Name}\" could not be set. Column \"{columnName}\" was not found.");

            databaseColumn.DbType = columnType;
        }

        /// <summary>
        /// Builds a new key from the members of one expression and replaces any primary key the
        /// table already has. Every key column is forced to required.
        /// </summary>
        public void SetPrimaryKey<T>(string primaryKeyName, IDatabaseTable databaseTable, Expression<Func<T, object>> keyExpression) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (keyExpression == null)
                throw new ArgumentNullException(nameof(keyExpression));

            var databaseColumnList = new DatabaseColumnList();

            AddPrimaryKey(databaseTable, databaseColumnList, keyExpression);
            databaseTable.PrimaryKey = new DatabasePrimaryKey(primaryKeyName, databaseColumnList);
        }

        /// <summary>
        /// Same as the overload above, but the key also carries the identity start and increment
        /// values, for example 1 and 1, which are passed through unchanged.
        /// </summary>
        public void SetPrimaryKey<T>(string primaryKeyName, IDatabaseTable databaseTable, Expression<Func<T, object>> keyExpression, int identityColumnStartValue, int identityColumnIncrementValue) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (keyExpression == null)
                throw new ArgumentNullException(nameof(keyExpression));

            var databaseColumnList = new DatabaseColumnList();

            AddPrimaryKey(databaseTable, databaseColumnList, keyExpression);
            databaseTable.PrimaryKey = new DatabasePrimaryKey(primaryKeyName, databaseColumnList, identityColumnStartValue, identityColumnIncrementValue);
        }

        /// <summary>
        /// Gathers the members of all expressions into one key, skipping null expressions. If every
        /// expression is null or the sequence is empty, the table gets a key with no columns.
        /// </summary>
        public void SetCombinedPrimaryKey<T>(string primaryKeyName, IDatabaseTable databaseTable, IEnumerable<Expression<Func<T, object>>> keyExpressions) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (keyExpressions == null)
                throw new ArgumentNullException(nameof(keyExpressions));

            var databaseColumnList = new DatabaseColumnList();

            foreach (Expression<Func<T, object>> keyExpression in keyExpressions)
            {
                if (keyExpression == null)
                    continue;

                AddPrimaryKey(databaseTable, databaseColumnList, keyExpression);
            }

            databaseTable.PrimaryKey = new DatabasePrimaryKey(primaryKeyName, databaseColumnList);
        }

        /// <summary>
        /// Adds each named member's column to the key list under its property name, so a member
        /// named twice appears once. Columns are marked required as they are added, so a failure on
        /// a later member leaves the earlier columns required even though no key is assigned.
        /// </summary>
        private void AddPrimaryKey<T>(IDatabaseTable databaseTable, IDatabaseColumnList primaryKeyColumns, Expression<Func<T, object>> keyExpression) where T : class
        {
            string[] properties = _memberExpressionService.AllMemberNames(keyExpression);

            foreach (string property in properties)
            {
                if (string.IsNullOrWhiteSpace(property))
                    throw new InvalidOperationException();

                IDatabaseColumn databaseColumn = databaseTable.Columns[property];
                if (databaseColumn == null)
                    throw new InvalidOperationException();

                primaryKeyColumns[property] = databaseColumn;
                databaseColumn.IsRequired = true;
            }
        }

        /// <summary>
        /// Replaces the concurrency check column chosen by name at creation, and forces that column
        /// to be required. Only the first member in the expression is used.
        /// </summary>
        public void SetConcurrencyCheckColumn<T>(IDatabaseTable databaseTable, Expression<Func<T, object>> columnExpression) where T : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (columnExpression == null)
                throw new ArgumentNullException(nameof(columnExpression));

            string name = _memberExpressionService.FirstMemberName(columnExpression);

            if (string.IsNullOrWhiteSpace(name))
                throw new InvalidOperationException();

            IDatabaseColumn databaseColumn = databaseTable.Columns[name];
            if (databaseColumn == null)
                throw new InvalidOperationException();

            databaseColumn.IsRequired = true;
            databaseTable.ConcurrencyCheckColumn = databaseColumn;
        }

        /// <summary>
        /// Links local columns of databaseTable to columns of foreignTable by position. For
        /// example, (OrderId, LineNo) pairs with (Id, LineNo), so both expressions must name the
        /// same number of members. The key is stored under foreignKeyName, and an existing key with
        /// that name is replaced.
        /// </summary>
        public void AddForeignKey<T, TFk>(string foreignKeyName, IDatabaseTable databaseTable, Expression<Func<T, object>> keyExpression, IDatabaseTable foreignTable, Expression<Func<TFk, object>> foreignTableKey) where T : class where TFk : class
        {
            if (databaseTable == null)
                throw new ArgumentNullException(nameof(databaseTable));

            if (keyExpression == null)
                throw new ArgumentNullException(nameof(keyExpression));

            if (foreignTable == null)
                throw new ArgumentNullException(nameof(foreignTable));

            if (foreignTableKey == null)
                throw new ArgumentNullException(nameof(foreignTableKey));

            // The member count check happens before any column lookup, so a count mismatch is
            // reported even when the columns exist.
            string[] keyExpressionsModelKeys = _memberExpressionService.AllMemberNames(keyExpression);
            string[] foreignTableKeyProperties = _memberExpressionService.AllMemberNames(foreignTableKey);

            if (keyExpressionsModelKeys.Length != foreignTableKeyProperties.Length)
                throw new InvalidOperationException($"The number of columns of provided foreign key \"({string.Join(",", keyExpressionsModelKeys)})\" does not match the number of columns of primary key \"({string.Join(",", foreignTableKeyProperties)})\".");

            var databaseColumnList = new DatabaseColumnList();

            foreach (string keyExpressionsModelKey in keyExpressionsModelKeys)
            {
                IDatabaseColumn databaseColumn = databaseTable.Columns[keyExpressionsModelKey];

                if (databaseColumn == null)
                    throw new InvalidOperationException($"Foreign key for column \"{keyExpressionsModelKey}\" can't be created because the local column can't be found.");

                databaseColumnList[keyExpressionsModelKey] = databaseColumn;
            }

            var foreignTableKeyDatabaseColumnList = new DatabaseColumnList();

            // An index loop is used instead of foreach so that a missing foreign column can be
            // reported together with the local member at the same position.
            for (int index = 0; index < foreignTableKeyProperties.Length; ++index)
            {
                string foreignTableKeyProperty = foreignTableKeyProperties[index];

                IDatabaseColumn foreignTableKeyDatabaseColumn = foreignTable.Columns[foreignTableKeyProperty];
                if (foreignTableKeyDatabaseColumn == null)
                    throw new InvalidOperationException($"Foreign key for column \"{keyExpressionsModelKeys[index]}\" can't be created because the foreign column \"{foreignTableKeyProperty}\" can't be found.");

                foreignTableKeyDatabaseColumnList[foreignTableKeyProperty] = foreignTableKeyDatabaseColumn;
            }

            var foreignKey = new DatabaseForeignKeyReference(foreignTable, databaseColumnList, foreignTableKeyDatabaseColumnList);
            databaseTable.ForeignKeys[foreignKeyName] = foreignKey;
        }

        /// <summary>
        /// Wraps the single expression in an array and delegates to CreateIndexes. One expression
        /// can still name several members and produce a multi-column index.
        /// </summary>
        public void AddIndex<T>(IDatabaseTable databaseTable, string indexName, Expression<Func<T, object>> indexPropertyExpressions, bool isUnique = false) where T : class
        {
            if (indexPropertyExpressions == null)
                throw new ArgumentNullException(nameof(indexPropertyExpressions));

            if (string.IsNullOrWhiteSpace(indexName))
                throw new ArgumentNullException(nameof(indexName));

            if (indexName.Length > MaxIndexNameLength)
                throw new ArgumentException($"Name for index \"{indexName}\" of table \"{databaseTable.Name}\" exceeds {MaxIndexNameLength} chars.");

            CreateIndexes(indexName, databaseTable, new[] { indexPropertyExpressions }, isUnique);
        }

        /// <summary>
        /// Requires at least one expression and throws ArgumentOutOfRangeException when there are
        /// none.
        /// </summary>
        public void AddCombinedIndex<T>(IDatabaseTable databaseTable, string indexName, IEnumerable<Expression<Func<T, object>>> indexPropertyExpressions, bool isUnique = false) where T : class
        {
            if (indexPropertyExpressions == null)
                throw new ArgumentNullException(nameof(indexPropertyExpressions));

            // Materializes the sequence once, reusing it when it is already an array, so the
            // emptiness check and the index creation read the same expressions.
            Expression<Func<T, object>>[] expressions = indexPropertyExpressions as Expression<Func<T, object>>[] ?? indexPropertyExpressions.ToArray();

            if (expressions.Any() == false)
                throw new ArgumentOutOfRangeException(nameof(indexPropertyExpressions));

            if (string.IsNullOrWhiteSpace(indexName))
                throw new ArgumentNullException(nameof(indexName));

            if (indexName.Length > MaxIndexNameLength)
                throw new ArgumentException($"Name for index \"{indexName}\" of table \"{databaseTable.Name}\" exceeds {MaxIndexNameLength} chars.");

            CreateIndexes(indexName, databaseTable, expressions, isUnique);
        }

        /// <summary>
        /// Flattens the members of all expressions into one index column list keyed by property
        /// name. A missing column aborts the call before the index is stored. The index is then
        /// stored under indexName, replacing any index with the same name.
        /// </summary>
        private void CreateIndexes<T>(string indexName, IDatabaseTable databaseTable, IEnumerable<Expression<Func<T, object>>> indexPropertyExpressions, bool isUnique) where T : class
        {
            var indexColumnList = new DatabaseIndexColumnList();
            IDatabaseColumnList databaseColumns = databaseTable.Columns;

            foreach (Expression<Func<T, object>> indexPropertyExpression in indexPropertyExpressions)
            {
                string[] indexProperties = _memberExpressionService.AllMemberNames(indexPropertyExpression);

                foreach (string indexProperty in indexProperties)
                {
                    IDatabaseColumn databaseColumn = databaseColumns[indexProperty];

                    if (databaseColumn == null)
                        throw new InvalidOperationException($"Index \"{indexName}\" can't be created for table \"{databaseTable.Name}\". Requested column \"{indexProperty}\" doesn't exist.");

                    indexColumnList[indexProperty] = new DatabaseIndexColumn(databaseColumn);
                }
            }

            var databaseIndex = new DatabaseIndexReference(indexColumnList) { IsUnique = isUnique };
            databaseTable.Indexes[indexName] = databaseIndex;
        }

        /// <summary>
        /// Validates the arguments, then delegates to the private overload. The two overloads
        /// differ only in the order of the name and table parameters, which is how the call below
        /// resolves to the private one.
        /// </summary>
        public void SetIndexColumnSortOrder<T>(IDatabaseTable databaseTable, string indexName, Expression<Func<T, object>> indexPropertyExpressions, DatabaseIndexReferenceSortOrder sortOrder) where T : class
        {
            if (indexPropertyExpressions == null)
                throw new ArgumentNullException(nameof(indexPropertyExpressions));

            if (string.IsNullOrWhiteSpace(indexName))
                throw new ArgumentNullException(nameof(indexName));

            if (indexName.Length > MaxIndexNameLength)
                throw new ArgumentException($"Name for index \"{indexName}\" of table \"{databaseTable.Name}\" exceeds {MaxIndexNameLength} chars.");

            SetIndexColumnSortOrder(indexName, databaseTable, indexPropertyExpressions, sortOrder);
        }

        /// <summary>
        /// The index must already exist, so AddIndex or AddCombinedIndex has to run first. The
        /// expression must name exactly one member, and that member must already be one of the
        /// index's columns, looked up by property name.
        /// </summary>
        private void SetIndexColumnSortOrder<T>(string indexName, IDatabaseTable databaseTable, Expression<Func<T, object>> indexPropertyExpression, DatabaseIndexReferenceSortOrder sortOrder) where T : class
        {
            if (databaseTable.Indexes[indexName] == null)
                throw new InvalidOperationException($"Index column sort order for index \"{indexName}\" could not be set. Index was not found on table \"{databaseTable.Name}\".");

            string[] columnNames = _memberExpressionService.AllMemberNames(indexPropertyExpression);

            if (columnNames.Length > 1)
                throw new InvalidOperationException($"Index column sort order for index \"{indexName}\" on table \"{databaseTable.Name}\" could not be set. Provided index column expression returns multiple results.");

            string columnName = columnNames.First();

            IDatabaseIndexColumn databaseIndexColumn = databaseTable.Indexes[indexName].Columns[columnName];

            if (databaseIndexColumn == null)
                throw new InvalidOperationException($"Index column sort order for index \"{indexName}\" on table \"{databaseTable.Name}\" could not be set. Index column \"{columnName}\" was not found.");

            databaseIndexColumn.SortOrder = sortOrder;
        }
    }
}
