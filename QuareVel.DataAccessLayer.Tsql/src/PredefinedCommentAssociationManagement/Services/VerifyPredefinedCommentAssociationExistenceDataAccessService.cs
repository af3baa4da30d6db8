/*
 * Returns which of the given predefined comment association IDs exist in the database, by staging
 * the distinct IDs in a local temporary table and joining it with the association table on
 * AssociationId. Sync and async variants run the same ordered steps on one started data store:
 * create the temporary table, insert the IDs in parameterised chunks of 50, select only the
 * matching AssociationId values, then drop the table. The temporary table name is instance state
 * reused by every call. When a step fails after the table was created, the table is dropped
 * best-effort, the failure is logged, and the original exception is rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentAssociationManagement.Services
{
    /// <summary>
    /// Data access service for <see cref="PredefinedCommentAssociation"/>.
    /// </summary>
    internal class VerifyPredefinedCommentAssociationExistenceDataAccessService : IVerifyPredefinedCommentAssociationExistenceDataAccessService
    {
        /// <summary>
        /// Created from Constants.LoggerName; receives the per-step debug timings and the errors of
        /// failed checks.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Starts the database data store that every command of a call is built from and runs on.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The "#" prefix makes a T-SQL local temporary table, visible only to the creating
        /// session; dashes become underscores to keep the name a plain identifier. The name is
        /// fixed per instance, so each call creates and drops a table of the same name.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPDCAMISIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">See <see cref="ILogFactoryService"/>.</param>
        /// <param name="dataStoreFactoryService">See <see cref="IProvideDataStoreFactoryService"/>.</param>
        public VerifyPredefinedCommentAssociationExistenceDataAccessService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService)
        {
            // logFactoryService must be non-null because the logger is created from it below; a
            // null data store factory throws on the next statement.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ??
                                       throw new ArgumentNullException(nameof(dataStoreFactoryService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Verifies the existence of predefined comment association IDs.
        /// </summary>
        /// <param name="predefinedCommentAssociationIds">The predefined comment association IDs to check the existence for.</param>
        /// <returns>The existing predefined comment association IDs.</returns>
        /// <exception cref="ArgumentNullException">May happen.</exception>
        /// <exception cref="InvalidOperationException">May happen.</exception>
        /// <exception cref="ArgumentOutOfRangeException">May happen.</exception>
        /// <exception cref="Exception">May happen.</exception>
        public IEnumerable<Guid> VerifyExistenceByAssociationId(
            IEnumerable<Guid> predefinedCommentAssociationIds)
        {
            // No separate null check: Distinct throws ArgumentNullException for a null input.
            // Distinct also keeps a repeated ID from breaking the primary key during insert.
            var idList = predefinedCommentAssociationIds.Distinct().ToArray();

            // An empty input is rejected before the data store is started or any table is created.
            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(predefinedCommentAssociationIds));
            }

            // True only between a successful create and a successful drop; the catch block drops
            // the table only while it is set.
            var isTemporaryTableCreated = false;
            // One store, and with it one session, serves the create, the inserts, the select and
            // the drop, which a session-bound temporary table requires.
            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Create the temporary table for IDs
                stopwatch.Start();

                // The create must precede the inserts. Its primary key would reject a duplicate
                // association ID, so the input IDs are made distinct first.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(
                    GetCreateTemporaryIdTableCommand(databaseStoreService));
                // Set only after the create returned, so a failed create never leads to dropping a
                // table that does not exist.
                isTemporaryTableCreated = true;
                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Insert all IDs into table
                stopwatch.Reset();
                stopwatch.Start();

                // At most 50 parameters per insert command. For example, 101 distinct IDs give
                // chunks of 50, 50 and 1, and the following empty chunk ends the loop.
                const int chunkSize = 50;
                bool isDataAvailable = true;
                int processedIds = 0;

                while (isDataAvailable)
                {
                    // Skip(processedIds) resumes where the previous chunk ended; an empty result
                    // means every ID is in the table.
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    // Each chunk builds a fresh command, so parameter names restart at @Id0 for
                    // every chunk.
                    var insertIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsCommand);
                    processedIds += chunkIds.Count;
                }
                stopwatch.Stop();
                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Load existing predefined comment association IDs by temporary table
                stopwatch.Reset();
                stopwatch.Start();
                // The schema comes from the data manipulation service inside the builder, so this
                // class needs no cached schema or initialization step.
                var loadPredefinedCommentAssociationsCommand = GetPredefinedCommentAssociationLoadCommand(databaseStoreService);
                // The simple provider maps each result row to one Guid, which fits the single
                // AssociationId column selected by the load command.
                var predefinedCommentAssociationSimpleProvider = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
                // ToList reads all rows now, before the temporary table the query joins is
                // dropped. For input {A, B, A, C} where only A and C are stored, three rows are
                // inserted and A and C come back, in no order set by the query.
                var existingFreeTextCommentIds = predefinedCommentAssociationSimpleProvider
                    .Get(loadPredefinedCommentAssociationsCommand).ToList();
                stopwatch.Stop();
                _logger.Debug($"Loading {existingFreeTextCommentIds.Count()} predefined comment Association IDs took {stopwatch.ElapsedMilliseconds:N0} ms");

                //Drop temporary table
                stopwatch.Restart();
                // If this drop fails, the flag is still true, so the catch block tries once more
                // through TryDropTemporaryIdTable.
                var dropTemporaryTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryTableCommand);
                isTemporaryTableCreated = false;
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                return existingFreeTextCommentIds;
            }
            catch (Exception e)
            {
                // Logged before cleanup, so the error is recorded even if the cleanup drop also
                // fails.
                _logger.Error(e, "Failure while loading existing predefined comment assocation IDs.");
                if (isTemporaryTableCreated)
                {
                    TryDropTemporaryIdTable(databaseStoreService);
                }
                // A bare throw keeps the original exception and stack trace; a failed cleanup drop
                // is only logged.
                throw;
            }
        }

        /// <summary>
        /// Creates an 'ADO.NET' command for loading existing predefined comment association IDs.
        /// </summary>
        /// <param name="databaseStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <returns>An 'ADO.NET' command for loading predefined comment association.</returns>
        private IDbCommand GetPredefinedCommentAssociationLoadCommand(
            IProvideDatabaseDataStoreService databaseStoreService)
        {
            // Alias for the association table; the temporary table is aliased TMPIDS in the FROM
            // clause.
            var predefinedCommentAssociationAlias = "PDCA";

            // UseColumn narrows the selected columns to AssociationId alone, giving the
            // single-value rows the Guid provider reads.
            var dataManipulationService = databaseStoreService.GetDataManipulationService<PredefinedCommentAssociation>()
                .UseColumn(p => p.AssociationId);

            // The schema supplies the table name and maps the AssociationId property to its column
            // name for the join.
            var schema = dataManipulationService.GetSchema();
            var columnNamesToUse = dataManipulationService.GetColumnNames(predefinedCommentAssociationAlias);

            var commandBuilder = new StringBuilder();
            commandBuilder.Append("SELECT ");
            commandBuilder.Append($" {columnNamesToUse}");
            // The temporary table drives the join, so only IDs that were passed in can appear in
            // the result.
            commandBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
            commandBuilder.Append(
                $" INNER JOIN [{schema.Name}] as {predefinedCommentAssociationAlias}");
            // INNER JOIN keeps only IDs found in the association table; an input ID with no stored
            // row is absent from the result.
            commandBuilder.Append(
                $" ON {predefinedCommentAssociationAlias}.{schema.GetColumnName(nameof(PredefinedCommentAssociation.AssociationId))} = TMPIDS.{nameof(TemporaryIdTable.Id)}");

            var queryString = commandBuilder.ToString();

            var databaseCommand = databaseStoreService.GetDbCommandCreationService().Create(queryString, CommandType.Text);
            // Bound to the store's connection and transaction, so the query sees the session's
            // temporary table.
            databaseCommand.Connection = databaseStoreService.GetDbConnection();
            databaseCommand.Transaction = databaseStoreService.GetDbTransaction();

            return databaseCommand;
        }

        /// <summary>
        /// Creates an 'ADO.NET' command for creating the temporary ID table.
        /// </summary>
        /// <param name="dataStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <returns>An 'ADO.NET' command for creating the temporary ID table.</returns>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // The create and the primary-key statement go to the server as one batch in a single
            // command.
            var builder = new StringBuilder();
            builder.Append($"CREATE TABLE {_temporaryTableName} (");
            // A NOT NULL uniqueidentifier column whose name, taken from TemporaryIdTable.Id,
            // matches the insert and the join.
            builder.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL);");
            // A fresh GUID in the constraint name on each call keeps the name distinct, since SQL
            // Server constraint names are not private to a session the way local temporary table
            // names are.
            builder.Append(
                $" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

            var deleteCommand = builder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(deleteCommand, CommandType.Text);

            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Creates an 'ADO.NET' command for dropping the temporary ID table.
        /// </summary>
        /// <param name="dataStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <returns>An 'ADO.NET' command for dropping the temporary ID table.</returns>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // Dropping the table frees its name for the next call on this instance, which creates
            // a table of the same name.
            var builder = new StringBuilder();
            builder.Append($"DROP TABLE {_temporaryTableName};");

            var deleteCommand = builder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(deleteCommand, CommandType.Text);
            // Bound to the same connection and transaction as the create, so the drop reaches this
            // session's table.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Drops the temporary ID table, logging instead of throwing when the drop fails.
        /// </summary>
        /// <param name="dataStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            // Called only from the catch blocks; an error here is logged and swallowed so the
            // caller gets the original exception.
            try
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(
                    GetDropTemporaryIdTableCommand(dataStoreService));
            }
            catch (Exception dropException)
            {
                _logger.Error(dropException, $"Failure while dropping temporary table \"{_temporaryTableName}\".");
            }
        }

        /// <summary>
        /// Creates an 'ADO.NET' command for inserting IDs into the temporary ID table.
        /// </summary>
        /// <param name="dataStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <param name="ids">
        /// The IDs to insert into the temporary ID table.
        /// </param>
        /// <returns>An 'ADO.NET' command for inserting IDs into the temporary ID table.</returns>
        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService,
            IEnumerable<Guid> ids)
        {
            var commandBuilder = new StringBuilder();
            // Column named explicitly; the rows are appended by the loop below as SELECT clauses.
            commandBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

            var parameters = new List<IDbDataParameter>();
            var parameterCounter = 0;

            var idSeparator = " ";
            foreach (var id in ids)
            {
                // Names run @Id0, @Id1 and so on, unique within this one command.
                var parameterName = $"@{nameof(TemporaryIdTable.Id)}{parameterCounter++}";
                var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id,
                    false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                parameters.Add(parameter);

                // UNION ALL keeps every row; the IDs were made distinct before.
                commandBuilder.Append($"{idSeparator} SELECT {parameterName}");
                // The first SELECT follows a plain space and every later one follows UNION ALL, so
                // two IDs give "INSERT INTO #T ([Id])  SELECT @Id0 UNION ALL  SELECT @Id1".
                idSeparator = " UNION ALL ";
            }

            var commandString = commandBuilder.ToString();
            var insertCommand = dataStoreService.GetDbCommandCreationService().Create(commandString, CommandType.Text);

            // Parameters are attached after the command is created, matching the names used in its
            // SQL text.
            foreach (var parameter in parameters)
            {
                insertCommand.Parameters?.Add(parameter);
            }

            insertCommand.Connection = dataStoreService.GetDbConnection();
            insertCommand.Transaction = dataStoreService.GetDbTransaction();

            return insertCommand;
        }

        /// <summary>
        /// Only its property name is used, through nameof, as the temporary table's column name in
        /// the create, insert and join SQL.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? Id { get; set; }
        }

        #region Async implementation

        /// <summary>
        /// Verifies the existence of predefined comment association IDs.
        /// </summary>
        /// <param name="predefinedCommentAssociationIds">The predefined comment association IDs to check the existence for.</param>
        /// <param name="cancellationToken">See <see cref="CancellationToken"/>.</param>
        /// <returns>The existing predefined comment association IDs.</returns>
        /// <exception cref="ArgumentNullException">May happen.</exception>
        /// <exception cref="InvalidOperationException">May happen.</exception>
        /// <exception cref="ArgumentOutOfRangeException">May happen.</exception>
        /// <exception cref="OperationCanceledException">May happen.</exception>
        /// <exception cref="Exception">May happen.</exception>
        public async Task<IEnumerable<Guid>> VerifyExistenceByAssociationIdAsync(
            IEnumerable<Guid> predefinedCommentAssociationIds, CancellationToken cancellationToken)
        {
            // Same validation as the sync method: null fails in Distinct, and an empty set after
            // Distinct throws ArgumentOutOfRangeException.
            var idList = predefinedCommentAssociationIds.Distinct().ToArray();

            if (!idList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(predefinedCommentAssociationIds));
            }

            var isTemporaryTableCreated = false;
            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Create the temporary table for IDs
                stopwatch.Start();
                // The token is passed to each awaited command, so cancellation can end the check
                // between or during steps.
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(
                    GetCreateTemporaryIdTableCommand(databaseStoreService),
                    cancellationToken);
                isTemporaryTableCreated = true;
                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Insert all IDs into table
                stopwatch.Reset();
                stopwatch.Start();

                const int chunkSize = 50;
                bool isDataAvailable = true;
                int processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertChunkIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertChunkIdsCommand,
                        cancellationToken);
                    processedIds += chunkIds.Count;
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Load existing predefined comment association IDs by temporary table
                stopwatch.Reset();
                stopwatch.Start();
                var loadPredefinedCommentAssociationsCommand = GetPredefinedCommentAssociationLoadCommand(databaseStoreService);
                var predefinedCommentAssociationSimpleProvider = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
                // Awaited and copied into a list before the drop, because the query reads the
                // temporary table.
                var existingFreeTextCommentIds = (await predefinedCommentAssociationSimpleProvider
                    .GetAsync(loadPredefinedCommentAssociationsCommand, cancellationToken)).ToList();
                stopwatch.Stop();
                _logger.Debug($"Loading {existingFreeTextCommentIds.Count()} predefined comment Association IDs took {stopwatch.ElapsedMilliseconds:N0} ms");

                //Drop temporary table
                stopwatch.Restart();
                var dropTemporaryTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryTableCommand,
                    cancellationToken);
                isTemporaryTableCreated = false;
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                return existingFreeTextCommentIds;
            }
            catch (Exception e)
            {
                // Cancellation is caught here too; a created table is then dropped synchronously
                // without the token, and the exception is rethrown.
                _logger.Error(e, "Failure while loading existing predefined comment assocation IDs.");
                if (isTemporaryTableCreated)
                {
                    TryDropTemporaryIdTable(databaseStoreService);
                }
                throw;
            }
        }
        #endregion
    }
}
