/*
 * Gives a fluent, expression-based way to define the schema of one table for entity type T, on top
 * of a non-generic schema creation service. CreateTableUsingPropertyNames must come first: it
 * builds the table, stores it in the only mutable field and initializes the property-to-column
 * map. Every other refining call throws InvalidOperationException until then. Each refining method
 * checks that table and its own arguments, forwards to the non-generic service with the stored
 * table, and returns this so calls chain. Only MapColumnName also updates the column map, keeping
 * its names in step with the table.
 */
namespace PATH.Database.Services.Schema
{
    using Database.Contracts.Services.Schema;
    using Database.Contracts.Services.Map;
    using QuareVel.Expressions.Contracts.Services;
    using System.Linq.Expressions;
    using System;
    using System.Collections.Generic;
    using Contracts.Model.Schema.Column;

    public class DatabaseSchemaCreationService<T> : ICreateDatabaseSchemaDefinitionService<T> where T : class
    {
        private readonly Database.Contracts.Services.Schema.ICreateDatabaseSchemaDefinitionService _databaseCreationService;
        private readonly IProvideDatabaseColumnMapService<T> _provideDatabaseColumnMapService;
        private readonly IMemberExpressionService _memberExpressionService;

        /// <summary>
        /// Null until CreateTableUsingPropertyNames runs. Calling that method again replaces the
        /// table, and later calls refine the new one.
        /// </summary>
        private Database.Contracts.Model.Schema.Column.IDatabaseTable _databaseTable;

        public DatabaseSchemaCreationService(
            ICreateDatabaseSchemaDefinitionService databaseCreationService,
            IProvideDatabaseColumnMapService<T> provideDatabaseColumnMapService,
            IMemberExpressionService memberExpressionService)
        {
            _databaseCreationService = databaseCreationService ?? throw new ArgumentNullException(nameof(databaseCreationService));
            _provideDatabaseColumnMapService = provideDatabaseColumnMapService ?? throw new ArgumentNullException(nameof(provideDatabaseColumnMapService));
            _memberExpressionService= memberExpressionService ?? throw new ArgumentNullException(nameof(memberExpressionService));
        }

        public IDatabaseTable Get()
        {
            // Throws rather than returning null, so callers learn that the table was never
            // created.
            return _databaseTable != null ? _databaseTable : throw new InvalidOperationException("Please create database table at first.");
        }

        public ICreateDatabaseSchemaDefinitionService<T> CreateTableUsingPropertyNames(string tableName)
        {
            // The table is created before the column map is built. The map's Create does its work
            // once per instance, so repeated calls keep the first map.
            _databaseTable = _databaseCreationService.CreateTableUsingPropertyNames<T>(tableName);
            _provideDatabaseColumnMapService.Create();

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> Ignore(Expression<Func<T, object>> columnExpression)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }

            // There is no null check on the expression here, so the non-generic service handles a
            // null one.
            _databaseCreationService.IgnoreColumn(_databaseTable, columnExpression);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> Ignore(IEnumerable<Expression<Func<T, object>>> columnExpressions)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (columnExpressions == null) { throw new ArgumentNullException(nameof(columnExpressions)); }
            
            foreach (var p in columnExpressions)
            {
                // Null entries in the sequence are skipped instead of failing the whole call, and
                // an empty sequence ignores nothing.
                if (p != null) { _databaseCreationService.IgnoreColumn(_databaseTable, p); }
            }

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> MapColumnName(Expression<Func<T, object>> columnExpression, string newColumnName)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }

            // The first member name in the expression, for example Name for x => x.Name, is the
            // property name that AddAnomaly looks up.
            string oldColumnName = _memberExpressionService.FirstMemberName(columnExpression);

            // The column map is updated before the table, so an unmapped property throws here and
            // leaves the table unchanged.
            _provideDatabaseColumnMapService.AddAnomaly(oldColumnName, newColumnName);

