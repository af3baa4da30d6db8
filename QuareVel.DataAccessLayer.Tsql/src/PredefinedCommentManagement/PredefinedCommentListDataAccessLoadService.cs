/*
 * Loads predefined comments from the T-SQL data store, each request in a blocking and an awaitable
 * variant. One request returns all comments, or only active ones; the other returns those matching
 * a given set of IDs. The ID lookup uses a session-local temporary table: it is created, filled
 * with the distinct IDs in parameterised chunks of 50, inner joined to the predefined comment
 * table to read the rows, and dropped. Initialize caches the comment table's schema once per
 * instance under a lock and must run before any SQL that names that table. On the ID path a
 * failure triggers a best-effort drop of the temporary table; failures on every path are logged
 * and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;

namespace QuareVel.DataAccessLayer.Tsql.PredefinedCommentManagement
{
    internal class PredefinedCommentListDataAccessLoadService : ILoadPredefinedCommentListDataAccessService
    {
        /// <summary>
        /// Holds no data. Its property exists only so that nameof gives one column name for the
        /// temporary table, which keeps the create, insert and join statements in agreement.
        /// </summary>
        private static class TemporaryIdTable
        {
            #region Properties

            public static Guid? PredefinedCommentId { get; set; }

            #endregion
        }

        #region Fields

        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Guards the one-time schema load in Initialize when several threads use the same
        /// instance.
        /// </summary>
        private readonly object _initializationLocker = new();

        private readonly ILogger _logger;

        private readonly IProvideSchemaInformationService _schemaInformationService;

        /// <summary>
        /// The # prefix makes this a SQL Server local temporary table, visible only to the session
        /// that created it. The name is built once per instance from a new GUID with dashes
        /// replaced by underscores. Every ID load on this instance therefore creates and drops a
        /// table of the same name.
        /// </summary>
        private readonly string _temporaryTableName = $"#TMPPDC_{Guid.NewGuid().ToString().Replace("-", "_")}";

        /// <summary>
        /// Schema of the predefined comment table. It is set by Initialize and is null until then.
        /// </summary>
        private IDatabaseTable _predefinedCommentTable;

        /// <summary>
        /// Set only inside the lock in Initialize, after _predefinedCommentTable has been assigned.
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The type resolver is used only here, to obtain the schema service, and is not kept.
        /// </summary>
        public PredefinedCommentListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService)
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

            // The schema service is resolved for the same data store configuration that the load
            // methods start. Table and column names therefore come from the database the commands
            // run against.
            _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion

        #region Methods

        public IEnumerable<PredefinedComment> LoadPredefinedComments(bool loadActiveCommentsOnly)
        {
            // Started outside the try block, so a failure to start the data store is not logged by
            // this method.
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();

                var loadCommand = GetLoadPredefinedCommentsCommand(databaseStoreService, loadActiveCommentsOnly);

                var entitiesService = databaseStoreService.GetEntitiesProviderService<PredefinedComment>();
                // The sequence from the entities provider is returned as it comes. Unlike the ID
                // overloads, this method does not call ToList on it.
                var result = entitiesService.Get(loadCommand);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading all predefined comments.");
                throw;
            }
        }

        public async Task<IEnumerable<PredefinedComment>> LoadPredefinedCommentsAsync(bool loadActiveCommentsOnly, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            try
            {
                Initialize();

                var loadCommand = GetLoadPredefinedCommentsCommand(databaseStoreService, loadActiveCommentsOnly);

                var entitiesService = databaseStoreService.GetEntitiesProviderService<PredefinedComment>();
                var result = await entitiesService.GetAsync(loadCommand, cancellationToken);

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while loading all predefined comments async.");
                throw;
            }
        }

        /// <summary>
        /// Loads the comments whose IDs are given. IDs with no matching row are left out silently.
        /// The query has no ORDER BY, so the result order is not tied to the input order.
        /// </summary>
        public IEnumerable<PredefinedComment> LoadPredefinedComments(IEnumerable<Guid> predefinedCommentIds)
        {
            if (predefinedCommentIds == null)
            {
                throw new ArgumentNullException(nameof(predefinedCommentIds));
            }

            // Duplicates are removed first. For input {A, A, B}, only A and B are written to the
            // temporary table.
            var predefinedCommentIdList = predefinedCommentIds.Distinct().ToArray();

            // Only an empty input sequence can end up empty here. It throws with the name
            // predefinedCommentIdList rather than the parameter name.
            if (!predefinedCommentIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(predefinedCommentIdList));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<PredefinedComment> predefinedComments;

            try
            {
                Initialize();

                var stopwatch = new Stopwatch();
                stopwatch.Start();

                stopwatch.Start();
                // The create, insert, select and drop commands all take their connection from this
                // one data store service. A local temporary table needs this, because no other
                // session can see it.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();

                stopwatch.Start();

                // Worked example: 120 distinct IDs give Skip/Take chunks of 50, 50 and 20. The
                // fourth pass gets an empty chunk and ends the loop, so three INSERT commands are
                // sent, each with at most 50 parameters.
                var chunkSize = 50;

                var isDataAvailable = true;

                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkPredefinedCommentIds = predefinedCommentIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkPredefinedCommentIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPredefinedCommentIds);

                        // The value returned by ExecuteScalar is discarded; the statement runs
                        // only for its insert.
                        databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

                        // The counter advances by the real chunk size. After the shorter last
                        // chunk, the next Skip lands past the end and yields the empty chunk that
                        // stops the loop.
                        processedIds += chunkPredefinedCommentIds.Count;
                    }
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {predefinedCommentIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();

                stopwatch.Start();

                var selectCommand = GetLoadPredefinedCommentsByIdsCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<PredefinedComment>();
                // ToList reads every row before the temporary table is dropped below.
                predefinedComments = entitiesService.Get(selectCommand).ToList();

                stopwatch.Stop();
                // The logged count is the number of rows returned. It is lower than the number of
                // IDs inserted when some IDs have no comment.
                _logger.Debug($"Loading {predefinedComments.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                // The drop runs here when everything before it succeeded. After an exception the
                // catch block drops the table, so the next call on the same instance can create
                // the same name again.
                databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);

                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while loading predefined comments.");
                // TryDropTemporaryIdTable catches and logs its own failure, so throw rethrows the
                // original exception. If the failure happened before the table existed, the drop
                // attempt fails and is only logged.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return predefinedComments;
        }

        /// <summary>
        /// Follows the same steps as the blocking ID overload, awaiting each database call and
        /// passing the cancellation token to it.
        /// </summary>
        public async Task<IEnumerable<PredefinedComment>> LoadPredefinedCommentsAsync(IEnumerable<Guid> predefinedCommentIds, CancellationToken cancellationToken)
        {
            if (predefinedCommentIds == null)
            {
                throw new ArgumentNullException(nameof(predefinedCommentIds));
            }

            var predefinedCommentIdList = predefinedCommentIds.Distinct().ToArray();

            if (!predefinedCommentIdList.Any())
            {
                throw new ArgumentOutOfRangeException(nameof(predefinedCommentIdList));
            }

            var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

            IEnumerable<PredefinedComment> predefinedComments;

            try
            {
                Initialize();

                var stopwatch = new Stopwatch();
                stopwatch.Start();


                stopwatch.Start();
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

                stopwatch.Stop();
                _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();


                stopwatch.Start();

                var chunkSize = 50;

                var isDataAvailable = true;

                var processedIds = 0;

                while (isDataAvailable)
                {
                    var chunkPredefinedCommentIds = predefinedCommentIdList.Skip(processedIds).Take(chunkSize).ToList();

                    if (!chunkPredefinedCommentIds.Any())
                    {
                        isDataAvailable = false;
                    }
                    else
                    {
                        var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPredefinedCommentIds);

                        await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                        processedIds += chunkPredefinedCommentIds.Count;
                    }
                }

                stopwatch.Stop();
                _logger.Debug($"Insert of {predefinedCommentIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Reset();


                stopwatch.Start();

                var selectCommand = GetLoadPredefinedCommentsByIdsCommand(databaseStoreService);
                var entitiesService = databaseStoreService.GetEntitiesProviderService<PredefinedComment>();
                // The awaited sequence is materialised with ToList before the drop, as in the
                // blocking overload.
                predefinedComments = (await entitiesService.GetAsync(selectCommand, cancellationToken)).ToList();

                stopwatch.Stop();
                _logger.Debug($"Loading {predefinedComments.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

                stopwatch.Restart();

                var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);

                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while loading predefined comments (async).");
                // The cleanup drop runs synchronously and without the cancellation token, so it is
                // still attempted after cancellation.
                TryDropTemporaryIdTable(databaseStoreService);
                throw;
            }

            return predefinedComments;
        }

        /// <summary>
        /// Builds a SELECT over all mapped columns through the data manipulation service. With
        /// loadActiveCommentsOnly false no IsActive condition is added, and every comment is
        /// returned.
        /// </summary>
        private IDbCommand GetLoadPredefinedCommentsCommand(IProvideDatabaseDataStoreService databaseStoreService, bool loadActiveCommentsOnly)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var dataManipulationService = databaseStoreService
                .GetDataManipulationService<PredefinedComment>()
                .UseAllColumns();

            if (loadActiveCommentsOnly)
            {
                dataManipulationService.WhereColumnValue(pdc => pdc.IsActive, true);
            }

            var selectCommand = dataManipulationService.GetSelectCommand(databaseStoreService);

            return selectCommand;
        }

        /// <summary>
        /// Builds the ID join. The temporary table (alias TMPIDS) is inner joined to the predefined
        /// comment table (alias PC) on PredefinedCommentId equal to the Id column, so only IDs
        /// present in both come back. Column names in the select list carry the PC alias. This
        /// reads _predefinedCommentTable, so Initialize must have run.
        /// </summary>
        private IDbCommand GetLoadPredefinedCommentsByIdsCommand(IProvideDatabaseDataStoreService databaseStoreService)
        {
            if (databaseStoreService == null)
            {
                throw new ArgumentNullException(nameof(databaseStoreService));
            }

            var tableNameAlias = "PC";
            var temporaryTableNameAlias = "TMPIDS";

            var fieldList = databaseStoreService
                .GetDataManipulationService<PredefinedComment>()
                .UseAllColumns()
                .GetColumnNames(tableNameAlias);

            var sqlCommandTextBuilder = new StringBuilder();

            sqlCommandTextBuilder.Append("SELECT ");
            sqlCommandTextBuilder.Append($" {fieldList}");
            sqlCommandTextBuilder.Append($" FROM {_temporaryTableName} as {temporaryTableNameAlias}");
            sqlCommandTextBuilder.Append($" INNER JOIN [{_predefinedCommentTable.Name}] AS {tableNameAlias}");
            // The Id column is looked up in the schema by property name, so the SQL uses the
            // database column name even when it differs from the property.
            sqlCommandTextBuilder.Append($" ON {temporaryTableNameAlias}.{nameof(TemporaryIdTable.PredefinedCommentId)} = {tableNameAlias}.{_predefinedCommentTable.Columns[nameof(PredefinedComment.Id)].Name}");

            var sqlCommandText = sqlCommandTextBuilder.ToString();

            var selectCommand = databaseStoreService
                .GetDbCommandCreationService()
                .Create(sqlCommandText);

            databaseStoreService.AssignTransactionOrConnection(selectCommand);

            return selectCommand;
        }

        /// <summary>
        /// Built afresh on each call. Because the name comes from the per-instance field, the
        /// create fails if a table of that name still exists in the session.
        /// </summary>
        private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sqlCommandTextBuilder = new StringBuilder();

            // Both statements run in one batch. The primary key would make a repeated ID fail the
            // insert with a key violation, so the input IDs are made distinct first.
            sqlCommandTextBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
            sqlCommandTextBuilder.Append($" [{nameof(TemporaryIdTable.PredefinedCommentId)}] uniqueIdentifier NOT NULL);");
            // The N format gives 32 hex digits with no dashes. Each create therefore gets its own
            // constraint name.
            sqlCommandTextBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PredefinedCommentId)} ASC)");

            var sqlCommandText = sqlCommandTextBuilder.ToString();

            var selectCommand = dataStoreService
                                .GetDbCommandCreationService()
                                .Create(sqlCommandText);

            dataStoreService.AssignTransactionOrConnection(selectCommand);

            return selectCommand;
        }

        /// <summary>
        /// Best-effort cleanup used only from the catch blocks. It never throws and logs a drop
        /// failure instead.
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

        private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
        {
            var sqlCommandTextBuilder = new StringBuilder();

            sqlCommandTextBuilder.Append($"DROP TABLE {_temporaryTableName};");

            var sqlCommandText = sqlCommandTextBuilder.ToString();

            var selectCommand = dataStoreService
                .GetDbCommandCreationService()
                .Create(sqlCommandText);

            // Binds the drop to the data store's connection and current transaction, so it runs in
            // the session that created the table.
            selectCommand.Connection = dataStoreService.GetDbConnection();
            selectCommand.Transaction = dataStoreService.GetDbTransaction();

            return selectCommand;
        }

        private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(
            IProvideDatabaseDataStoreService dataStoreService,
            IEnumerable<Guid> predefinedCommentIds)
        {
            var sqlCommandTextBuilder = new StringBuilder();

            sqlCommandTextBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PredefinedCommentId)}])");

            var parameters = new List<IDbDataParameter>();

            var i = 0;
            // The first SELECT must not be preceded by UNION ALL. The separator switches to it
            // only after the first ID has been appended.
            var separator = " ";

            foreach (var predefinedCommentId in predefinedCommentIds)
            {
                var unionCommandParameterName = $"@{nameof(TemporaryIdTable.PredefinedCommentId)}{i++}";

                var unionCommandParameter = dataStoreService.GetDbCommandParameterService().Create(unionCommandParameterName, predefinedCommentId, false,
                    DatabaseColumnType.UniqueIdentifier);

                parameters.Add(unionCommandParameter);

                sqlCommandTextBuilder.Append($"{separator} SELECT {unionCommandParameterName}");
                separator = " UNION ALL ";
            }

            var sqlCommandText = sqlCommandTextBuilder.ToString();

            var command = dataStoreService
                .GetDbCommandCreationService()
                .Create(sqlCommandText);

            foreach (var parameter in parameters)
            {
                command.Parameters?.Add(parameter);
            }

            command.Connection = dataStoreService.GetDbConnection();
            command.Transaction = dataStoreService.GetDbTransaction();

            return command;
        }

        /// <summary>
        /// Double-checked lock. The first check avoids the lock once the schema is cached. The
        /// second stops a thread that waited on the lock from loading the schema again. The table
        /// is assigned before the flag is set, so a thread that sees the flag finds the table
        /// ready.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized)
            {
                return;
            }

            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                _predefinedCommentTable = _schemaInformationService[typeof(PredefinedComment)];

                _isInitialized = true;
            }
        }

        #endregion
    }
}
