/*
 * Loads free-text comments from one T-SQL data store, either every row or only those whose
 * ReferenceId is in a caller-supplied list. The by-ids path has four steps. It creates a
 * session-local temporary table, fills it with the ids in parameterised chunks of 50, joins it
 * against the comment table and then drops it. Every public method starts a data store from the
 * factory under the same registration key and calls Initialize, which caches the comment table's
 * schema. The by-ids SQL depends on that cached schema. Failures are logged and rethrown, and the
 * by-ids paths also try to drop the temporary table.
 */
namespace QuareVel.DataAccessLayer.Tsql.FreeTextCommentManagement.Services;

using System.Data;
using System.Diagnostics;
using System.Text;
using AdoNetCore.Contracts.Services.DataStore;
using AdoNetCore.Contracts.Services.Entities;
using Contracts.FreeTextCommentManagement.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using IoC.Contracts.Services;
using Logger.Contracts.Services;
using QuareVel.CommentManagement.Model;
using DataStore.Contracts.Services;

/// <summary>
/// Holds no per-call state besides the cached schema and one temporary table name shared by every
/// by-ids load on this instance.
/// </summary>
internal class FreeTextCommentListDataAccessLoadService : Contracts.FreeTextCommentManagement.Services.ILoadFreeTextCommentListDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    /// <summary>
    /// Schema of the table mapped to FreeTextComment; stays null until Initialize runs and supplies
    /// the real table and column names for the join query.
    /// </summary>
    private IDatabaseTable? _freeTextCommentTable;
    /// <summary>
    /// Read before taking the lock in Initialize so calls after the first skip locking entirely.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new();
    /// <summary>
    /// The leading # makes this a SQL Server local temporary table, visible only to the session
    /// that created it. The Guid with hyphens swapped for underscores keeps the name a plain
    /// identifier. The name is fixed for the instance's lifetime, so within one session a table
    /// left undropped would make the next CREATE TABLE fail.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPFTC_{Guid.NewGuid().ToString().Replace("-", "_")}";

    /// <summary>
    /// The type resolver is only used here, to fetch the schema service registered under the same
    /// key that the load methods use for their data store.
    /// </summary>
    public FreeTextCommentListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService)
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }

        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        this._schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>Load all freetext comments.</summary>
    /// <returns>Returns list of freetext comments.</returns>
    public IEnumerable<FreeTextComment> LoadFreeTextComments()
    {
        // The store is obtained outside the try, so a failure to start it is neither logged here
        // nor followed by any cleanup.
        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            // Must run before building commands; this path only uses the entity mapping, but every
            // public method keeps the same order.
            this.Initialize();

            var command = this.GetLoadFreeTextCommentsCommand(databaseStoreService);
            var dataReader = databaseStoreService.GetEntitiesProviderService<FreeTextComment>();
            // `throw;` in the catch below keeps the original stack trace after logging.
            var freeTextComments = dataReader.Get(command);

            return freeTextComments;
        }
        catch (Exception exception)
        {
            this._logger.Error(exception, "Failure while loading all freetext comments.");

            throw;
        }
    }

    /// <summary>Load all freetext comments.</summary>
    /// <param name="cancellationToken">Cancellation token to cancel asynchronous operation.</param>
    /// <returns>Returns list of freetext comments.</returns>
    public async Task<IEnumerable<FreeTextComment>> LoadFreeTextCommentsAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        try
        {
            this.Initialize();

            var command = this.GetLoadFreeTextCommentsCommand(databaseStoreService);
            var dataReader = databaseStoreService.GetEntitiesProviderService<FreeTextComment>();
            // The token is passed only to the read; building the command and Initialize are not
            // cancellable.
            var freeTextComments = await dataReader.GetAsync(command, cancellationToken);

            return freeTextComments;
        }
        catch (Exception exception)
        {
            this._logger.Error(exception, "Failure while loading all freetext comments async.");

            throw;
        }
    }

    /// <summary>Load list of freetext comments.</summary>
    /// <param name="referenceIds">Ids of the freetext comments to load.</param>
    /// <returns>Returns list of found freetext comments.</returns>
    public IEnumerable<FreeTextComment> LoadFreeTextCommentsByReferenceIds(IEnumerable<Guid> referenceIds)
    {
        if (referenceIds == null)
        {
            throw new ArgumentNullException(nameof(referenceIds));
        }

        // Copied to an array once so the source sequence is enumerated a single time; both the
        // chunk loop and the log count read this copy.
        var referenceIdList = referenceIds.ToArray();

        // An empty list is rejected before any database work, so no temporary table is created for
        // it.
        if (!referenceIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(referenceIdList));
        }

        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<FreeTextComment> freeTextComments;

        try
        {
            this.Initialize();

            var stopwatch = new Stopwatch();

            stopwatch.Start();
            stopwatch.Start();
            // Creates the temporary table and its primary key on ReferenceId. Because of the key,
            // a duplicate id anywhere in the input, even across chunks, makes an insert fail. That
            // failure goes to the catch below.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(this.GetCreateTemporaryIdTableCommand(databaseStoreService));
            stopwatch.Stop();
            this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            // Each chunk becomes one INSERT with one parameter per id. For example, 120 ids give
            // chunks of 50, 50 and 20. The fourth Skip/Take yields an empty list and ends the
            // loop.
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            while (isDataAvailable)
            {
                // Skip restarts from the array's start on every pass; processedIds advances only
                // by the count actually taken, so the last partial chunk is handled exactly.
                var chunkPredefinedCommentIds = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkPredefinedCommentIds.Any())
                {
                    isDataAvailable = false;
                }
                else
                {
                    var transferCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPredefinedCommentIds);
                    // ExecuteScalar is used for an INSERT whose result is ignored; only the side
                    // effect of filling the table matters.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(transferCommand);

                    processedIds += chunkPredefinedCommentIds.Count;
                }
            }

            stopwatch.Stop();
            this._logger.Debug($"Insert of {referenceIdList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            // The join only returns comments whose ReferenceId was inserted; ids with no matching
            // comment are simply absent from the result, and no ORDER BY is applied.
            var command = this.GetLoadPredefinedCommentsByReferenceIdsCommand(databaseStoreService);
            var dataProviderService = databaseStoreService.GetEntitiesProviderService<FreeTextComment>();
            // ToList forces every row to be read before the drop command below runs against the
            // same session.
            freeTextComments = dataProviderService.Get(command).ToList();

            stopwatch.Stop();
            this._logger.Debug($"Loading {freeTextComments.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Restart();

            // Dropping here on success lets a later by-ids call on this instance and session
            // create the table name again.
            var dropTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);

            stopwatch.Stop();
            this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            this._logger.Error(exception, "Failure while loading freetext comments by reference ids.");

            // Runs synchronously and logs any failure of its own. If the table was never created,
            // that drop error is logged, and the original exception still propagates.
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return freeTextComments;
    }

    /// <summary>Load list of freetext comments.</summary>
    /// <param name="referenceIds">Ids of the freetext comments to load.</param>
    /// <param name="cancellationToken">Cancellation token to cancel asynchronous operation.</param>
    /// <returns>Returns list of found freetext comments.</returns>
    public async Task<IEnumerable<FreeTextComment>> LoadFreeTextCommentsByReferenceIdsAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken)
    {
        if (referenceIds == null)
        {
            throw new ArgumentNullException(nameof(referenceIds));
        }

        var referenceIdList = referenceIds.ToArray();

        if (!referenceIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(referenceIdList));
        }

        var databaseStoreService = this._dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<FreeTextComment> freeTextComments;

        try
        {
            this.Initialize();

            var stopwatch = new Stopwatch();

            stopwatch.Start();
            stopwatch.Start();
            // Same sequence as the synchronous version, with the token passed to each database
            // call.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(this.GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
            stopwatch.Stop();
            this._logger.Debug($"Create table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            while (isDataAvailable)
            {
                var chunkPredefinedCommentIds = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkPredefinedCommentIds.Any())
                {
                    isDataAvailable = false;
                }
                else
                {
                    var transferCommand = this.GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPredefinedCommentIds);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(transferCommand, cancellationToken);

                    processedIds += chunkPredefinedCommentIds.Count;
                }
            }

            stopwatch.Stop();
            this._logger.Debug($"Insert of {referenceIdList.Length} IDs into table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();

            var command = this.GetLoadPredefinedCommentsByReferenceIdsCommand(databaseStoreService);
            var dataProviderService = databaseStoreService.GetEntitiesProviderService<FreeTextComment>();
            // Awaited and materialised before the drop so all rows are read while the temporary
            // table still exists.
            freeTextComments = (await dataProviderService.GetAsync(command, cancellationToken)).ToList();

            stopwatch.Stop();
            this._logger.Debug($"Loading {freeTextComments.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Restart();

            var dropTableCommand = this.GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);

            stopwatch.Stop();
            this._logger.Debug($"Dropping temporary table \"{this._temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            this._logger.Error(exception, "Failure while loading freetext comments by reference ids (async).");

            // Uses the synchronous drop without the token, so a token that has already been
            // cancelled does not stop this cleanup attempt.
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return freeTextComments;
    }

    /// <summary>Get SQL-command to load all freetext comments.</summary>
    /// <param name="databaseStoreService">Database data store to use to create command.</param>
    /// <returns>Returns command to load freetext comments.</returns>
    private IDbCommand GetLoadFreeTextCommentsCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FreeTextComment>();
        // UseAllColumns returns the service to use, so the result is reassigned rather than
        // relying on the original instance.
        dataManipulationService = dataManipulationService.UseAllColumns();

        var selectCommand = dataManipulationService.GetSelectCommand(databaseStoreService);
        return selectCommand;
    }

    /// <summary>Get SQL-command to load freetext comments by reference ids.</summary>
    /// <param name="databaseStoreService">Database data store to use to create command.</param>
    /// <returns>Returns command to load freetext comments.</returns>
    private IDbCommand GetLoadPredefinedCommentsByReferenceIdsCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        // Set only by Initialize; calling this before Initialize has run throws instead of
        // building SQL from a missing schema.
        if (this._freeTextCommentTable == null)
        {
            throw new InvalidOperationException("_freeTextCommentTable is undefined");
        }

        var commentAliasName = "FTC";
        var temporaryTableAliasName = "TMPIDS";

        var dataManipulationService = databaseStoreService.GetDataManipulationService<FreeTextComment>();
        dataManipulationService = dataManipulationService.UseAllColumns();
        // Column names come back prefixed with the comment alias so they match the FTC alias used
        // in the join below.
        var commentColumnNamesSql = dataManipulationService.GetColumnNames(commentAliasName);

        var builder = new StringBuilder();
        builder.Append("SELECT ");
        builder.Append($" {commentColumnNamesSql}");
        builder.Append($" FROM {this._temporaryTableName} as {temporaryTableAliasName}");
        builder.Append($" INNER JOIN [{this._freeTextCommentTable.Name}] AS {commentAliasName}");
        // The resulting SQL reads as `SELECT <FTC columns> FROM #TMPFTC_… as TMPIDS INNER JOIN
        // [<table>] AS FTC ON TMPIDS.ReferenceId = FTC.<column>`. The comment side takes its
        // physical column name from the schema entry keyed "ReferenceId". The temporary side uses
        // the name it was created with.
        builder.Append($" ON {temporaryTableAliasName}.{nameof(TemporaryIdTable.ReferenceId)} = {commentAliasName}.{this._freeTextCommentTable.Columns["ReferenceId"].Name}");

        var sql = builder.ToString();

        var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(sql);
        // The command must run on the session that created the temporary table, since a # table is
        // invisible to other connections.
        databaseStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    /// <summary>Get SQL-command to create temporary id table.</summary>
    /// <param name="dataStoreService">Database data store to use to create command.</param>
    /// <returns>Returns command to create the table.</returns>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var builder = new StringBuilder();
        builder.Append($"CREATE TABLE {this._temporaryTableName} (");
        builder.Append(" [ReferenceId] uniqueIdentifier NOT NULL);");
        // The constraint name gets a second Guid in N format (32 hex digits, no hyphens) so each
        // created key has its own name.
        builder.Append($" ALTER TABLE {this._temporaryTableName} ADD CONSTRAINT [PK_{this._temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.ReferenceId)} ASC)");
        var sql = builder.ToString();

        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
        dataStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    /// <summary>
    /// Best-effort cleanup for the catch blocks: it swallows its own exception after logging so the
    /// caller's rethrow reports the original failure.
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

    /// <summary>Get SQL-command to drop temporary id table.</summary>
    /// <param name="dataStoreService">Database data store to use to create command.</param>
    /// <returns>Returns command to drop the table.</returns>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var builder = new StringBuilder();
        builder.Append($"DROP TABLE {this._temporaryTableName};");
        var sql = builder.ToString();

        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
        // Connection and transaction are taken straight from the store so the drop reaches the
        // same session that created the table.
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>Get SQL-command to insert ids into temporary id table.</summary>
    /// <param name="dataStoreService">Database data store to use to create command.</param>
    /// <param name="referenceIds">Ids to insert into table.</param>
    /// <returns>Returns command to insert ids into the table.</returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> referenceIds)
    {
        var builder = new StringBuilder();
        builder.Append($"INSERT INTO {this._temporaryTableName} ([{nameof(TemporaryIdTable.ReferenceId)}])");

        var dbParameters = new List<IDbDataParameter>();

        var parameterIndex = 0;
        // The first SELECT is preceded by a single space and every later one by UNION ALL. For
        // three ids the SQL becomes `INSERT INTO #T ([ReferenceId])  SELECT @ReferenceId0 UNION
        // ALL  SELECT @ReferenceId1 UNION ALL  SELECT @ReferenceId2`.
        var statementPostfix = " ";
        foreach (var referenceId in referenceIds)
        {
            // Parameter names restart at 0 for each chunk; this is unique per command because
            // every chunk gets its own command.
            var parameterName = $"@{nameof(TemporaryIdTable.ReferenceId)}{parameterIndex++}";
            var dbParameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, referenceId, false, DatabaseColumnType.Uniqueidentifier);
            dbParameters.Add(dbParameter);

            builder.Append($"{statementPostfix} SELECT {parameterName}");
            statementPostfix = " UNION ALL ";
        }

        var sql = builder.ToString();

        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(sql);
        foreach (var dbParameter in dbParameters)
        {
            // The null-conditional means no parameters are attached if the created command exposes
            // no collection; the SQL would then reference unbound names.
            dbCommand.Parameters?.Add(dbParameter);
        }

        // Like the drop command, this binds to the store's own connection and transaction so the
        // inserts land in the session's temporary table.
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>Initialize data access layer.</summary>
    private void Initialize()
    {
        // Double-checked: the unlocked test skips the lock once set, and the repeat test inside
        // the lock stops a second thread from redoing the lookup.
        if (this._isInitialized)
        {
            return;
        }

        lock (this._initializationLocker)
        {
            if (this._isInitialized)
            {
                return;
            }

            // Looks up the schema by entity type; the flag is set only after this succeeds, so a
            // throwing lookup is retried on the next call.
            this._freeTextCommentTable = this._schemaInformationService[typeof(FreeTextComment)];

            this._isInitialized = true;
        }
    }

    /// <summary>Partial definition of the table used to filter results.</summary>
    private static class TemporaryIdTable
    {
        /// <summary>
        /// Its name supplies, via nameof, the temporary table's column name and the parameter name
        /// prefix.
        /// </summary>
        public static Guid? ReferenceId { get; set; }
    }
}
