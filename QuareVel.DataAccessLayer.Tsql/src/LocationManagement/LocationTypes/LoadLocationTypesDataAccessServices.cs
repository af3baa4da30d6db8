/*
 * Loads location types for a caller-given set of IDs by staging the IDs in a local temporary table
 * and joining that table with the location type table. Each call creates the table, inserts the
 * distinct IDs with one parameterized INSERT, runs the join through the entities provider, then
 * drops the table. Every command gets its connection and transaction from the one started data
 * store service, so all steps run in the same session, which a # temporary table needs. The table
 * name is fixed once per instance, so each call reuses it and must drop it before the next call
 * creates it again. On any failure the error is logged, a best-effort drop is tried and the
 * exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services.LocationTypes;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Model;
using System.Linq;
using QuareVel.AdoNetCore;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.DataAccessLayer.Tsql.LocationManagement.LocationTypes
{
    // ====================================================================
    internal class LoadLocationTypesDataAccessServices : ILoadLocationTypesDataAccessServices
    {
        // ====================================================================

        #region Fields ...
        // ====================================================================

        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Built once when the instance is created, so every command of this instance names the
        /// same table. Hyphens become underscores because they are not valid in an unquoted T-SQL
        /// identifier: a GUID's four hyphens turn into four underscores between its 32 hex digits.
        /// </summary>
        private readonly string _tempIdTableName = $"#TemporaryIdTable_FLTA_{Guid.NewGuid().ToString().Replace("-", "_")}";
        private static readonly string TempIdTableIdColumnName = "Id";
        private static readonly string TempIdTableIdParameterName = "@Id";

        #endregion Fields ...

        // ====================================================================

        #region Constructor ...
        // ====================================================================

        public LoadLocationTypesDataAccessServices(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // The log factory is checked by hand because it is only used to create the logger and
            // is not stored.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Constructor ...

        // ====================================================================

        #region Methods ...
        // ====================================================================

        public IEnumerable<LocationType> Get(IEnumerable<Guid> locationTypeIds)
        {
            if (locationTypeIds == null)
            {
                throw new ArgumentNullException(nameof(locationTypeIds));
            }

            // Its connection and transaction are copied into every command below, which keeps
            // create, insert, load and drop in one session.
            IProvideDatabaseDataStoreService dataStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                // The table must exist before the insert and the load can refer to it.
                IDbCommand createTableCommand = GetCreateTemporaryTableCommand(dataStoreService);
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(createTableCommand);

                // The sequence is enumerated only once, and the IDs are made distinct.
                Guid[] idArray = locationTypeIds.Distinct().ToArray();
                IDbCommand insertIdsCommand = GetInsertIdsIntoTemporaryTableCommand(dataStoreService, idArray.ToArray());
                // The statement is run through the scalar call and its returned value is not used.
                dataStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsCommand);

                IDbCommand loadCommand = GetLoadCommand(dataStoreService);
                // The result is returned only after the drop below has run.
                IEnumerable<LocationType> locationTypes = dataStoreService.GetEntitiesProviderService<LocationType>().Get(loadCommand);

                // If an earlier step throws, the catch below drops the temporary table.
                IDbCommand dropTableCommand = GetDropTemporaryTableCommand(dataStoreService);
                // A table left behind lives until its session ends, and creating the same name
                // again in that session fails.
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);
                return locationTypes;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while retrieving facility location types.");
                // Any drop error is logged and swallowed inside this call, so the original
                // exception is the one rethrown.
                TryDropTemporaryIdTable(dataStoreService);
                throw;
            }
        }

        /// <summary>
        /// Runs the same steps as the synchronous method and passes the token to each database
        /// call; after an error, the cleanup drop runs synchronously and without the token.
        /// </summary>
        public async Task<IEnumerable<LocationType>> GetAsync(IEnumerable<Guid> locationTypeIds, CancellationToken cancellationToken)
        {
            if (locationTypeIds == null)
            {
                throw new ArgumentNullException(nameof(locationTypeIds));
            }

            IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
            try
            {
                IDbCommand createTableCommand = GetCreateTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(createTableCommand, cancellationToken);

                // Distinct keeps repeated IDs out of the primary-keyed table, as in the
                // synchronous method.
                Guid[] idArray = locationTypeIds.Distinct().ToArray();
                IDbCommand insertIdsCommand = GetInsertIdsIntoTemporaryTableCommand(databaseStoreService, idArray.ToArray());
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsCommand, cancellationToken);

                IDbCommand loadCommand = GetLoadCommand(databaseStoreService);
                IEnumerable<LocationType> locationTypes = await databaseStoreService.GetEntitiesProviderService<LocationType>().GetAsync(loadCommand, cancellationToken);

                IDbCommand dropTableCommand = GetDropTemporaryTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);
                return locationTypes;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while retrieving facility location types (async).");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }
        }

        /// <summary>
        /// The primary key rejects duplicate IDs, so the IDs are made distinct before they are
        /// inserted. The constraint name carries the unique table suffix.
        /// </summary>
        private IDbCommand GetCreateTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // The constraint name drops the leading #, so a table named #TemporaryIdTable_FLTA_x
            // gets the constraint PK_TemporaryIdTable_FLTA_x.
            string tbname = _tempIdTableName.TrimStart('#');
            StringBuilder sb = new StringBuilder();
            sb.Append($"CREATE TABLE {_tempIdTableName}");
            // The column is NOT NULL because SQL Server only allows a primary key on columns that
            // do not allow nulls.
            sb.Append($" ( {TempIdTableIdColumnName} uniqueIdentifier NOT NULL);");
            sb.Append($" ALTER TABLE {_tempIdTableName} ADD CONSTRAINT [PK_{tbname}] PRIMARY KEY ([{TempIdTableIdColumnName}] ASC);");

            string sqlText = sb.ToString();
            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(sqlText, CommandType.Text);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();
            return command;
        }

        /// <summary>
        /// Called only from the catch blocks; it catches every exception so that cleanup never
        /// replaces the error being rethrown.
        /// </summary>
        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            try
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryTableCommand(dataStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Dropping temporary table \"{_tempIdTableName}\" failed.");
            }
        }

        private IDbCommand GetDropTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            StringBuilder sb = new StringBuilder();
            // The statement has no existence check, so it fails when the table was never created;
            // in the failure path that error is logged by the try-drop method.
            sb.Append($"DROP TABLE {_tempIdTableName};");

            string sqlText = sb.ToString();
            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(sqlText, CommandType.Text);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();
            return command;
        }

        private IDbCommand GetInsertIdsIntoTemporaryTableCommand(IProvideDatabaseDataStoreService dataStoreService, Guid[] ids)
        {
            StringBuilder sb = new StringBuilder();
            // The statement grows as INSERT INTO table (Id) followed by one SELECT per ID; for two
            // IDs the text ends with SELECT @Id0 UNION ALL SELECT @Id1.
            sb.Append($"INSERT INTO {_tempIdTableName} ({TempIdTableIdColumnName})");

            List<IDbDataParameter> dbDataParameters = new List<IDbDataParameter>();
            int idx = 0;
            string prefix = " ";
            foreach (Guid guid in ids)
            {
                // The index counts IDs as well as naming parameters; after the loop it equals the
                // number of IDs.
                string name = $"{TempIdTableIdParameterName}{idx++}";
                IDbDataParameter param = dataStoreService.GetDbCommandParameterService().Create(name, guid, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                dbDataParameters.Add(param);

                sb.Append($"{prefix} SELECT {name}");
                // The first SELECT follows a plain space; every later one is joined with UNION
                // ALL.
                prefix = " UNION ALL ";
            }
            // With no IDs the INSERT would have no row source and be invalid SQL; selecting zero
            // rows from the table itself keeps it valid, inserts nothing, and the load then
            // returns no rows.
            if (idx == 0)
            {
                sb.Append($" SELECT TOP 0 {TempIdTableIdColumnName} FROM {_tempIdTableName}");
            }

            string sqlCommandText = sb.ToString();
            // The command is created from the finished text first, and the parameters collected in
            // the loop are attached afterward.
            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(sqlCommandText, CommandType.Text);
            foreach (IDbDataParameter dbDataParameter in dbDataParameters)
            {
                command.Parameters?.Add(dbDataParameter);
            }
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();
            return command;
        }

        private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // The same alias is used in the column list, the FROM clause and the join condition,
            // so all three must match.
            string asTable = "LT";

            var dmlService = dataStoreService.GetDataManipulationService<LocationType>().UseAllColumns();
            // The schema supplies the real table name and maps the Id property to its column name
            // for the join.
            var table = dmlService.GetSchema();
            var columnNamesText = dmlService.GetColumnNames(asTable);

            StringBuilder sb = new StringBuilder();
            sb.Append($"SELECT {columnNamesText}");
            sb.Append($" FROM {_tempIdTableName}");
            sb.Append($" INNER JOIN [{table.Name}] as {asTable}");
            // Only location type rows whose Id appears in the temporary table are returned; IDs
            // with no matching row simply produce no result.
            sb.Append($" ON {asTable}.{table.GetColumnName(nameof(LocationType.Id))} = {_tempIdTableName}.{TempIdTableIdColumnName}");

            string sqlText = sb.ToString();
            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(sqlText, CommandType.Text);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();
            return command;
        }

        #endregion Methods ...

        internal class TemporaryIdTable
        {
            public Guid Id { get; set; }
        }
    }
}
