using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientRiskIndicators;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientRiskIndicators
{
    /// <summary>
    /// The overall patient risk indicator evaluation service.
    /// </summary>
    internal class OverallPatientRiskIndicatorEvaluationService :
        IEvaluatePatientRiskIndicatorDataAccessService
    {
        /// <summary>
        /// The internal logger.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// The data store factory service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The name of the temporary table.
        /// </summary>
        private readonly string _temporaryTableName = "#TMPPATOVRISK_" + Guid.NewGuid().ToString().Replace("-", "_");

        /// <summary>
        /// Initializes a new instance of the <see cref="OverallPatientRiskIndicatorEvaluationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The data store factory service.</param>
        public OverallPatientRiskIndicatorEvaluationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

            this._logger = logFactoryService.Create(Constants.LoggerName);
        }

        #region Command Objects

        /// <summary>
        /// The temporary ID table.
        /// </summary>
        private static class TemporaryIdTable
        {
            /// <summary>
            /// This property exists only so nameof can supply the temporary table's column name.
            /// Its value is never read.
            /// </summary>
            public static Guid? PatientId { get; set; } = null;
        }

        #endregion

        /// <summary>
        /// Gets the patient overall risk indicator.
        /// </summary>
        /// <param name="patientIds">The patient unique ids as collection.</param>
        /// <returns>The patient orverall risk indicator collection.</returns>
        /// <exception cref="ArgumentNullException">patientIds</exception>
        /// <exception cref="ArgumentOutOfRangeException">patientIdList</exception>
        /// <inheritdoc />
        public IEnumerable<DtoPatientOverallRiskIndicator> Evaluate(IEnumerable<Guid> patientIds)
        {
            if (patientIds == null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            // The input is materialised once so it is enumerated a single time and the chunking
            // can index into it.
            var patientIdList = patientIds.Distinct().ToArray();
            // An empty input is rejected before any table is created.
            if (!patientIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIdList));
            }

            // Prepare and execute prepared/buffered statements to maximize the performance.
            // See: https://www.red-gate.com/simple-talk/sql/t-sql-programming/how-to-improve-the-performance-of-sql-server-temporary-tables-and-regular-tables/
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Create temporary table for the for IDs which should be investigated.
                stopwatch.Start();
                // The create command runs on the store's connection and transaction, so the table
                // stays visible to the following commands on the same session.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetCreateTemporaryIdTableCommand(databaseStoreService));
                stopwatch.Stop();
                this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Fill temporary table with the value into batches (to prevent sql command error message such as: Number of prepared statements...)
                stopwatch.Reset();
                stopwatch.Start();
                // Each insert sends at most 50 GUID parameters. For example, 120 IDs take three
                // inserts of 50, 50 and 20 rows, and then the fourth, empty chunk ends the loop.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                // The loop ends only when Skip returns an empty chunk, so there is always one
                // extra Skip pass after the last insert.
                while (isDataAvailable)
                {
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                        // The IDs were made distinct above, so the temporary table's primary key
                        // is not violated.
                        databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);
                        processedIds += chunkPatientIds.Count;
                    }
                }
                stopwatch.Stop();
                this._logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Execute command which returns a patient overall risk indicator.
                stopwatch.Reset();
                stopwatch.Start();
                var command = this.GetOverallPatientRiskIndicatorValueCommand(databaseStoreService);
                var entityService = databaseStoreService.GetEntitiesProviderService<DtoPatientOverallRiskIndicator>();
                // ToList forces the query to finish before the temporary table is dropped.
                var dtoPatientOverallRiskIndicators = entityService.Get(command).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Loading {dtoPatientOverallRiskIndicators.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Drop temporary table
                stopwatch.Restart();
                var dropCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
                // If an exception is thrown, the catch below drops the table, so a later call on
                // the same instance can reuse the same name.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);
                stopwatch.Stop();
                this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Return
                return dtoPatientOverallRiskIndicators;
            }
            catch (Exception exception)
            {
                // All exceptions, including cancellation and data store errors, are logged and
                // then rethrown unchanged.
                this._logger.Error(exception, "Failure while evaluating patient overall risk indicator.");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }
        }

        /// <summary>
        /// Gets the patient overall risk indicator.
        /// </summary>
        /// <param name="patientIds">The patient unique ids as collection.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task that represents the asynchronous operation and contain the patient orverall risk indicator collection.</returns>
        /// <exception cref="ArgumentNullException">patientIds</exception>
        /// <exception cref="ArgumentOutOfRangeException">patientIdList</exception>
        /// <inheritdoc />
        public async Task<IEnumerable<DtoPatientOverallRiskIndicator>> EvaluateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
        {
            if (patientIds == null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            var patientIdList = patientIds.Distinct().ToArray();
            if (!patientIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIdList));
            }

            // Prepare and execute prepared/buffered statements to maximize the performance.
            // See: https://www.red-gate.com/simple-talk/sql/t-sql-programming/how-to-improve-the-performance-of-sql-server-temporary-tables-and-regular-tables/
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Create temporary table for the for IDs which should be investigated.
                stopwatch.Start();
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(this.GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
                stopwatch.Stop();
                this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Fill temporary table with the value into batches (to prevent sql command error message such as: Number of prepared statements...)
                stopwatch.Reset();
                stopwatch.Start();
                // The chunk size is 50 IDs per insert command, the same as the synchronous path.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;
                while (isDataAvailable)
                {
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                        await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);
                        processedIds += chunkPatientIds.Count;
                    }
                }
                stopwatch.Stop();
                this._logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Execute command which returns a patient overall risk indicator.
                stopwatch.Reset();
                stopwatch.Start();
                var command = this.GetOverallPatientRiskIndicatorValueCommand(databaseStoreService);
                var entityService = databaseStoreService.GetEntitiesProviderService<DtoPatientOverallRiskIndicator>();
                // The results are materialised before the drop, so the reader is finished when the
                // table goes away.
                var dtoPatientOverallRiskIndicators = (await entityService.GetAsync(command, cancellationToken)).ToList();
                stopwatch.Stop();
                this._logger.Debug($"Loading {dtoPatientOverallRiskIndicators.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Drop temporary table
                stopwatch.Restart();
                var dropCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
                // Cancellation before this point skips this drop; the catch below drops the table.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);
                stopwatch.Stop();
                this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Return
                return dtoPatientOverallRiskIndicators;
            }
            catch (Exception exception)
            {
                this._logger.Error(exception, "Failure while evaluating patient overall risk indicator.");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }
        }

        /// <summary>
        /// Gets the overall patient risk indicator value command.
        /// </summary>
        /// <param name="databaseStoreService">The database store service.</param>
        /// <returns>The command.</returns>
        private IDbCommand GetOverallPatientRiskIndicatorValueCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            var riskIndicatorTableAlias = "PR";

            var commandText = new StringBuilder();
            // DISTINCT collapses the join to one row per patient, because each patient can have
            // many risk indicator rows.
            commandText.Append($"SELECT DISTINCT {riskIndicatorTableAlias}.PatientId as {nameof(DtoPatientOverallRiskIndicator.PatientId)}");
            // The CASE has no ELSE: patients with no indicator at the highest value get NULL.
            // Patients with no indicator rows at all do not appear because of the inner join.
            commandText.Append($" , CASE WHEN (SELECT COUNT(*) FROM PatientRiskIndicators PR2 WHERE {riskIndicatorTableAlias}.PatientId = PR2.PatientId AND PR2.RiskIndicatorValue = {(int)QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType.Yes}) >= 1 then {(int)QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType.Yes}");
            commandText.Append("   END AS OverallRiskIndicatorValueType");
            // The table name is generated inside this class and contains only the prefix, hex
            // digits and underscores.
            commandText.Append($" FROM {this._temporaryTableName} as TMPIDS");
            commandText.Append($" INNER JOIN PatientRiskIndicators as {riskIndicatorTableAlias}");
            // The join on the primary-keyed temporary table limits the query to the requested
            // patients.
            commandText.Append($" ON {riskIndicatorTableAlias}.PatientId = TMPIDS.{nameof(TemporaryIdTable.PatientId)}");
            var commandTextString = commandText.ToString();
            var command = databaseStoreService.GetDbCommandCreationService().Create(commandTextString);
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();
            return command;
        }

        /// <summary>
        /// Gets the create temporary id table command.
        /// </summary>
        /// <param name="dataStoreService">The data store service.</param>
        /// <returns>The command.</returns>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandText = new StringBuilder();
            commandText.Append($"CREATE TABLE {this._temporaryTableName} (");
            commandText.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL);");
            // The primary key also rejects duplicate IDs, so the input list must be distinct.
            commandText.Append($" ALTER TABLE {this._temporaryTableName} ADD CONSTRAINT [PK_{this._temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)} ASC)");
            var commandTextString = commandText.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(commandTextString);
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();
            return command;
        }

        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            try
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryIdTableCommand(dataStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Dropping temporary table \"{_temporaryTableName}\" failed.");
            }
        }

        /// <summary>
        /// Gets the drop temporary id table command.
        /// </summary>
        /// <param name="dataStoreService">The data store service.</param>
        /// <returns>The command.</returns>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandText = new StringBuilder();
            commandText.Append($"DROP TABLE {this._temporaryTableName};");
            var commandTextString = commandText.ToString();
            var command = dataStoreService.GetDbCommandCreationService().Create(commandTextString); ;
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();
            return command;
        }

        /// <summary>
        /// Gets the insert ids into temporary id table command.
        /// </summary>
        /// <param name="dataStoreService">The data store service.</param>
        /// <param name="patientIds">The patient ids.</param>
        /// <returns>The command.</returns>
        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> patientIds)
        {
            var commandText = new StringBuilder();
            // This builds one multi-row INSERT ... SELECT @p0 UNION ALL SELECT @p1 ... statement,
            // with one parameter per ID.
            commandText.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}])");
            var parameters = new List<IDbDataParameter>();

            // Fill parameter
            var count = 0;
            var separator = " ";
            foreach (var patientId in patientIds)
            {
                // Parameter names are numbered from 0 within each command. For example, a chunk of
                // 3 gives @PatientId0, @PatientId1 and @PatientId2.
                var paramName = $"@{nameof(TemporaryIdTable.PatientId)}{count++}";
                var parameter =
                    dataStoreService.GetDbCommandParameterService().Create(
                        paramName,
                        patientId,
                        parameterType: DatabaseColumnType.Guid);
                parameters.Add(parameter);

                commandText.Append($"{separator} SELECT {paramName}");
                // The first SELECT follows the column list directly. Every later one is joined
                // with UNION ALL, which keeps duplicates so the primary key can reject them.
                separator = " UNION ALL ";
            }
            var commandTextString = commandText.ToString();

            // Creation
            var command = dataStoreService.GetDbCommandCreationService().Create(commandTextString);
            foreach (var parameter in parameters)
            {
                // The parameters are added only if the created command exposes a Parameters
                // collection.
                command.Parameters?.Add(parameter);
            }
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();
            return command;
        }
    }
}