            _databaseCreationService.MapColumnName(_databaseTable, columnExpression, newColumnName);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> MapColumnDataLength(Expression<Func<T, object>> columnExpression, int length)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }

            // The length is forwarded unchecked, so the non-generic service decides what zero or
            // negative values mean.
            _databaseCreationService.MapColumnDataLength(_databaseTable, columnExpression, length);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> MapColumnIsRequired(Expression<Func<T, object>> columnExpression, bool isRequired)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }

            // isRequired is forwarded as given, so the same call can also mark a column as
            // optional.
            _databaseCreationService.MapColumnIsRequired(_databaseTable, columnExpression, isRequired);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> MapColumnDataType(Expression<Func<T, object>> columnExpression, DatabaseColumnType columnType)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }

            _databaseCreationService.MapColumnDataType(_databaseTable, columnExpression, columnType);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> SetPrimaryKey(string primaryKeyName, Expression<Func<T, object>> primaryKeyExpression)
        {
            // The table check runs before the argument check, so a missing table is reported even
            // when the expression is also null.
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (primaryKeyExpression == null) { throw new ArgumentNullException(nameof(primaryKeyExpression)); }
            
            // The primary key name is not checked here, so null or empty names reach the
            // non-generic service.
            _databaseCreationService.SetPrimaryKey(primaryKeyName, _databaseTable, primaryKeyExpression);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> SetPrimaryKey(string primaryKeyName, Expression<Func<T, object>> primaryKeyExpression, int identityColumnStartValue, int identityColumnIncrementValue)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (primaryKeyExpression == null) { throw new ArgumentNullException(nameof(primaryKeyExpression)); }
            
            // The start and increment values are forwarded unchecked along with the key
            // expression.
            _databaseCreationService.SetPrimaryKey(primaryKeyName, _databaseTable, primaryKeyExpression, identityColumnStartValue, identityColumnIncrementValue);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> SetCombinedPrimaryKey(string primaryKeyName, IEnumerable<Expression<Func<T, object>>> primaryKeyExpressions)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (primaryKeyExpressions == null) { throw new ArgumentNullException(nameof(primaryKeyExpressions)); }

            // Only a null sequence is rejected here, and an empty sequence or null elements go to
            // the service as they are.
            _databaseCreationService.SetCombinedPrimaryKey(primaryKeyName, _databaseTable, primaryKeyExpressions);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> SetConcurrencyCheckColumn(Expression<Func<T, object>> concurrencyCheckColumnExpression)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (concurrencyCheckColumnExpression == null) { throw new ArgumentNullException(nameof(concurrencyCheckColumnExpression)); }

            // The expression must be non-null, but no check on the member it selects is made here.
            _databaseCreationService.SetConcurrencyCheckColumn(_databaseTable, concurrencyCheckColumnExpression);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> AddForeignKey<TFk>(string foreignKeyName, Expression<Func<T, object>> keyExpression, Database.Contracts.Model.Schema.Column.IDatabaseTable foreignTable, Expression<Func<TFk, object>> foreignTableKey) where TFk : class
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (keyExpression == null) { throw new ArgumentNullException(nameof(keyExpression)); }
            // The foreign table is passed as a built table object, for example the result of Get
            // on another instance of this class built for TFk.
            if (foreignTable == null) { throw new ArgumentNullException(nameof(foreignTable)); }
            if (foreignTableKey == null) { throw new ArgumentNullException(nameof(foreignTableKey)); }

            // keyExpression selects the column on this table, and foreignTableKey selects the
            // referenced column of TFk. The foreign key name is not checked.
            _databaseCreationService.AddForeignKey(foreignKeyName, _databaseTable, keyExpression, foreignTable, foreignTableKey);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> AddIndex(string indexName, Expression<Func<T, object>> indexPropertyExpression, bool isUnique = false)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            // An index name must be non-blank, because SetIndexColumnSortOrder later addresses the
            // index by this name.
            if (string.IsNullOrWhiteSpace(indexName)) { throw new ArgumentNullException(nameof(indexName)); }
            if (indexPropertyExpression == null) { throw new ArgumentNullException(nameof(indexPropertyExpression)); }

            // isUnique defaults to false, so indexes are non-unique unless requested.
            _databaseCreationService.AddIndex(_databaseTable, indexName, indexPropertyExpression, isUnique);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> AddCombinedIndex(string indexName, IEnumerable<Expression<Func<T, object>>> indexPropertyExpressions, bool isUnique = false)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (string.IsNullOrWhiteSpace(indexName)) { throw new ArgumentNullException(nameof(indexName)); }
            if (indexPropertyExpressions == null) { throw new ArgumentNullException(nameof(indexPropertyExpressions)); }

            // The expressions are forwarded as one sequence so that they form a single index under
            // one name. Nulls inside the sequence are not filtered here.
            _databaseCreationService.AddCombinedIndex(_databaseTable, indexName, indexPropertyExpressions, isUnique);

            return this;
        }

        public ICreateDatabaseSchemaDefinitionService<T> SetIndexColumnSortOrder(string indexName, Expression<Func<T, object>> indexPropertyExpressions, DatabaseIndexReferenceSortOrder sortOrder)
        {
            if (_databaseTable == null) { throw new InvalidOperationException("Please create database table at first and refine schema definition afterwards."); }
            if (string.IsNullOrWhiteSpace(indexName)) { throw new ArgumentNullException(nameof(indexName)); }
            if (indexPropertyExpressions == null) { throw new ArgumentNullException(nameof(indexPropertyExpressions)); }

            // Addresses one column of an index by the index name, as given to AddIndex or
            // AddCombinedIndex, and by that column's property expression.
            _databaseCreationService.SetIndexColumnSortOrder(_databaseTable, indexName, indexPropertyExpressions, sortOrder);

            return this;
        }
    }
}
