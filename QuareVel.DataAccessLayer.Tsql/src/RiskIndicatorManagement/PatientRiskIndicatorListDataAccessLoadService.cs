/*
 * Loads PatientRiskIndicator rows whose risk indicator id or patient id is in a set of ids given
 * by the caller. It does this by placing the ids in a session-local SQL Server temporary table and
 * joining that table to the risk indicator table. Each of the four public load methods runs the
 * same sequence on one started data store: resolve the table schema once through Initialize,
 * create the temporary table with a primary key, insert the distinct ids in parameterised chunks
 * of 50, run the join select and read every row, then drop the table. The temporary table name is
 * fixed per service instance, so it must be dropped before the same session can run another load
 * on this instance. The drop happens either on the success path or through TryDropTemporaryIdTable
 * in the catch block. The synchronous and asynchronous variants differ only in awaiting the
 * command and entity calls with the cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement
{
/// <summary>
/// Load service for retrieving risk indicators of patients.
/// </summary>
internal class PatientRiskIndicatorListDataAccessLoadService
    : ILoadPatientRiskIndicatorListDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IProvideSchemaInformationService _schemaInformationService;
    /// <summary>
    /// Schema description of the risk indicator table, null until Initialize runs; the select
    /// builder reads its table name and its column collection, so Initialize must run before
    /// GetLoadPatientRiskIndicatorsCommand.
    /// </summary>
    private IDatabaseTable _patientRiskIndicatorTable;
    /// <summary>
    /// Set to true only after _patientRiskIndicatorTable has been assigned, and read both outside
    /// and inside the lock in Initialize.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new object();
    /// <summary>
    /// The leading # makes this a local temporary table, which SQL Server shows only to the session
    /// that created it. Hyphens in the GUID become underscores because the name is used unbracketed
    /// in the T-SQL, where a hyphen is not a valid identifier character. The name is chosen once
    /// per instance, so every load on this instance reuses it.
    /// </summary>
    private readonly string _temporaryTableName = $"#PATRISIND_{Guid.NewGuid().ToString().Replace("-", "_")}";

    /// <summary>
    /// All three dependencies must be non-null. The schema service is resolved under the same
    /// DataStorePatientAndTests key that the load methods pass to GetStarted when they obtain their
    /// data store.
    /// </summary>
    public PatientRiskIndicatorListDataAccessLoadService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ITypeResolverService typeResolverService)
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
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Load patients with all their risk indicators by given list of risk indicator ids.
    /// </summary>
    /// <param name="riskIndicatorIds">List of risk indicator ids.</param>
    /// <returns>List of patients with risk indicators depending on the given risk indicator ids or empty list.</returns>
    public IEnumerable<PatientRiskIndicator> LoadPatientRiskIndicatorsByRiskIndicatorIds(IEnumerable<Guid> riskIndicatorIds)
    {
        if (riskIndicatorIds == null)
        {
            throw new ArgumentNullException(nameof(riskIndicatorIds));
        }

        var riskIndicatorIdList = riskIndicatorIds.Distinct().ToArray();
        // An empty input throws ArgumentOutOfRangeException before any data store is started, so
        // the database is never touched for an empty set.
        if (!riskIndicatorIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorIdList));
        }

        // The store is obtained outside the try block, so a failure here is neither logged by this
        // method nor followed by a drop attempt. Every command below runs on this one store, so
        // all of them share the session that owns the temporary table.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PatientRiskIndicator> patientRiskIndicators;
        try
        {
            // Must run before the select command is built, because that builder reads
            // _patientRiskIndicatorTable.
            Initialize();

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // ==========================
            // Create temporary table

            stopwatch.Start();
            // Creating the table fails if a table of this name still exists in the session, which
            // is why both the success path and the catch block drop it.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Insert risk indicator ids into temporary table

            stopwatch.Reset();
            stopwatch.Start();
            // Each insert command carries at most chunkSize parameters. For 120 ids the loop
            // inserts 50, 50 and 20 rows; the fourth pass, Skip(120), yields an empty chunk that
            // ends the loop.
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                // Chunk
                var chunkPatientIds = riskIndicatorIdList
                    .Skip(processedIds)
                    .Take(chunkSize)
                    .ToList();

                // Validate chunk
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                // The temporary table has a primary key on Id, so the input ids are made distinct
                // above.
                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                // The scalar result is ignored; the call only serves to execute the INSERT.
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);
                // The offset moves by the real chunk length, so the last, shorter chunk still
                // brings processedIds to the array length.
                processedIds += chunkPatientIds.Count;
            }
            stopwatch.Stop();

            // The count logged is the number of distinct ids, not the number passed in.
            _logger.Debug($"Insert of {riskIndicatorIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Execute select

            stopwatch.Reset();
            stopwatch.Start();
            // The filter column decides what the staged ids are matched against: RiskIndicatorId
            // here, PatientId in the patient id loaders.
            var command = GetLoadPatientRiskIndicatorsCommand(databaseStoreService, nameof(PatientRiskIndicator.RiskIndicatorId));
            var entitiesProvider = databaseStoreService.GetEntitiesProviderService<PatientRiskIndicator>();
            // ToList reads every row before the temporary table is dropped below, so no
            // enumeration is left pending against a table that no longer exists.
            patientRiskIndicators = entitiesProvider.Get(command).ToList();
            stopwatch.Stop();

            _logger.Debug($"Loading {patientRiskIndicators.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Drop temporary table

            stopwatch.Restart();
            // The drop runs here on success; if an earlier step throws, the catch block drops the
            // table so a later call on the same session can create it again.
            var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);
            stopwatch.Stop();

            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            // The error is logged, a best-effort drop is attempted and the original exception is
            // rethrown with its stack intact; TryDropTemporaryIdTable swallows its own errors so
            // they cannot replace it.
            _logger.Error(exception, "Failure while loading patient risk indicators by risk indicator ids.");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return patientRiskIndicators;
    }

    /// <summary>
    /// Load patients with all their risk indicators by given list of risk indicator ids.
    /// </summary>
    /// <param name="riskIndicatorIds">List of risk indicator ids.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/>.</param>
    /// <returns>List of patients with risk indicators depending on the given risk indicator ids or empty list.</returns>
    public async Task<IEnumerable<PatientRiskIndicator>> LoadPatientRiskIndicatorsByRiskIndicatorIdsAsync(IEnumerable<Guid> riskIndicatorIds, CancellationToken cancellationToken)
    {
        if (riskIndicatorIds == null)
        {
            throw new ArgumentNullException(nameof(riskIndicatorIds));
        }

        var riskIndicatorIdList = riskIndicatorIds.Distinct().ToArray();
        if (!riskIndicatorIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(riskIndicatorIdList));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PatientRiskIndicator> patientRiskIndicators;
        try
        {
            Initialize();

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // ==========================
            // Create temporary table

            stopwatch.Start();
            // Same sequence as the synchronous overload, with each database call awaited with the
            // token, so an exception raised by these calls, cancellation included, lands in the
            // catch block.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Insert risk indicator ids into temporary table

            stopwatch.Reset();
            stopwatch.Start();
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                // Chunk
                var chunkPatientIds = riskIndicatorIdList
                    .Skip(processedIds)
                    .Take(chunkSize)
                    .ToList();

                // Validate chunk
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);
                processedIds += chunkPatientIds.Count;
            }
            stopwatch.Stop();

            _logger.Debug($"Insert of {riskIndicatorIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Execute select

            stopwatch.Reset();
            stopwatch.Start();
            var command = GetLoadPatientRiskIndicatorsCommand(databaseStoreService, nameof(PatientRiskIndicator.RiskIndicatorId));
            var entitiesProvider = databaseStoreService.GetEntitiesProviderService<PatientRiskIndicator>();
            // The awaited result is copied into a list so that all rows are read before the drop.
            patientRiskIndicators = (await entitiesProvider.GetAsync(command, cancellationToken)).ToList();
            stopwatch.Stop();

            _logger.Debug($"Loading {patientRiskIndicators.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Drop temporary table

            stopwatch.Restart();
            var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);
            stopwatch.Stop();

            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading patient risk indicators by risk indicator ids (async).");
            // The cleanup drop is synchronous and takes no token, so it still runs after a
            // cancellation.
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return patientRiskIndicators;
    }

    /// <summary>
    /// Load patients with all their risk indicators by given list of patient ids.
    /// </summary>
    /// <param name="patientIds">List of patient ids.</param>
    /// <returns>List of patients with risk indicators depending on the given patient ids or empty list.</returns>
    public IEnumerable<PatientRiskIndicator> LoadPatientRiskIndicatorsByPatientIds(IEnumerable<Guid> patientIds)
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

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PatientRiskIndicator> patientRiskIndicators;
        try
        {
            Initialize();

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // ==========================
            // Create temporary table

            stopwatch.Start();
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Insert patient ids into temporary table

            stopwatch.Reset();
            stopwatch.Start();
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                // Chunk
                var chunkPatientIds = patientIdList
                    .Skip(processedIds)
                    .Take(chunkSize)
                    .ToList();

                // Validate chunk
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);
                processedIds += chunkPatientIds.Count;
            }
            stopwatch.Stop();

            _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Execute select

            stopwatch.Reset();
            stopwatch.Start();
            // The staged ids are matched against the PatientId column, so a patient with several
            // risk indicators yields one row for each of them.
            var command = GetLoadPatientRiskIndicatorsCommand(databaseStoreService, nameof(PatientRiskIndicator.PatientId));
            var entitiesProvider = databaseStoreService.GetEntitiesProviderService<PatientRiskIndicator>();
            patientRiskIndicators = entitiesProvider.Get(command).ToList();
            stopwatch.Stop();

            _logger.Debug($"Loading {patientRiskIndicators.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Drop temporary table

            stopwatch.Restart();
            var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);
            stopwatch.Stop();

            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading patient risk indicators by patient ids.");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return patientRiskIndicators;
    }

    /// <summary>
    /// Load patients with all their risk indicators by given list of patient ids.
    /// </summary>
    /// <param name="patientIds">List of patient ids.</param>
    /// <param name="cancellationToken">A <see cref="CancellationToken"/>.</param>
    /// <returns>List of patients with risk indicators depending on the given patient ids or empty list.</returns>
    public async Task<IEnumerable<PatientRiskIndicator>> LoadPatientRiskIndicatorsByPatientIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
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

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(
            DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<PatientRiskIndicator> patientRiskIndicators;
        try
        {
            Initialize();

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // ==========================
            // Create temporary table

            stopwatch.Start();
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Insert patient ids into temporary table

            stopwatch.Reset();
            stopwatch.Start();
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                // Chunk
                var chunkPatientIds = patientIdList
                    .Skip(processedIds)
                    .Take(chunkSize)
                    .ToList();

                // Validate chunk
                if (!chunkPatientIds.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkPatientIds);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);
                processedIds += chunkPatientIds.Count;
            }
            stopwatch.Stop();

            _logger.Debug($"Insert of {patientIdList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Execute select

            stopwatch.Reset();
            stopwatch.Start();
            // Same join as the synchronous patient loader, matching the staged ids against
            // PatientId.
            var command = GetLoadPatientRiskIndicatorsCommand(databaseStoreService, nameof(PatientRiskIndicator.PatientId));
            var entitiesProvider = databaseStoreService.GetEntitiesProviderService<PatientRiskIndicator>();
            patientRiskIndicators = (await entitiesProvider.GetAsync(command, cancellationToken)).ToList();
            stopwatch.Stop();

            _logger.Debug($"Loading {patientRiskIndicators.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");

            // ==========================
            // Drop temporary table

            stopwatch.Restart();
            var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);
            stopwatch.Stop();

            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading patient risk indicators by patient ids (async).");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return patientRiskIndicators;
    }

    private static class TemporaryIdTable
    {
        // --- Properties ----------------------------------------
        public static Guid? Id { get; set; }
        // -------------------------------------------------------
    }

    /// <summary>
    /// Builds SELECT with all PatientRiskIndicator columns prefixed PRI, FROM the temporary table
    /// AS TMPIDS INNER JOIN the risk indicator table AS PRI, ON TMPIDS.Id equal to PRI's filter
    /// column. Because it is an inner join, staged ids with no matching rows simply drop out, and
    /// an id set that matches nothing gives an empty list rather than an error.
    /// </summary>
    private IDbCommand GetLoadPatientRiskIndicatorsCommand(IProvideDatabaseDataStoreService databaseStoreService, string filterColumnName)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        var patientRiskIndicatorAlias = "PRI";
        var temporaryTableAlias = "TMPIDS";
        var patientRiskIndicatorColumns = databaseStoreService.GetDataManipulationService<PatientRiskIndicator>()
            .UseAllColumns()
            .GetColumnNames(patientRiskIndicatorAlias);

        var commandText = new StringBuilder();
        commandText.Append("SELECT ");
        commandText.Append($" {patientRiskIndicatorColumns}");
        commandText.Append($" FROM {_temporaryTableName} as {temporaryTableAlias}");
        commandText.Append($" INNER JOIN [{_patientRiskIndicatorTable.Name}] AS {patientRiskIndicatorAlias}");
        // filterColumnName is looked up in the schema's column collection and the Name of that
        // column goes into the ON clause; the risk indicator table name is bracketed, while the
        // temporary table name is used as is.
        commandText.Append($" ON {temporaryTableAlias}.Id = {patientRiskIndicatorAlias}.{_patientRiskIndicatorTable.Columns[filterColumnName].Name}");

        var commandTextFinal = commandText.ToString();
        var listCommand = databaseStoreService.GetDbCommandCreationService().Create(commandTextFinal);
        // Binding the command to the store's transaction or connection keeps the select in the
        // session where the temporary table exists.
        databaseStoreService.AssignTransactionOrConnection(listCommand);

        return listCommand;
    }

    /// <summary>
    /// Creates a <see cref="IDbCommand"/> for creating the temporary id table.
    /// </summary>
    /// <param name="dataStoreService">Necessary <see cref="IProvideDatabaseDataStoreService"/></param>
    /// <returns>A <see cref="IDbCommand"/>.</returns>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var commandText = new StringBuilder();
        // A single non-null uniqueidentifier column named Id; the primary key is added by a second
        // statement in the same batch.
        commandText.Append($"CREATE TABLE {_temporaryTableName} (");
        commandText.Append(" [Id] uniqueIdentifier NOT NULL);");
        // The primary key keeps the ids unique and sorted for the join; the constraint name
        // gets a new GUID on each call, as constraint names are shared by all sessions.
        commandText.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY (Id ASC)");

        var commandTextFinal = commandText.ToString();
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandTextFinal);
        dataStoreService.AssignTransactionOrConnection(dbCommand);

        return dbCommand;
    }

    /// <summary>
    /// Best-effort cleanup, used only from the catch blocks. A failed drop, for example when the
    /// create itself never succeeded, is logged and swallowed, so the caller still sees the
    /// original exception.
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
    /// Creates a <see cref="IDbCommand"/> for dropping the temporary id table.
    /// </summary>
    /// <param name="dataStoreService">Necessary <see cref="IProvideDatabaseDataStoreService"/></param>
    /// <returns>A <see cref="IDbCommand"/>.</returns>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var commandText = new StringBuilder();
        // DROP TABLE has no existence check, so it raises an error when the table is absent; on
        // the failure path it therefore runs through TryDropTemporaryIdTable.
        commandText.Append($"DROP TABLE {_temporaryTableName};");

        var commandTextFinal = commandText.ToString();
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandTextFinal);
        // Connection and transaction are taken straight from the store, which puts the drop in the
        // same session as the create.
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Generates a <see cref="IDbCommand"/> to insert ids into the temporary id table <see cref="_temporaryTableName"/>.
    /// </summary>
    /// <param name="dataStoreService">For creating commands.</param>
    /// <param name="predefinedCommentIds">A list of ids.</param>
    /// <returns>A <see cref="IDbCommand"/>.</returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> predefinedCommentIds)
    {
        var commandText = new StringBuilder();
        // For three ids the text becomes INSERT INTO the temporary table ([Id]), then SELECT @Id0
        // UNION ALL SELECT @Id1 UNION ALL SELECT @Id2, with one uniqueidentifier input parameter
        // per id. Callers pass only non-empty chunks, because an empty list would leave the INSERT
        // without any SELECT.
        commandText.Append($"INSERT INTO {_temporaryTableName} ([Id])");

        var parameters = new List<IDbDataParameter>();
        var parameterCounter = 0;
        // The first separator is a plain space and every later one is UNION ALL, so no leading
        // UNION ALL is ever written.
        string unionAll = " ";
        foreach (var id in predefinedCommentIds)
        {
            // Parameter names restart at @Id0 for each command, so a chunk of 50 uses @Id0 to
            // @Id49.
            var parameterName = $"@Id{parameterCounter++}";
            var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
            parameters.Add(parameter);

            commandText.Append($"{unionAll} SELECT {parameterName}");
            unionAll = " UNION ALL ";
        }

        var commandTextFinal = commandText.ToString();
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandTextFinal);
        foreach (var parameter in parameters)
        {
            // The null-conditional skips the add when the command has no Parameters collection.
            dbCommand.Parameters?.Add(parameter);
        }

        // The insert must run on the same connection and transaction as the create, or the
        // session-local table would not be visible.
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    private void Initialize()
    {
        // Double-checked locking: the unlocked test avoids the lock once the schema is loaded, and
        // the second test inside the lock keeps concurrent first callers from resolving it twice.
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

            // The schema service is indexed by model type. If this throws, _isInitialized stays
            // false and the next load retries the lookup.
            _patientRiskIndicatorTable = _schemaInformationService[typeof(PatientRiskIndicator)];
            _isInitialized = true;
        }
    }
}
}
