/*
 * Loads PredefinedCommentAssociation entities for a set of reference IDs by staging the IDs in a
 * local temporary table and joining that table with the association table. Every load, sync or
 * async, runs the same steps on one started data store in this order: cache the table schema once,
 * create the temporary table, insert the distinct IDs in parameterised chunks of 50, run the join
 * and read all rows, then drop the table. The temporary table name and the cached schema are
 * instance state shared by every call. If a step fails after the table exists, the table is
 * dropped best-effort and the original exception is rethrown.
 */
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentAssociationManagement.Services
{
    /// <summary>
    /// Data access service for <see cref="PredefinedCommentAssociation"/>.
    /// </summary>
    internal class PredefinedCommentAssociationListDataAccessLoadService : ILoadPredefinedCommentAssociationListDataAccessService
    {
        /// <summary>
        /// Created in the constructor from Constants.LoggerName; receives the per-step debug
        /// timings and the error entries of failed loads.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService
            _dataStoreFactoryService;

        /// <summary>
        /// Resolved once in the constructor under the same registration key that the load methods
        /// use to start their data store.
        /// </summary>
        private readonly PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService
            _schemaInformationService;

        /// <summary>
        /// Schema of the association table, null until Initialize runs; the join command reads its
        /// table name and ReferenceId column name from it, so Initialize must run before that
        /// command is built.
        /// </summary>
        private IDatabaseTable? _predefinedCommentAssociationTable;
        /// <summary>
        /// Set only inside the lock after the schema is cached, and never reset, so the schema is
        /// looked up at most once per instance under normal completion.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Dedicated lock object for Initialize, so that no outside code can lock on the same
        /// object.
        /// </summary>
        private readonly object _initializationLocker = new();
        /// <summary>
        /// The leading "#" makes this a T-SQL local temporary table, visible only to the session
        /// that created it. The GUID's dashes become underscores so the name is a plain identifier
        /// without brackets. The name is fixed per instance, so every call on this instance creates
        /// and drops a table of the same name.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPDCA_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">See <see cref="ILogFactoryService"/>.</param>
        /// <param name="dataStoreFactoryService">See <see cref="IProvideDataStoreFactoryService"/>.</param>
        /// <param name="typeResolverService">See <see cref="ITypeResolverService"/>.</param>
        public PredefinedCommentAssociationListDataAccessLoadService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ITypeResolverService typeResolverService)
        {
            // typeResolverService is checked before anything else because the schema lookup below
            // depends on it.
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ??
                                       throw new ArgumentNullException(nameof(dataStoreFactoryService));

            // The registration key selects which schema service is used; the same key starts the
            // data store in both load methods.
            _schemaInformationService = typeResolverService.Resolve<PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Loads all <see cref="PredefinedCommentAssociation"/> for the specified referenceIds.
        /// </summary>
        /// <param name="referenceIds">The Reference-IDs to load.</param>
        /// <returns>All <see cref="PredefinedCommentAssociation"/> for the specified reference IDs.</returns>
        /// <exception cref="ArgumentNullException">May happen.</exception>
        /// <exception cref="InvalidOperationException">May happen.</exception>
        /// <exception cref="ArgumentOutOfRangeException">May happen.</exception>
        /// <exception cref="Exception">May happen.</exception>
        public IEnumerable<PredefinedCommentAssociation> LoadByReferenceIds(
            IEnumerable<Guid> referenceIds)
        {
            if (referenceIds == null)
            {
                throw new ArgumentNullException(nameof(referenceIds));
            }

            // Distinct must run before the inserts because the temporary table's primary key
            // rejects a repeated ID. The array also supports the repeated Skip/Take passes and
            // supplies Length for the log.
            var referenceIdList = referenceIds.Distinct().ToArray();

            // An empty input is rejected before any database work, so no temporary table is
            // created for nothing.
            if (!referenceIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(referenceIdList));
            }

            // All commands of this call are built from and run on this one store, which keeps the
            // create, inserts, join and drop in the same session as the temporary table.
            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            // Tells the catch block whether a table exists that must be dropped; it is true only
            // between a successful create and a successful drop.
            var isTemporaryTableCreated = false;
            try
            {
                // Initialize runs inside the try, so a failing schema lookup is logged and
                // rethrown; the flag is still false then, so no drop is attempted.
                Initialize();
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Create the temporary table for IDs
                stopwatch.Start();

                // The table has to exist before the first insert. Its primary key would reject a
                // duplicate reference ID, so the input IDs are made distinct first.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(
                    GetCreateTemporaryIdTableCommand(databaseStoreService));
                // Set only after the create returned, so a failed create never triggers a drop of
                // a table that does not exist.
                isTemporaryTableCreated = true;
                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Insert all IDs into table
                stopwatch.Reset();
                stopwatch.Start();

                // Each insert command carries at most 50 parameters. For example, 120 distinct IDs
                // give chunks of 50, 50 and 20, three insert commands, and then an empty fourth
                // chunk that ends the loop.
                const int chunkSize = 50;
                bool isDataAvailable = true;
                int processedIds = 0;

                while (isDataAvailable)
                {
                    // Skip(processedIds) starts each chunk where the previous one ended; an empty
                    // chunk means every ID has been inserted.
                    var chunkPatientIds = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    // Each chunk gets its own command, so the parameter numbering restarts at 0
                    // for every chunk.
                    var insertIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsCommand);
                    processedIds += chunkPatientIds.Count;
                }
                stopwatch.Stop();
                _logger.Debug($"Insert of {referenceIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Predefined comment Association entities by temporary table
                stopwatch.Reset();
                stopwatch.Start();
                // Built only after all inserts, since the join reads the filled temporary table;
                // it also needs the schema cached by Initialize.
                var loadPredefinedCommentAssociationsByPatientIdCommand = GetLoadPredefinedCommentAssociationsByPatientIdCommand(databaseStoreService);
                var predefinedCommentAssociationsProviderService = databaseStoreService.GetEntitiesProviderService<PredefinedCommentAssociation>();
                // ToList reads every row now, before the temporary table that the query joins is
                // dropped below.
                var predefinedCommentAssociations = predefinedCommentAssociationsProviderService
                    .Get(loadPredefinedCommentAssociationsByPatientIdCommand).ToList();
                stopwatch.Stop();
                _logger.Debug($"Loading {predefinedCommentAssociations.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                //Drop temporary table
                stopwatch.Restart();
                // If this drop fails, the flag is still true, so the catch block tries the drop
                // once more through TryDropTemporaryIdTable.
                var dropTemporaryTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryTableCommand);
                // Cleared right after the drop succeeds, so a failure in the later logging does
                // not lead to a second drop of a table that is gone.
                isTemporaryTableCreated = false;
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                return predefinedCommentAssociations;
            }
            catch (Exception e)
            {
                // The error is logged before cleanup, so it is recorded even when the drop attempt
                // fails as well.
                _logger.Error(e, "Failure while loading predefined comment associations by reference ids.");
                if (isTemporaryTableCreated)
                {
                    TryDropTemporaryIdTable(databaseStoreService);
                }
                // A bare throw rethrows the original exception with its stack trace; any drop
                // failure was only logged.
                throw;
            }
        }

        /// <summary>
        /// Creates an 'ADO.NET' command for loading predefined comment associations by provided IDs.
        /// </summary>
        /// <param name="databaseStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <returns>An 'ADO.NET' command for loading predefined comment associations by provided IDs.</returns>
        /// <exception cref="ArgumentNullException">May happen.</exception>
        private IDbCommand GetLoadPredefinedCommentAssociationsByPatientIdCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            #region Load predefined comment associations by temporary table

            // The aliases qualify every column, since both joined tables are named in the same
            // query.
            var predefinedCommentAssociationAlias = "PCA";
            var patientIdsCharacteristicsTableAlias = "TMPIDS";

            // Column names are prefixed with the PCA alias, so the result holds only the
            // association's columns and not the temporary table's ID column.
            var columnNamesToUse = databaseStoreService.GetDataManipulationService<PredefinedCommentAssociation>()
                .UseAllColumns().GetColumnNames(predefinedCommentAssociationAlias);

            var commandBuilder = new StringBuilder();
            commandBuilder.Append("SELECT ");
            commandBuilder.Append($" {columnNamesToUse}");
            commandBuilder.Append($" FROM {_temporaryTableName} as {patientIdsCharacteristicsTableAlias}");
            // INNER JOIN: a reference ID with no stored association yields no row, and an ID with
            // several associations yields one row for each.
            commandBuilder.Append($" INNER JOIN [{_predefinedCommentAssociationTable.Name}] AS {predefinedCommentAssociationAlias}");
            // The resulting query has the form "SELECT PCA.... FROM #TMPPDCA_... as TMPIDS INNER
            // JOIN [table] AS PCA ON TMPIDS.ReferenceId = PCA.[column]", where the table and
            // column names come from the cached schema.
            commandBuilder.Append($" ON {patientIdsCharacteristicsTableAlias}.{nameof(TemporaryIdTable.ReferenceId)} = {predefinedCommentAssociationAlias}.{_predefinedCommentAssociationTable.Columns[nameof(PredefinedCommentAssociation.ReferenceId)].Name}");

            var queryString = commandBuilder.ToString();

            var databaseCommand = databaseStoreService.GetDbCommandCreationService().Create(queryString, CommandType.Text);
            // The command is bound to the store through AssignTransactionOrConnection before it is
            // returned, like the create command.
            databaseStoreService.AssignTransactionOrConnection(databaseCommand);

            return databaseCommand;

            #endregion
        }

        /// <summary>
        /// Creates an 'ADO.NET' command for creating the temporary ID table.
        /// </summary>
        /// <param name="dataStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <returns>An 'ADO.NET' command for creating the temporary ID table.</returns>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // The create and the primary-key statement are sent as one batch in a single command.
            var builder = new StringBuilder();
            builder.Append($"CREATE TABLE {_temporaryTableName} (");
            // A NOT NULL uniqueidentifier column named after TemporaryIdTable.ReferenceId,
            // matching the name used by the inserts and the join.
            builder.Append($" [{nameof(TemporaryIdTable.ReferenceId)}] uniqueIdentifier NOT NULL);");
            // The constraint name gets a new GUID on each call, as constraint names are shared by all
            // sessions. The primary key both speeds up the join and rejects duplicate IDs.
            builder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.ReferenceId)} ASC)");

            var deleteCommand = builder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(deleteCommand, CommandType.Text);

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Creates an 'ADO.NET' command for dropping the temporary ID table.
        /// </summary>
        /// <param name="dataStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        /// <returns>An 'ADO.NET' command for dropping the temporary ID table.</returns>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            // The drop removes the table so that the next call on this instance can create a table
            // of the same name again.
            var builder = new StringBuilder();
            builder.Append($"DROP TABLE {_temporaryTableName};");

            var deleteCommand = builder.ToString();

            var command = dataStoreService.GetDbCommandCreationService().Create(deleteCommand, CommandType.Text);
            // Bound to the store's connection and transaction, so it reaches the same session in
            // which the table was created.
            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Drops the temporary ID table after a failure, logging any error from the drop itself.
        /// </summary>
        /// <param name="dataStoreService">See <see cref="IProvideDatabaseDataStoreService"/>.</param>
        private void TryDropTemporaryIdTable(IProvideDatabaseDataStoreService dataStoreService)
        {
            // Used only in the catch blocks; swallowing the drop error keeps the caller's original
            // exception as the one rethrown.
            try
            {
                dataStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetDropTemporaryIdTableCommand(dataStoreService));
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
        /// <param name="referenceIds">
        /// The Reference-IDs to insert into the temporary ID table.
        /// </param>
        /// <returns>An 'ADO.NET' command for inserting IDs into the temporary ID table.</returns>
        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService,
            IEnumerable<Guid> referenceIds)
        {
            var commandBuilder = new StringBuilder();
            // The column is named explicitly; the rows follow as a chain of SELECT clauses built
            // in the loop below.
            commandBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.ReferenceId)}])");

            var parameters = new List<IDbDataParameter>();
            var parameterCounter = 0;

            var idSeparator = " ";
            foreach (var referenceId in referenceIds)
            {
                // Names run @ReferenceId0, @ReferenceId1 and so on, unique within one command;
                // each chunk builds a new command, so reuse across chunks does no harm.
                var parameterName = $"@{nameof(TemporaryIdTable.ReferenceId)}{parameterCounter++}";
                // Each ID is sent as a typed UniqueIdentifier input parameter rather than written
                // into the SQL text.
                var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, referenceId,
                    false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                parameters.Add(parameter);

                // This builds "INSERT ... SELECT @p0 UNION ALL SELECT @p1 ...". UNION ALL keeps
                // every row; the IDs were made distinct before.
                commandBuilder.Append($"{idSeparator} SELECT {parameterName}");
                // Only the first SELECT follows the plain space; every later one is joined with
                // UNION ALL. Three IDs give "INSERT INTO #T ([ReferenceId])  SELECT @ReferenceId0
                // UNION ALL  SELECT @ReferenceId1 UNION ALL  SELECT @ReferenceId2".
                idSeparator = " UNION ALL ";
            }

            var commandString = commandBuilder.ToString();
            var insertCommand = dataStoreService.GetDbCommandCreationService().Create(commandString, CommandType.Text);

            // Parameters are attached after the command exists, in the same order as their names
            // in the SQL text.
            foreach (var parameter in parameters)
            {
                insertCommand.Parameters?.Add(parameter);
            }

            // Bound to the store's connection and transaction, so the rows land in the temporary
            // table of this session.
            insertCommand.Connection = dataStoreService.GetDbConnection();
            insertCommand.Transaction = dataStoreService.GetDbTransaction();

            return insertCommand;
        }

        /// <summary>
        /// Caches the association table schema once per instance, with double-checked locking so
        /// concurrent first calls look it up only once.
        /// </summary>
        private void Initialize()
        {
            // Fast path: once the schema is cached, no lock is taken.
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                // A thread that waited for the lock sees the flag set by the first thread and
                // skips a second lookup.
                if (_isInitialized)
                {
                    return;
                }

                // Retrieve table schema information
                _predefinedCommentAssociationTable = _schemaInformationService[typeof(PredefinedCommentAssociation)];

                _isInitialized = true;
            }
        }

        /// <summary>
        /// Only its property name is used, through nameof, to name the temporary table's column in
        /// the create, insert and join SQL.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? ReferenceId { get; set; }
        }

        #region Async implementation

        /// <summary>
        /// Asynchronously loads all <see cref="PredefinedCommentAssociation"/> for the specified referenceIds.
        /// </summary>
        /// <param name="referenceIds">The Reference-IDs to load.</param>
        /// <param name="cancellationToken">See <see cref="CancellationToken"/>.</param>
        /// <returns>All <see cref="PredefinedCommentAssociation"/> for the specified reference IDs.</returns>
        /// <exception cref="ArgumentNullException">May happen.</exception>
        /// <exception cref="InvalidOperationException">May happen.</exception>
        /// <exception cref="ArgumentOutOfRangeException">May happen.</exception>
        /// <exception cref="OperationCanceledException">May happen.</exception>
        /// <exception cref="Exception">May happen.</exception>
        public async Task<IEnumerable<PredefinedCommentAssociation>> LoadByReferenceIdsAsync(
            IEnumerable<Guid> referenceIds,
            CancellationToken cancellationToken)
        {
            // Same validation as LoadByReferenceIds: null throws ArgumentNullException, and an
            // empty set after Distinct throws ArgumentOutOfRangeException.
            if (referenceIds == null)
            {
                throw new ArgumentNullException(nameof(referenceIds));
            }

            var referenceIdList = referenceIds.Distinct().ToArray();

            if (!referenceIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(referenceIdList));
            }

            var databaseStoreService = _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

            var isTemporaryTableCreated = false;
            try
            {
                // Schema lookup stays synchronous; only the database commands below are awaited.
                Initialize();
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                // Create the temporary table for IDs
                stopwatch.Start();
                // The cancellation token is passed to every awaited command, so cancellation can
                // stop the work between or during the steps.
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
                    var chunkPatientIds = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();
                    if (!chunkPatientIds.Any())
                    {
                        isDataAvailable = false;
                        continue;
                    }

                    var insertChunkIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService,
                        chunkPatientIds);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertChunkIdsCommand,
                        cancellationToken);
                    processedIds += chunkPatientIds.Count;
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {referenceIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Predefined comment Association entities by temporary table
                stopwatch.Reset();
                stopwatch.Start();
                var loadPredefinedCommentAssociationsByReferenceIdCommand = GetLoadPredefinedCommentAssociationsByPatientIdCommand(databaseStoreService);
                var predefinedCommentAssociationsProviderService = databaseStoreService.GetEntitiesProviderService<PredefinedCommentAssociation>();
                // The awaited result is copied into a list before the temporary table is dropped,
                // as in the sync version.
                var predefinedCommentAssociations = (await predefinedCommentAssociationsProviderService
                    .GetAsync(loadPredefinedCommentAssociationsByReferenceIdCommand, cancellationToken)).ToList();
                stopwatch.Stop();
                _logger.Debug($"Loading {predefinedCommentAssociations.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                //Drop temporary table
                stopwatch.Restart();
                var dropTemporaryTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryTableCommand,
                    cancellationToken);
                isTemporaryTableCreated = false;
                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                return predefinedCommentAssociations;
            }
            catch (Exception e)
            {
                // Cancellation also ends up here as an OperationCanceledException, so a created
                // table is dropped and the exception is rethrown.
                _logger.Error(e, "Failure while loading predefined comment associations by reference ids (async).");
                if (isTemporaryTableCreated)
                {
                    // The cleanup drop runs synchronously and without the token, so it is not
                    // skipped once the token is cancelled.
                    TryDropTemporaryIdTable(databaseStoreService);
                }
                throw;
            }
        }
        #endregion
    }
}
