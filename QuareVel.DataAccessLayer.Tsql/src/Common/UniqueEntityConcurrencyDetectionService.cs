/*
 * Decides whether a stored row of entity type T was changed since the caller read it, by comparing
 * the row's concurrency timestamp column with the caller's last-modified value. The constructor
 * looks up the table schema for T once and keeps it. Each check starts the requested data store
 * and builds a select of the concurrency column, filtered by the primary key values read from the
 * passed key object. It then judges the returned timestamps. Failures are logged with the key
 * names and values and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Reflection.Contracts.Services;
// ReSharper disable ConvertToUsingDeclaration

namespace QuareVel.DataAccessLayer.Tsql.Common
{
    internal class UniqueEntityConcurrencyDetectionService<T> : IProvideUniqueEntityConcurrencyDetectionService<T>
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvidePropertyNameReflectionService _propertyNameReflectionService;
        /// <summary>
        /// Schema of T's table, resolved once in the constructor; every check reads its concurrency
        /// column and primary key from here.
        /// </summary>
        private readonly PATH.Database.Contracts.Model.Schema.Column.IDatabaseTable _databaseTable;


        public UniqueEntityConcurrencyDetectionService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvidePropertyNameReflectionService propertyNameReflectionService, IProvideSchemaInformationService[] provideSchemaInformationServices)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            if (provideSchemaInformationServices == null)
                throw new ArgumentNullException(nameof(provideSchemaInformationServices));

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _propertyNameReflectionService = propertyNameReflectionService ?? throw new ArgumentNullException(nameof(propertyNameReflectionService));

            _logger = logFactoryService.Create(DataAccessLayerTsqlConstants.LoggerName);

            // The first schema service in array order that contains T wins, and null entries in
            // the array are skipped; if none contains T, construction fails instead of failing
            // later on each check.
            var databaseTable = provideSchemaInformationServices
                .FirstOrDefault(pis => pis != null && pis.Contains(typeof(T)))?[typeof(T)];
            if (databaseTable == null)
                throw new ApplicationException($"UniqueEntityConcurrencyDetectionService for type \"{typeof(T)}\" requested but type \"{typeof(T)}\" does not define a corresponding IDatabaseTable object in any of the known schema definitions.");
            _databaseTable = databaseTable;
        }


        public bool HasConcurrencyIssue(T primaryKeyValueObject, DateTime lastModified, Guid dataStoreId)
        {
            // The data store is chosen per call by its id, so one instance can check the same
            // table in different stores.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);
            try
            {
                // Tables without a concurrency column always report no conflict, and no query is
                // sent.
                if (_databaseTable.ConcurrencyCheckColumn == null)
                    return false; // no concurrency issue, because we dont have a corresponding concurrency column defined

                var command = GetConcurrencyDataCommand(databaseStoreService, primaryKeyValueObject);
                // Each returned row yields one nullable timestamp; the whole result is
                // materialised so the count and the first value can both be read.
                var currentDataList = databaseStoreService.GetSimpleEntitiesProviderService<DateTime?>().Get(command).ToList();
                var hasConcurrencyIssue = this.CheckConcurrencyViolation(currentDataList, lastModified);
                return hasConcurrencyIssue;
            }
            catch (Exception ex)
            {
                // The catch block rebuilds the primary key values only for the log message; null
                // key columns are dropped and a missing primary key gives an empty name list.
                var dataTablePrimaryKeyNames = (_databaseTable.PrimaryKey?.Columns.Where(c => c != null) ?? new PATH.Database.Contracts.Model.Schema.Column.IDatabaseColumn[]{}).Select(c => c.Name) ?? Array.Empty<string>();
                // ReSharper disable once InvokeAsExtensionMethod
                var primaryKeyValueObjectValues = Enumerable
                    .ToDictionary(_propertyNameReflectionService
                            .Get<T>()
                            .Where(kvp => dataTablePrimaryKeyNames.Contains(kvp.Key)), kvp => kvp.Key,
                        kvp => kvp.Value?.GetValue(primaryKeyValueObject));
                // For key columns Id and Tenant with values 42 and 7 this yields Id "42", Tenant
                // "7"; a key name with no matching property on T gets empty quotes.
                var keyInfo = string.Join(", ", dataTablePrimaryKeyNames
                    .Where(pkName => !string.IsNullOrEmpty(pkName))
                    .Select(pkName => $"{pkName} \"{(primaryKeyValueObjectValues.TryGetValue(pkName, out var pkValue) ? pkValue : null)}\""));
                _logger.Error(ex, $"Failure while checking concurrency for \"{typeof(T)}\" having {keyInfo}.");
                // The exception is rethrown unchanged, so callers see the original failure after
                // it has been logged.
                throw;
            }
        }


        public async Task<bool> HasConcurrencyIssueAsync(T primaryKeyValueObject, DateTime lastModified, Guid dataStoreId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);
            try
            {
                if (_databaseTable.ConcurrencyCheckColumn == null)
                    return false; // no concurrency issue, because we dont have a corresponding concurrency column defined

                var command = this.GetConcurrencyDataCommand(databaseStoreService, primaryKeyValueObject);
                // Same flow as the synchronous check; only the query is awaited with the
                // cancellation token.
                var currentDataList = (await databaseStoreService.GetSimpleEntitiesProviderService<DateTime?>().GetAsync(command, cancellationToken)).ToList();
                var hasConcurrencyIssue = this.CheckConcurrencyViolation(currentDataList, lastModified);
                return hasConcurrencyIssue;
            }
            catch (Exception ex)
            {
                var dataTablePrimaryKeyNames = (_databaseTable.PrimaryKey?.Columns.Where(c => c != null) ?? new PATH.Database.Contracts.Model.Schema.Column.IDatabaseColumn[]{}).Select(c => c.Name) ?? Array.Empty<string>();
                // ReSharper disable once InvokeAsExtensionMethod
                var primaryKeyValueObjectValues = Enumerable
                    .ToDictionary(_propertyNameReflectionService
                            .Get<T>()
                            .Where(kvp => dataTablePrimaryKeyNames.Contains(kvp.Key)), kvp => kvp.Key,
                        kvp => kvp.Value?.GetValue(primaryKeyValueObject));
                var keyInfo = string.Join(", ", dataTablePrimaryKeyNames
                    .Where(pkName => !string.IsNullOrEmpty(pkName))
                    .Select(pkName => $"{pkName} \"{(primaryKeyValueObjectValues.TryGetValue(pkName, out var pkValue) ? pkValue : null)}\""));
                _logger.Error(ex, $"Failure while checking concurrency for \"{typeof(T)}\" having {keyInfo}.");
                throw;
            }
        }


        /// <summary>
        /// Worked cases: no rows gives false, two rows gives true, one row holding 10:00 against a
        /// lastModified of 10:00 gives false, one row holding 10:01 gives true, and one row holding
        /// null gives false.
        /// </summary>
        private bool CheckConcurrencyViolation(List<DateTime?> currentDataList, DateTime lastModified)
        {
            if (currentDataList == null || !currentDataList.Any())
                return false; // no concurrency issue, because we cant determine a value at all

            // More than one row for a primary key means the key did not identify a single row, and
            // this is treated as a conflict.
            if (currentDataList.Count > 1)
                return true; // concurrency issue, because we have multiple results

            var currentData = currentDataList.FirstOrDefault();
            // The comparison is exact, so any difference, including sub-second ticks, counts as a
            // concurrency issue.
            if (currentData != null && DateTime.Compare(currentData.Value, lastModified) != 0)
                return true; // concurrency issue, because either attached lastModified of this model instance or concurrency check column is messed up

            return false; // no concurrency issue
        }


        private IDbCommand GetConcurrencyDataCommand(IProvideDatabaseDataStoreService databaseStoreService, object primaryKeyValueObject)
        {
            if (databaseStoreService == null) throw new ArgumentNullException(nameof(databaseStoreService));
            // The public methods return early before reaching here when the column is absent; this
            // throw only guards other callers.
            if (_databaseTable.ConcurrencyCheckColumn == null) throw new InvalidOperationException("Checking for data concurrency is not possible since database table \"" + this._databaseTable.Name + "\" doesn't define a concurrency column.");

            // Maps each primary key column name to its property; a table without a primary key
            // gives an empty map, and then no filter is added.
            var dataTablePrimaryKeyColumnProperties =
                _databaseTable.PrimaryKey?.Columns.Where(column => column != null).ToDictionary(column => column.Name, column => column.PropertyInfo)
                ?? new Dictionary<string, PropertyInfo>();
            // ReSharper disable once InvokeAsExtensionMethod - too confusing resharper... this will fail at runtime then
            var primaryKeyValueObjectProperties = Enumerable.ToDictionary(_propertyNameReflectionService.Get<T>().Where(kvp => dataTablePrimaryKeyColumnProperties.Keys.Contains(kvp.Key)), kvp => kvp.Key, kvp => kvp.Value);

            // Every primary key column name must match a property name that the reflection service
            // reports for T; otherwise the select could not be fully filtered, so an exception
            // names both sets.
            if (!dataTablePrimaryKeyColumnProperties.Keys.All(dataTablePrimaryKeyName => primaryKeyValueObjectProperties.Keys.Contains(dataTablePrimaryKeyName)))
            {
                var dataTableNames = string.Join("\", \"", dataTablePrimaryKeyColumnProperties.Keys);
                var valueObjectTypes = string.Join("\", \"", primaryKeyValueObjectProperties.Keys);
                throw new ArgumentException($"The provided primary key value object of type \"{primaryKeyValueObject?.GetType()}\" does not contain all properties (\"{valueObjectTypes}\") as the defined primary columns (\"{dataTableNames}\") for the database table ({_databaseTable.Name}).");
            }

            // Builds a selector expression for the concurrency column's property, boxed to object,
            // so the select returns only that one column.
            var concurrencyCheckColumnLambda = Expression.Lambda<Func<T, object>>(
                Expression.Convert(
                    Expression.MakeMemberAccess(
                        Expression.Parameter(typeof(T)),
                        _databaseTable.ConcurrencyCheckColumn.PropertyInfo
                    ),
                    typeof(object)),
                new[] { Expression.Parameter(typeof(T)) });
            var dataService = databaseStoreService.GetDataManipulationService<T>().UseColumn(concurrencyCheckColumnLambda);
            // ReSharper disable once PossibleNullReferenceException - because we want to know exactly which object is null, the intended behavior
            foreach (var dataTablePrimaryKeyColumnPropertyInfo in dataTablePrimaryKeyColumnProperties.Values)
            {
                // Key columns without property info are skipped and add no filter for that column.
                if (dataTablePrimaryKeyColumnPropertyInfo == null) continue;
                // The key value is read from the passed object through the reflected property
                // whose name equals the column's property name; if none is found, null is passed
                // as the filter value.
                var primaryKeyValue = primaryKeyValueObjectProperties.Select(kvp => kvp.Value)
                    .FirstOrDefault(primaryKeyValueObjectProperty => primaryKeyValueObjectProperty != null && primaryKeyValueObjectProperty.Name == dataTablePrimaryKeyColumnPropertyInfo.Name)?
                    .GetValue(primaryKeyValueObject);

                var databaseTableConcurrencyCheckColumnLambda = Expression.Lambda<Func<T, object>>(
                    Expression.Convert(
                        Expression.MakeMemberAccess(
                            Expression.Parameter(typeof(T)),
                            dataTablePrimaryKeyColumnPropertyInfo
                        ),
                        typeof(object)),
                    new[] { Expression.Parameter(typeof(T)) });
                // Each key column adds one equality filter, so a composite key narrows the select
                // by all of its columns.
                dataService = dataService.WhereColumnValue(databaseTableConcurrencyCheckColumnLambda, primaryKeyValue);
            }

            // The command is returned without being executed; the caller runs it against the same
            // store.
            var command = dataService.GetSelectCommand(databaseStoreService);
            return command;
        }
    }
}
