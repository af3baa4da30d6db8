/*
 * Loads audit trail data entries for a set of session ids by copying the ids into a session-local
 * T-SQL temporary table and joining it to the entry table, instead of listing the ids inline. Both
 * public loaders follow the same order. First, Initialize resolves the entry table schema once.
 * Then the temporary table is created, the ids are inserted in chunks of 50 as parameterized UNION
 * ALL selects, the join is run, and the table is dropped. Every command comes from the private
 * Get...Command helpers and is bound to the store's transaction or connection, so all steps run in
 * the session that owns the temporary table. The table name is fixed per instance and reused by
 * every call.
 */
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System.Diagnostics;
using System.Text;

namespace QuareVel.DataAccessLayer.Tsql.AuditTrailManagement;

/// <summary>
/// Holds the ids in a temporary table for performance reason. We ran in an error using the
/// IN statement with more atb 10.000 values in the list. Using the temporary table solved this issue.
/// Performance test with six-digit amount of ids: 300ms vs 3ms.
/// </summary>
internal class AuditTrailDataEntryListDataAccessLoadService : ILoadAuditTrailDataEntryListDataAccessService
{
    #region Construction and initialization

    /// <summary>
    /// Create a new instance
    /// </summary>
    /// <param name="logFactoryService">For Logging</param>
    /// <param name="dataStoreFactoryService">To request the DataStoreService, with which we create and execute the request to stores the object.</param>
    /// <param name="typeResolverService">To resolve the schema information service of the audit trail data store.</param>
    /// <exception cref="ArgumentNullException">Thrown, if <paramref name="typeResolverService"/> or <paramref name="logFactoryService"/> is null.</exception>
    public AuditTrailDataEntryListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService)
    {
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        // The schema service is resolved under the audit trail data store key, and Initialize
        // later reads the entry table definition from it.
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion Construction and initialization


    #region Methods

    /// <summary>
    /// Load <see cref="AuditTrailDataEntry"/>s By Session Ids
    /// </summary>
    /// <param name="auditTrailSessionIds"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public IEnumerable<AuditTrailDataEntry> LoadAuditTrailDataEntriesBySessionIds(IEnumerable<Guid> auditTrailSessionIds)
    {
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = auditTrailSessionIds ?? throw new ArgumentNullException(nameof(auditTrailSessionIds));
        // Materialized once so the chunk loop can Skip and Take by position, and the log can
        // report Length without enumerating the caller's sequence again.
        var idList = auditTrailSessionIds.ToArray();

        // Every command below is bound to this started store, which keeps the temporary table
        // reachable, because a '#' table exists only for the session that created it.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);

        try
        {
            // Must run before GetAuditTrailDataEntryLoadCommand, which throws
            // InvalidOperationException while the entry table schema is still unset.
            Initialize();
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            stopwatch.Start();
            // The table gets a primary key on Id, so the given ids must be distinct; a repeated id
            // makes its insert chunk fail, and the catch below logs and rethrows.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Reset();
            stopwatch.Start();

            // Ids are sent at most 50 per command, each as its own parameter. Example: 120 ids
            // give chunks of 50, 50 and 20, and the fourth pass finds an empty chunk and ends the
            // loop. With no ids the loop ends at once and the join returns nothing.
            const int chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkIds.Any())
                {
                    isDataAvailable = false;
                }
                else
                {
                    var command = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    // The scalar result of the INSERT is discarded; only the inserted rows matter.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(command);
                    // Advances by the actual chunk size, so the last short chunk is counted
                    // correctly and the next Skip lands past the end.
                    processedIds += chunkIds.Count;
                }
            }

            stopwatch.Stop();
            _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Reset();
            stopwatch.Start();

            var dbCommand = GetAuditTrailDataEntryLoadCommand(databaseStoreService);
            var dbEntityProviderService = databaseStoreService.GetEntitiesProviderService<AuditTrailDataEntry>();
            // ToList reads every row now, before the temporary table that the query joins on is
            // dropped below.
            var entries = dbEntityProviderService.Get(dbCommand).ToList();

            stopwatch.Stop();
            _logger.Debug($"Loading {entries.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Restart();
            // Dropping the table lets the next call on this instance create it again under the
            // same name.
            var dropDbCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropDbCommand);
            stopwatch.Stop();
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            return entries;
        }
        catch (Exception exception)
        {
            // Rethrows with 'throw;' so the caller receives the original exception and stack
            // trace.
            _logger.Error(exception, "Failure while loading AuditTrailDataEntries.");
            throw;
        }
    }

    /// <summary>
    /// Load <see cref="AuditTrailDataEntry"/>s By Session Ids async
    /// </summary>
    /// <param name="auditTrailSessionIds"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="OperationCanceledException">Thrown, if the <see cref="CancellationToken"/> was cancled.</exception>
    public async Task<IEnumerable<AuditTrailDataEntry>> LoadAuditTrailDataEntriesBySessionIdsAsync(IEnumerable<Guid> auditTrailSessionIds, CancellationToken cancellationToken)
    {
        // ReSharper disable once NullableWarningSuppressionIsUsed
        _ = auditTrailSessionIds ?? throw new ArgumentNullException(nameof(auditTrailSessionIds));
        var idList = auditTrailSessionIds.ToArray();

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreAuditTrail);
        // Set only after the CREATE succeeds, so the finally block never tries to drop a table
        // that was not created.
        var tempTableCreated = false;
        var stopwatch = new Stopwatch();

        try
        {
            Initialize();

            stopwatch.Start();

            stopwatch.Start();
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            tempTableCreated = true;

            stopwatch.Reset();
            stopwatch.Start();

            const int chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkIds.Any())
                {
                    isDataAvailable = false;
                }
                else
                {
                    var command = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(command, cancellationToken);
                    processedIds += chunkIds.Count;
                }
            }

            stopwatch.Stop();
            _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Reset();
            stopwatch.Start();

            var dbCommand = GetAuditTrailDataEntryLoadCommand(databaseStoreService);
            var dbEntityProviderService = databaseStoreService.GetEntitiesProviderService<AuditTrailDataEntry>();
            // The rows are read into a list before the finally block drops the temporary table.
            var entries = (await dbEntityProviderService.GetAsync(dbCommand, cancellationToken)).ToList();

            stopwatch.Stop();
            _logger.Debug($"Loading {entries.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            return entries;
        }
        catch (OperationCanceledException exception)
        {
            // Cancellation is logged at debug level, not as an error, and rethrown.
            _logger.Debug(exception, "LoadAuditTrailDataEntriesBySessionIdsAsync canceled");
            throw;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading AuditTrailDataEntries async.");
            throw;
        }
        finally
        {
            // The drop runs on success, failure and cancellation alike, whenever the table exists.
            if (tempTableCreated)
            {
                stopwatch.Restart();

                var dropDbCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
                // Passing an already cancelled token would cancel the drop as well, so
                // CancellationToken.None is used to let the cleanup complete.
                var token = cancellationToken.IsCancellationRequested ? CancellationToken.None : cancellationToken;
                await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropDbCommand, token);

                stopwatch.Stop();
                _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            }
        }
    }

    #endregion Methods


    #region Support Methods

    /// <summary>
    /// Get the command to load all <see cref="AuditTrailDataEntry"/>s whose session id is held in the temporary ID-Table.
    /// </summary>
    /// <param name="databaseStoreService"></param>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException"></exception>
    private IDbCommand GetAuditTrailDataEntryLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        // Set by Initialize; reaching this branch means Initialize was not called first.
        if (_auditTrailDataEntryTable == null)
        {
            throw new InvalidOperationException($"{nameof(_auditTrailDataEntryTable)} is undefined");
        }

        var aliasOne = "ENTRY";
        var aliasTwo = "TMPIDS";

        var dataModificationService = databaseStoreService.GetDataManipulationService<AuditTrailDataEntry>();
        // The column list covers every AuditTrailDataEntry column, qualified with the ENTRY alias
        // so none of them clashes with the temporary table's Id column.
        var columnNames = dataModificationService.UseAllColumns().GetColumnNames(aliasOne);

        var sb = new StringBuilder();
        sb.Append($"SELECT ");
        sb.Append($" {columnNames}");
        sb.Append($" FROM {_temporaryTableName} as {aliasTwo}");
        sb.Append($" INNER JOIN [{_auditTrailDataEntryTable.Name}] as {aliasOne}");
        // The join compares the temporary Id with the entry table's session id column, using the
        // column name from the schema, which may differ from the property name. Because it is an
        // inner join, a session id with no entries adds nothing, and entries of unlisted sessions
        // are excluded.
        sb.Append($" ON {aliasTwo}.{nameof(TemporaryIdTable.Id)} = {aliasOne}.{_auditTrailDataEntryTable.Columns[nameof(AuditTrailDataEntry.SessionId)].Name}");

        var queryText = sb.ToString();

        var command = databaseStoreService.GetDbCommandCreationService().Create(queryText, CommandType.Text);
        databaseStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    /// <summary>
    /// Get the TSQL-Command to create a new temporary ID-Table
    /// </summary>
    /// <param name="dataStoreService"></param>
    /// <returns></returns>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sb = new StringBuilder();
        // One batch with two statements: CREATE TABLE with a single non-null uniqueidentifier
        // column Id, then ALTER TABLE adding the primary key PK_<table name> on that column.
        sb.Append($"CREATE TABLE {_temporaryTableName} (");
        sb.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL);");
        sb.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

        var queryText = sb.ToString();

        var command = dataStoreService.GetDbCommandCreationService().Create(queryText, CommandType.Text);
        dataStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sb = new StringBuilder();
        sb.Append($"DROP TABLE {_temporaryTableName};");

        var queryText = sb.ToString();

        var command = dataStoreService.GetDbCommandCreationService().Create(queryText, CommandType.Text);
        dataStoreService.AssignTransactionOrConnection(command);

        return command;
    }

    /// <summary>
    /// Get the TSQL-Command to insert given <paramref name="ids"/> into a temporary ID-Table
    /// </summary>
    /// <param name="dataStoreService"></param>
    /// <param name="ids">The ids to insert</param>
    /// <returns></returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
    {
        var sb = new StringBuilder();
        // For three ids the finished text reads: INSERT INTO #TMPIDS_... ([Id])  SELECT @Id0 UNION
        // ALL  SELECT @Id1 UNION ALL  SELECT @Id2.
        sb.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

        var parameter = new List<IDbDataParameter>();

        var nestedSelect = 0;
        var sqlTypeGuid = DatabaseColumnType.Guid;
        // The separator before each SELECT is a blank for the first id and ' UNION ALL ' for every
        // later one, so the selects form one combined row set.
        var concatMode = " ";
        foreach (var id in ids)
        {
            // The counter restarts at 0 for each command, so names only need to be unique within
            // one chunk: @Id0 to @Id49 for a full chunk of 50.
            var parameterNameId = $"@{nameof(TemporaryIdTable.Id)}{nestedSelect++}";
            // Each id is passed as a typed Guid parameter rather than written into the SQL text.
            var param = dataStoreService.GetDbCommandParameterService().Create(parameterNameId, id, false, parameterType: sqlTypeGuid);
            parameter.Add(param);

            sb.Append($"{concatMode} SELECT {parameterNameId}");
            concatMode = " UNION ALL ";
        }

        var queryText = sb.ToString();

        var command = dataStoreService.GetDbCommandCreationService().Create(queryText, CommandType.Text);
        foreach (var dataParameter in parameter)
        {
            command.Parameters?.Add(dataParameter);
        }

        dataStoreService.AssignTransactionOrConnection(command);
        return command;
    }

    #endregion Support Methods


    #region Initializable

    private readonly object _initializationLocker = new();
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILogger _logger;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    /// <summary>
    /// Built once per instance. The '#' prefix makes it a local temporary table. Replacing the
    /// dashes of the Guid with underscores keeps the unbracketed name a valid plain identifier.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";
    /// <summary>
    /// The entry table schema stays null until Initialize runs.
    /// </summary>
    private IDatabaseTable? _auditTrailDataEntryTable;
    private bool _isInitialized;

    /// <summary>
    /// Initializes <see cref="_auditTrailDataEntryTable"/> if not already initialized. Use with <see cref="_isInitialized"/>.
    /// </summary>
    private void Initialize()
    {
        // Fast path without the lock once initialized; the second check inside the lock stops two
        // threads that both passed this check from resolving the schema twice.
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

            // _isInitialized is set only after this lookup returns, so a lookup that throws is
            // attempted again on the next call.
            _auditTrailDataEntryTable = _schemaInformationService[typeof(AuditTrailDataEntry)]!;

            _isInitialized = true;
        }
    }

    #endregion Initializable


    #region Nested Types

    /// <summary>
    /// Describes the temporary ID-Table.
    /// </summary>
    private static class TemporaryIdTable
    {
        /// <summary>
        /// Only its name is used, through nameof, as the temporary table's column and parameter
        /// name 'Id'; the value itself is never read.
        /// </summary>
        public static Guid? Id { get; set; }
    }

    #endregion Nested Types
}
