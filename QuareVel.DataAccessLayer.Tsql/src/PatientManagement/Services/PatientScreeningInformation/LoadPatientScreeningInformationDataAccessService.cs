/*
 * Loads patient screening records for a set of patient IDs by staging the IDs in a SQL Server
 * local temporary table and joining that table against PatientScreeningInformation. Load and
 * LoadAsync take the same steps in the same order: make the IDs distinct, create the temporary
 * table with a primary key, insert the IDs in batches of 50 as parameterized INSERT ... SELECT
 * statements, run the join and read every row, then drop the table. Every command gets its
 * connection and transaction from one data store service, so all of them run in the session that
 * owns the temporary table. The table name is fixed for the life of the instance, so each call
 * must drop the table before the next call can create it. On failure the methods log, make a
 * best-effort drop and rethrow.
 */
using System.Data;
using System.Diagnostics;
using System.Text;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.PatientScreeningInformation
{
    using QuareVel.PatientManagement.Model;

    /// <inheritdoc />
    internal class LoadPatientScreeningInformationDataAccessService : ILoadPatientScreeningInformationDataAccessService
    {
        #region Private Fields

        /// <summary>
        /// Created in the constructor from the log factory; used for timing messages at Debug level
        /// and for failures at Error level.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Supplies the database store that every command in a call is built for and run on.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Generated once per instance, so every Load and LoadAsync call on this instance uses the
        /// same name. The leading # makes it a SQL Server local temporary table, visible only to
        /// the session that created it. The GUID's hyphens become underscores because a hyphen is
        /// not valid in an unquoted identifier.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPATSCRLOAD_{Guid.NewGuid().ToString().Replace("-", "_")}";

        #endregion

        #region Private Types

        private static class TemporaryIdTable
        {
            public static Guid? PatientId { get; set; }
        }

        #endregion

        #region Construction

        /// <summary>
        ///     Creates a new instance of <see cref="LoadPatientScreeningInformationDataAccessService" />.
        /// </summary>
        /// <param name="logFactoryService">
        ///     A reference to a <see cref="ILogFactoryService" /> instance.
        /// </param>
        /// <param name="dataStoreFactoryService">
        ///     A reference to a <see cref="IProvideDataStoreFactoryService" /> instance.
        /// </param>
        public LoadPatientScreeningInformationDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // Checked on its own because the factory is not stored; it is only used below to
            // create the logger.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ??
                                       throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Public Members

        /// <inheritdoc />
        public IEnumerable<PatientScreeningInformation> Load(IEnumerable<Guid> patientIds)
        {
            if (patientIds == null)
            {
                throw new ArgumentNullException(nameof(patientIds));
            }

            // The array is indexed by Skip/Take in the batching loop and its Length is logged.
            // Example: the input {A, B, A} becomes {A, B}, so two rows are inserted.
            var patientIdList = patientIds.Distinct().ToArray();

            // An empty sequence throws here, before any data store is requested, so no table is
            // ever created for it.
            if (!patientIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(patientIdList));
            }

            // Resolved outside the try block, so a failure here reaches the caller without the
            // error log or the drop attempt below.
            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            // Assigned only inside the try, and the catch always rethrows, so the return at the
            // end runs only after a successful load.
            IEnumerable<PatientScreeningInformation> patientScreeningInformation;

            try
            {
                var stopwatch = new Stopwatch();

                stopwatch.Start();
                stopwatch.Start();

                // Must run before any insert, because the inserts and the join both reference the
                // table by name.
                databaseStoreService.GetDbCommandExecutionService()
                    .ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                // Each batch becomes one INSERT with one parameter per ID, so this value caps the
                // number of parameters in a single command.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                // Example: 120 distinct IDs give batches of 50, 50 and 20 at offsets 0, 50 and
                // 100. The fourth pass skips 120 and gets an empty list, which ends the loop after
                // three inserts.
                while (isDataAvailable)
                {
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertIdsCommand =
                        GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);

                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsCommand);

                    // The offset advances by the batch's real count, not by chunkSize, which keeps
                    // it exact for the short last batch.
                    processedIds += chunkPatientIds.Count;
                }

                stopwatch.Stop();

                _logger.Debug(
                    $"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                // Built only after every batch is inserted, because the join reads whichever IDs
                // are in the table when it runs.
                var command = GetPatientScreeningInformationLoadCommand(databaseStoreService);

                IProvideEntitiesService<PatientScreeningInformation> entitiesProviderService =
                    databaseStoreService.GetEntitiesProviderService<PatientScreeningInformation>();

                // ToList reads every row before the drop command runs on the same connection, and
                // lets Count() below use the loaded list. IDs with no matching row yield no
                // record, so the result can be shorter than the input. The query has no ORDER BY,
                // so output order is not tied to input order.
                patientScreeningInformation = entitiesProviderService.Get(command).ToList();

                stopwatch.Stop();

                _logger.Debug(
                    $"Loading {patientScreeningInformation.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                // The drop runs here on success; if any step above throws, the catch block drops
                // the table so a later call on this instance can create it again.
                var dropTemporaryTreatmentsCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                databaseStoreService.GetDbCommandExecutionService()
                    .ExecuteNonQuery(dropTemporaryTreatmentsCommand);

                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                // The error is logged before the cleanup, so the original exception is recorded
                // even if the drop also fails. The bare throw keeps its stack trace.
                _logger.Error(exception, "Failure while loading patient screening information.");
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return patientScreeningInformation;
        }

        /// <inheritdoc />
        public async Task<IEnumerable<PatientScreeningInformation>> LoadAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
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

            IProvideDatabaseDataStoreService databaseStoreService =
                _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            IEnumerable<PatientScreeningInformation> patientScreeningInformation;

            try
            {
                var stopwatch = new Stopwatch();

                stopwatch.Start();
                stopwatch.Start();

                // Same steps as Load, but each database call is awaited with the token.
                await databaseStoreService.GetDbCommandExecutionService()
                    .ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkPatientIds = patientIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertIdsCommand =
                        GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);

                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsCommand, cancellationToken);

                    processedIds += chunkPatientIds.Count;
                }

                stopwatch.Stop();

                _logger.Debug(
                    $"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();
                stopwatch.Start();

                var command = GetPatientScreeningInformationLoadCommand(databaseStoreService);

                IProvideEntitiesService<PatientScreeningInformation> entitiesProviderService =
                    databaseStoreService.GetEntitiesProviderService<PatientScreeningInformation>();

                // The parentheses make ToList apply to the awaited result rather than to the task.
                patientScreeningInformation = (await entitiesProviderService.GetAsync(command, cancellationToken)).ToList();

                stopwatch.Stop();

                _logger.Debug(
                    $"Loading {patientScreeningInformation.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                var dropTemporaryTreatmentsCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                await databaseStoreService.GetDbCommandExecutionService()
                    .ExecuteNonQueryAsync(dropTemporaryTreatmentsCommand, cancellationToken);

                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading patient screening information (async).");
                // The cleanup is synchronous and takes no token, so it still runs when the failure
                // came from cancellation.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return patientScreeningInformation;
        }

        #endregion

        #region Private Members

        private IDbCommand GetPatientScreeningInformationLoadCommand(
            IProvideDatabaseDataStoreService databaseStoreService)
        {
            // This alias is both passed to GetColumnNames and used for the joined table below, so
            // the two must stay the same value.
            const string fullQualifierPsi = "PSI";
            var columnNames = databaseStoreService.GetDataManipulationService<PatientScreeningInformation>()
                .UseAllColumns()
                .GetColumnNames(fullQualifierPsi);
            
            // The resulting text has the form SELECT <columns> FROM <temp table> as TMPIDS INNER
            // JOIN [PatientScreeningInformation] as PSI ON PSI.Id = TMPIDS.PatientId. The inner
            // join keeps only IDs that appear in both tables.
            var commandTextBuilder = new StringBuilder();

            commandTextBuilder.Append("SELECT ");
            commandTextBuilder.Append($" {columnNames}");
            commandTextBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
            commandTextBuilder.Append($" INNER JOIN [PatientScreeningInformation] as {fullQualifierPsi}");
            commandTextBuilder.Append($" ON {fullQualifierPsi}.Id = TMPIDS.{nameof(TemporaryIdTable.PatientId)}");

            var commandText = commandTextBuilder.ToString();

            IDbCommand command = databaseStoreService.GetDbCommandCreationService().Create(commandText);

            // This is the same connection and transaction that the create and insert commands use,
            // which keeps the temporary table visible to this query.
            command.Connection = databaseStoreService.GetDbConnection();
            command.Transaction = databaseStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// The primary key means a duplicate ID would fail the insert of its batch with a key
        /// violation, so the input IDs are made distinct first.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();

            commandTextBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            // The column is NOT NULL, as a primary key column must be, and its type matches the
            // UniqueIdentifier parameters used by the insert.
            commandTextBuilder.Append($" [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL);");
            
            // CREATE and ALTER go to the server as one batch separated by a semicolon, so the key
            // exists before any row is inserted.
            commandTextBuilder.Append($" ALTER TABLE {_temporaryTableName}");
            // The constraint name gets a fresh GUID in N format (32 hex digits, no hyphens),
            // separate from the one in the table name, so each created table's constraint has its
            // own name.
            commandTextBuilder.Append($" ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}]");
            commandTextBuilder.Append($" PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)}  ASC)");

            var commandText = commandTextBuilder.ToString();

            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(commandText);

            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Best-effort cleanup used only from the catch blocks. A failed drop, for example when the
        /// create step never succeeded and the table is absent, is logged and swallowed, so it does
        /// not replace the exception being rethrown.
        /// </summary>
        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            try
            {
                dataStoreService.GetDbCommandExecutionService()
                    .ExecuteNonQuery(GetDropTemporaryIdTableCommand(dataStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Dropping temporary table \"{_temporaryTableName}\" failed.");
            }
        }

        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var commandTextBuilder = new StringBuilder();

            // DROP TABLE has no existence check, so it throws when the table is absent. This is
            // why the catch blocks go through TryDropTemporaryIdTable.
            commandTextBuilder.Append($"DROP TABLE {_temporaryTableName};");

            var commandText = commandTextBuilder.ToString();

            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(commandText);

            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService,
                                                                   IEnumerable<Guid> patientIds)
        {
            var commandTextBuilder = new StringBuilder();

            // Example with two IDs: INSERT INTO <temp table> ([PatientId]) SELECT @PatientId0
            // UNION ALL SELECT @PatientId1, with two parameters. The first separator is a plain
            // space, and every later row is joined with UNION ALL.
            commandTextBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}])");

            var parameters = new List<IDbDataParameter>();
            // The suffix restarts at 0 for every command, because parameter names only need to be
            // unique within one command.
            var parameterIdSuffix = 0;
            var seperator = " ";

            foreach (var patientId in patientIds)
            {
                var parameterName = $"@{nameof(TemporaryIdTable.PatientId)}{parameterIdSuffix++}";

                // Typed explicitly as UniqueIdentifier so the values match the temporary table's
                // column type.
                IDbDataParameter parameter = dataStoreService.GetDbCommandParameterService()
                    .Create(parameterName,
                            patientId,
                            parameterType: PATH.Database.Contracts.Model.Schema.Column.DatabaseColumnType.UniqueIdentifier);

                parameters.Add(parameter);
                commandTextBuilder.Append($"{seperator} SELECT {parameterName}");

                seperator = " UNION ALL ";
            }

            var commandText = commandTextBuilder.ToString();

            IDbCommand command = dataStoreService.GetDbCommandCreationService().Create(commandText);

            foreach (IDbDataParameter parameter in parameters)
            {
                command.Parameters?.Add(parameter);
            }

            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        #endregion
    }
}
