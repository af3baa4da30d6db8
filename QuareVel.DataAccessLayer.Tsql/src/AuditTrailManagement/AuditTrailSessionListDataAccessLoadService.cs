/*
 * Reads audit trail sessions from the audit trail data store in three ways: all sessions with the
 * newest first, a chosen set by id, or whether one id exists. Every public method gets a started
 * database data store service, calls Initialize to look up the session table schema once per
 * instance, and builds T-SQL text from that schema's table and column names. Loading by ids goes
 * through a per-instance local temporary table. The table is created, filled with the distinct ids
 * in batches of 50, joined with the session table, and then dropped. Each public method logs a
 * failure and rethrows it.
 */
using System.Data;
using System.Diagnostics;
using System.Text;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.AuditTrailManagement
{
    internal class AuditTrailSessionListDataAccessLoadService : ILoadAuditTrailSessionListDataAccessService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IProvideSchemaInformationService _schemaInformationService;
        private readonly IProvideStringExtensionsService _stringService;
        /// <summary>
        /// Built once per instance from a new Guid whose hyphens become underscores, so the name is
        /// a valid unquoted identifier. The # prefix makes it a SQL Server local temporary table,
        /// which exists only in the session that created it. Every call on this instance reuses the
        /// name.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";
        /// <summary>
        /// Schema of the session table. It supplies the table name and the real column name for
        /// each property. It stays null until Initialize succeeds, and every command builder that
        /// reads it throws InvalidOperationException while it is null.
        /// </summary>
        private PATH.Database.Contracts.Model.Schema.Column.IDatabaseTable _auditTrailSessionTable;
        /// <summary>
        /// Together with _initializationLocker, this drives Initialize's double-checked lock, so
        /// the schema lookup happens once per instance.
        /// </summary>
        private bool _isInitialized;
        private readonly object _initializationLocker = new object();

        /// <summary>
        /// typeResolverService and logFactoryService are used only here, so they are checked and
        /// then dropped. The schema service is resolved under the same data store key that every
        /// public method passes to GetStarted.
        /// </summary>
        public AuditTrailSessionListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService, IProvideStringExtensionsService stringService)
        {
            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
            _stringService = stringService;
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public IEnumerable<AuditTrailSession> LoadAuditTrailSessions()
        {
            // Fetched before the try, so a failure to get the data store propagates without this
            // method's error log.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

            try
            {
                // Has to run before the command is built, because GetLoadAuditTrailSessionsCommand
                // throws while the schema is not loaded.
                Initialize();

                var getByIdCommand = GetLoadAuditTrailSessionsCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<AuditTrailSession>();
                var sessions = entitiesService.Get(getByIdCommand);

                return sessions;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all AuditTrailSessions.");

                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as LoadAuditTrailSessions, but reads the rows through GetAsync so
        /// that the cancellation token reaches the query.
        /// </summary>
        public async Task<IEnumerable<AuditTrailSession>> LoadAuditTrailSessionsAsync(CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

            try
            {
                Initialize();

                var getByIdCommand = GetLoadAuditTrailSessionsCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<AuditTrailSession>();
                var sessions = await entitiesService.GetAsync(getByIdCommand, cancellationToken);

                return sessions;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading all AuditTrailSessions async.");

                throw;
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null and ArgumentOutOfRangeException for an empty list.
        /// The ids are written into a temporary table and then joined with the session table.
        /// Id is the table's primary key, so the ids are made distinct before they are inserted.
        /// </summary>
        public IEnumerable<AuditTrailSession> LoadAuditTrailSessionsBySessionIds(IEnumerable<Guid> sessionIds)
        {
            if (sessionIds == null)
            {
                throw new ArgumentNullException(nameof(sessionIds));
            }

            var idList = sessionIds.Distinct().ToArray();

            if (idList.Any() == false)
            {
                throw new ArgumentOutOfRangeException(nameof(sessionIds));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
            IEnumerable<AuditTrailSession> sessions;

            try
            {
                Initialize();

                var stopwatch = new Stopwatch();

                stopwatch.Start();

                // Create temporary table.

                stopwatch.Start();

                // Sends one batch that creates the table and adds its primary key; see
                // GetCreateTemporaryIdTableCommand.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Insert ids into temporary table.

                stopwatch.Reset();
                stopwatch.Start();

                // Ids are inserted 50 per command, with each id as its own parameter. For 120 ids
                // the loop sends chunks of 50, 50 and 20. The fourth Skip/Take then returns
                // nothing and ends the loop, so three INSERT commands run.
                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;

                        continue;
                    }

                    // Each chunk is a separate command, so parameter names restart at Id0 without
                    // clashing with the previous chunk.
                    var insertIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);

                    // Execute the insert command.

                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsCommand);

                    // Advancing by the real chunk size makes the last, shorter chunk end exactly
                    // at idList.Length.
                    processedIds += chunkIds.Count;
                }

                stopwatch.Stop();

                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Load the sessions.

                stopwatch.Reset();
                stopwatch.Start();

                var getByIdCommand = GetLoadAuditTrailSessionsBySessionIdsCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<AuditTrailSession>();
                // ToList reads every row while the temporary table still exists, since the table
                // is dropped right after.
                sessions = entitiesService.Get(getByIdCommand).ToList();

                stopwatch.Stop();

                _logger.Debug($"Loading {sessions.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Drop temporary table.

                stopwatch.Restart();

                var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                // When an earlier step throws, the catch below drops the table instead.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryIdTableCommand);

                stopwatch.Stop();

                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading AuditTrailSessions.");
                // Attempts the drop and only logs any error from it, so the original exception is
                // still the one rethrown to the caller.
                TryDropTemporaryIdTable(databaseStoreService);

                throw;
            }

            return sessions;
        }

        /// <summary>
        /// Works like the synchronous overload, except that cleanup runs in finally and only after
        /// the table was created. A cancellation is also logged at Debug level instead of as an
        /// error.
        /// </summary>
        public async Task<IEnumerable<AuditTrailSession>> LoadAuditTrailSessionsBySessionIdsAsync(IEnumerable<Guid> sessionIds, CancellationToken cancellationToken)
        {
            if (sessionIds == null)
            {
                throw new ArgumentNullException(nameof(sessionIds));
            }

            var idList = sessionIds.Distinct().ToArray();

            if (idList.Any() == false)
            {
                throw new ArgumentOutOfRangeException(nameof(sessionIds));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
            // Set to true only after CREATE TABLE succeeds. The finally block drops the table only
            // when this is true, so a failed create is never followed by a DROP.
            var tempTableCreated = false;
            var stopwatch = new Stopwatch();
            IEnumerable<AuditTrailSession> sessions = null;

            try
            {
                Initialize();

                stopwatch.Start();

                // Create temporary table.

                stopwatch.Start();

                await databaseStoreService
                    .GetDbCommandExecutionService()
                    .ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

                stopwatch.Stop();

                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Mark the successful processing for the cleanup.

                tempTableCreated = true;

                // Insert ids into temporary table.

                stopwatch.Reset();
                stopwatch.Start();

                var chunkSize = 50;
                var isDataAvailable = true;
                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkIds.Any())
                    {
                        isDataAvailable = false;

                        continue;
                    }

                    var insertIdsCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);

                    // Execute the insert command.

                    await databaseStoreService
                        .GetDbCommandExecutionService()
                        .ExecuteScalarAsync(insertIdsCommand, cancellationToken);

                    processedIds += chunkIds.Count;
                }

                stopwatch.Stop();

                _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                // Load the sessions.

                stopwatch.Reset();
                stopwatch.Start();

                var getByIdCommand = GetLoadAuditTrailSessionsBySessionIdsCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<AuditTrailSession>();
                // ToList materializes the rows before finally drops the temporary table.
                sessions = (await entitiesService.GetAsync(getByIdCommand, cancellationToken)).ToList();

                stopwatch.Stop();

                _logger.Debug($"Loading {sessions.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (OperationCanceledException exception)
            {
                // This clause must come before the general catch, because C# rejects a specific
                // catch that follows a catch for Exception.
                _logger.Debug(exception, $"{nameof(LoadAuditTrailSessionsBySessionIdsAsync)} canceled");

                throw;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while loading AuditTrailSessions async.");

                throw;
            }
            finally
            {
                if (tempTableCreated)
                {
                    // Drop the table with CancellationToken.None,
                    // because it is possible that the cancellationToken is cancelled.

                    stopwatch.Restart();

                    var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);

                    var cancellationTokenForDropTable = cancellationToken;

                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationTokenForDropTable = CancellationToken.None;
                    }

                    await databaseStoreService
                        .GetDbCommandExecutionService()
                        .ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationTokenForDropTable);

                    stopwatch.Stop();

                    _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
                }
            }

            return sessions;
        }

        /// <summary>
        /// Counts the rows in the session table whose Id column equals sessionId and returns true
        /// when the count is above zero.
        /// </summary>
        public bool DoesSessionExist(Guid sessionId)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

            try
            {
                Initialize();

                var command = GetDoesSessionExistCommand(databaseStoreService, sessionId);
                var commandService = databaseStoreService.GetDbCommandExecutionService();

                // ExecuteScalar's object result is cast to int?, and a null result is treated as
                // 0, which gives false.
                var result = (int?)commandService.ExecuteScalar(command) ?? 0;
                var exists = result > 0;

                return exists;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while executing DoesSessionExist.");

                throw;
            }
        }

        /// <summary>
        /// Async counterpart of DoesSessionExist. Here the null fallback to 0 is applied to the
        /// awaited scalar before the cast.
        /// </summary>
        public async Task<bool> DoesSessionExistAsync(Guid sessionId, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

            try
            {
                Initialize();

                var command = GetDoesSessionExistCommand(databaseStoreService, sessionId);
                var commandService = databaseStoreService.GetDbCommandExecutionService();

                var result = (int?)(await commandService.ExecuteScalarAsync(command, cancellationToken) ?? 0);
                var exists = result > 0;

                return exists;
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while executing DoesSessionExist async.");

                throw;
            }
        }

        /// <summary>
        /// Selects every column that the data manipulation service lists for AuditTrailSession,
        /// each prefixed with the SESSION alias. Rows are ordered by the schema's Timestamp column
        /// in descending order, so the newest session comes first. Table and column names come from
        /// the schema loaded by Initialize rather than from property names.
        /// </summary>
        private IDbCommand GetLoadAuditTrailSessionsCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (_auditTrailSessionTable == null)
            {
                throw new InvalidOperationException($"{nameof(_auditTrailSessionTable)} is undefined");
            }

            const string sessionTableAlias = "SESSION";

            var columnNames = databaseStoreService
                .GetDataManipulationService<AuditTrailSession>()
                .UseAllColumns()
                .GetColumnNames(sessionTableAlias);

            var commandStringBuilder = new StringBuilder();

            commandStringBuilder.Append("SELECT ");
            commandStringBuilder.Append($" {columnNames}");
            commandStringBuilder.Append($" FROM [{_auditTrailSessionTable.Name}] as {sessionTableAlias}");
            commandStringBuilder.Append($" ORDER BY [{_auditTrailSessionTable.Columns[nameof(AuditTrailSession.Timestamp)].Name}] DESC");

            var commandString = commandStringBuilder.ToString();

            var command = databaseStoreService.GetDbCommandCreationService().Create(commandString, CommandType.Text);

            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Inner-joins the temporary id table with the session table on Id. Only sessions whose id
        /// was inserted are returned, and an id with no matching session produces no row. The
        /// temporary column is named by nameof(TemporaryIdTable.Id), while the session column name
        /// comes from the schema.
        /// </summary>
        private IDbCommand GetLoadAuditTrailSessionsBySessionIdsCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (_auditTrailSessionTable == null)
            {
                throw new InvalidOperationException($"{nameof(_auditTrailSessionTable)} is undefined");
            }

            const string sessionTableAlias = "SESSION";
            const string temporaryIdTableAlias = "TMPIDS";

            var columnNames = databaseStoreService
                .GetDataManipulationService<AuditTrailSession>()
                .UseAllColumns()
                .GetColumnNames(sessionTableAlias);

            var commandStringBuilder = new StringBuilder();

            commandStringBuilder.Append("SELECT ");
            commandStringBuilder.Append($" {columnNames}");
            commandStringBuilder.Append($" FROM {_temporaryTableName} as {temporaryIdTableAlias}");
            commandStringBuilder.Append($" INNER JOIN [{_auditTrailSessionTable.Name}] as {sessionTableAlias}");
            commandStringBuilder.Append($" ON {temporaryIdTableAlias}.{nameof(TemporaryIdTable.Id)} = {sessionTableAlias}.{_auditTrailSessionTable.Columns[nameof(AuditTrailSession.Id)].Name}");

            var commandString = commandStringBuilder.ToString();

            var command = databaseStoreService.GetDbCommandCreationService().Create(commandString, CommandType.Text);

            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Checks its inputs in this order: the schema is loaded, the data store is present, and
        /// sessionId is not Guid.Empty, which is reported as ArgumentNullException. The id travels
        /// as a command parameter, not as text in the SQL.
        /// </summary>
        private IDbCommand GetDoesSessionExistCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid sessionId)
        {
            if (_auditTrailSessionTable == null)
            {
                throw new InvalidOperationException($"{nameof(_auditTrailSessionTable)} is undefined");
            }

            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            if (sessionId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(sessionId));
            }

            var parameterPrefix = "WHERE";

            // The requested parameter name is WHERE followed by the Id column's schema name, for
            // example WHEREId for a column named Id. The SQL text uses idParameter.ParameterName,
            // so it matches whatever name the parameter service produced.
            var idParameter = databaseStoreService.GetDbCommandParameterService().Create($"{parameterPrefix}{_auditTrailSessionTable.Columns[nameof(AuditTrailSession.Id)].Name}", sessionId);

            const string sessionTableAlias = "SESSION";

            var commandStringBuilder = new StringBuilder();

            commandStringBuilder.Append(" SELECT count(*)");
            commandStringBuilder.Append($" FROM [{_auditTrailSessionTable.Name}] as {sessionTableAlias}");

            const string whereClauseKeyWord = "WHERE";

            commandStringBuilder.Append($" {whereClauseKeyWord} {sessionTableAlias}.{_auditTrailSessionTable.Columns[nameof(AuditTrailSession.Id)].Name} = {idParameter.ParameterName}");

            var commandString = _stringService.TrimWhiteSpaces(commandStringBuilder.ToString());

            var command = databaseStoreService.GetDbCommandCreationService().Create(commandString, CommandType.Text);

            command.Parameters?.Add(idParameter);

            databaseStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Builds one batch: CREATE TABLE with a single non-null uniqueidentifier column named Id,
        /// then ALTER TABLE to add the primary key on that column.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var createTableStatementBuilder = new StringBuilder();

            createTableStatementBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            createTableStatementBuilder.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL");
            createTableStatementBuilder.Append($");");
            // The primary key constraint name gets a new Guid on each call, so it is unique in tempdb.
            createTableStatementBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

            var createTableCommandSql = createTableStatementBuilder.ToString();

            var command = dataStoreService
                .GetDbCommandCreationService()
                .Create(createTableCommandSql, CommandType.Text);

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Called only from the synchronous overload's catch block. It catches and logs its own
        /// failure, so it never replaces the exception being rethrown there.
        /// </summary>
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
        /// A plain DROP TABLE with no existence check, so it errors if the table was never created.
        /// The synchronous path absorbs that through TryDropTemporaryIdTable, and the async path
        /// avoids it with tempTableCreated.
        /// </summary>
        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var dropTableStatementBuilder = new StringBuilder();

            dropTableStatementBuilder.Append($"DROP TABLE {_temporaryTableName};");

            var dropTableCommandSql = dropTableStatementBuilder.ToString();

            var command = dataStoreService
                .GetDbCommandCreationService()
                .Create(dropTableCommandSql, CommandType.Text);

            dataStoreService.AssignTransactionOrConnection(command);

            return command;
        }

        /// <summary>
        /// Produces INSERT INTO the temp table (Id) followed by SELECT ParameterChar+Id0 UNION ALL
        /// SELECT ParameterChar+Id1 and so on, with one parameter per id. A chunk of three ids
        /// becomes three SELECTs joined by two UNION ALLs. The separator starts as a space and
        /// switches to UNION ALL after the first id.
        /// </summary>
        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
        {
            #region Command statement

            var insertStatementBuilder = new StringBuilder();

            insertStatementBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

            var parameters = new List<IDataParameter>();
            var index = 0;

            string separator = " ";

            foreach (var id in ids)
            {
                var parameterName = DependencyRegistrationDataAccessServiceTsql.ParameterChar + $"{nameof(TemporaryIdTable.Id)}{index++}";
                var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id);

                parameters.Add(parameter);

                insertStatementBuilder.Append($"{separator} SELECT {parameterName}");

                separator = " UNION ALL ";
            }

            var createTableCommandSql = insertStatementBuilder.ToString();

            var command = dataStoreService
                .GetDbCommandCreationService()
                .Create(createTableCommandSql, CommandType.Text);

            foreach (var parameter in parameters)
            {
                command.Parameters?.Add(parameter);
            }

            dataStoreService.AssignTransactionOrConnection(command);

            #endregion

            return command;
        }

        /// <summary>
        /// The unlocked test skips the lock once the schema is loaded. The second test, made under
        /// the lock, stops two threads that both saw false from loading it twice. _isInitialized is
        /// set only after the table is assigned, so a failing lookup leaves it false and the next
        /// call tries again.
        /// </summary>
        private void Initialize()
        {
            // ReSharper disable once InvertIf

            if (_isInitialized == false)
            {
                lock (_initializationLocker)
                {
                    if (_isInitialized == false)
                    {
                        _auditTrailSessionTable = _schemaInformationService[typeof(AuditTrailSession)];

                        _isInitialized = true;
                    }
                }
            }
        }

        /// <summary>
        /// Exists only to supply the name Id through nameof for the temporary table's column and
        /// parameters. The property's value is neither read nor written in this class.
        /// </summary>
        private static class TemporaryIdTable
        {
            public static Guid? Id { get; set; }
        }
    }
}
