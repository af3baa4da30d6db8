using System.Data;
using System.Text;
using PATH.Database.Contracts.Model.Schema.Column;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.TagManagement.FreeTags;

/// <summary>
///     A service that allows to load free tag data access model instances.
/// </summary>
internal class LoadFreeTagsDataAccessService : ILoadFreeTagsDataAccessService
{
    /// <summary>
    /// Exists only so nameof(ReferenceId) supplies the temporary table's column name; it is never
    /// instantiated or assigned.
    /// </summary>
    private static class TemporaryIdTable
    {
        public static Guid? ReferenceId { get; set; }
    }

    /// <summary>
    ///     Provides logging functionality
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    ///     Gets the <see cref="IProvideDataStoreFactoryService" /> service.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    ///     The schema information service
    /// </summary>
    private readonly IProvideSchemaInformationService _schemaInformationService;

    /// <summary>
    ///     The free tag meta data
    /// </summary>
    private IDatabaseTable? _freeTagTable;

    /// <summary>
    /// Set once the FreeTag table schema is cached; guarded by the lock below for double-checked
    /// initialization.
    /// </summary>
    private bool _isInitialized;
    private readonly object _initializationLocker = new();

    /// <summary>
    ///     The name of the used temporary id table
    /// </summary>
    private readonly string _temporaryTableName = $"TTFTAG_{Guid.NewGuid().ToString().Replace("-", "_")}";

    /// <summary>
    ///     Initializes a new instance of the <see cref="LoadFreeTagsDataAccessService" /> class.
    /// </summary>
    /// <param name="logFactoryService">
    ///     The log provider service used to log failures.
    /// </param>
    /// <param name="dataStoreFactoryService">
    ///     The data store factory service.
    /// </param>
    /// <param name="typeResolverService">
    ///     The type resolver service.
    /// </param>
    public LoadFreeTagsDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService)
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
        _schemaInformationService = typeResolverService.Resolve<IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    ///     Loads the free tag(s) by reference id(s).
    /// </summary>
    /// <param name="referenceIds">The free tag reference ids.</param>
    /// <returns>
    ///     The free tag data access model instance(s) found.
    /// </returns>
    public IEnumerable<FreeTag> LoadByReferenceId(IEnumerable<Guid> referenceIds)
    {
        if (referenceIds == null)
        {
            throw new ArgumentNullException(nameof(referenceIds));
        }

        // Materialized once so the ids are enumerated a single time, and the emptiness check and
        // chunking see the same sequence.
        var referenceIdList = referenceIds.Distinct().ToArray();

        if (!referenceIdList.Any())
        {
            // An empty id list is rejected rather than returning an empty result.
            throw new ArgumentOutOfRangeException(nameof(referenceIdList));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<FreeTag> freeTags;

        try
        {
            Initialize();

            // The temporary table must exist before any chunk insert or the join query runs; all
            // commands go through the same data store so they share its connection.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

            // Ids are inserted 50 per statement, each as its own parameter; for example 120 ids
            // take three inserts of 50, 50 and 20, then the next Skip yields nothing and the loop
            // ends.
            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            while (isDataAvailable)
            {
                var chunkFreeTags = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkFreeTags.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkFreeTags);
                databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);

                processedIds += chunkFreeTags.Count;
            }

            var query = GetLoadFreeTagsByReferenceIdsCommand(databaseStoreService);
            var freeTagsProviderService = databaseStoreService.GetEntitiesProviderService<FreeTag>();
            // ToList runs the query now, before the temporary table is dropped on the next lines;
            // deferring it would query a dropped table.
            freeTags = freeTagsProviderService.Get(query).ToList(); // Execute command

            // The drop is not reached when an earlier step throws; on failure the catch block
            // drops the temporary table.
            var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropCommand);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading free tags by reference ids (sync).");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return freeTags;
    }

    /// <summary>
    ///     Loads the free tag(s) by reference id(s).
    /// </summary>
    /// <param name="referenceIds">The free tag reference ids.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    ///     The free tag data access model instance(s) found.
    /// </returns>
    public async Task<IEnumerable<FreeTag>> LoadByReferenceIdAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken)
    {
        if (referenceIds == null)
        {
            throw new ArgumentNullException(nameof(referenceIds));
        }

        var referenceIdList = referenceIds.Distinct().ToArray();

        if (!referenceIdList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(referenceIdList));
        }

        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<FreeTag> freeTags;

        try
        {
            Initialize();

            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

            var chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;

            while (isDataAvailable)
            {
                var chunkFreeTags = referenceIdList.Skip(processedIds).Take(chunkSize).ToList();

                if (!chunkFreeTags.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkFreeTags);
                await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);

                processedIds += chunkFreeTags.Count;
            }

            var query = GetLoadFreeTagsByReferenceIdsCommand(databaseStoreService);
            var freeTagsProviderService = databaseStoreService.GetEntitiesProviderService<FreeTag>();
            freeTags = (await freeTagsProviderService.GetAsync(query, cancellationToken)).ToList(); // Execute command

            var dropCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropCommand, cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, $"Failure while loading free tags by reference ids (async).");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return freeTags;
    }

    /// <summary>
    ///     Gets the load free tags by reference ids command.
    /// </summary>
    /// <param name="databaseStoreService">The database store service.</param>
    /// <returns></returns>
    /// <exception cref="System.ArgumentNullException">databaseStoreService</exception>
    private IDbCommand? GetLoadFreeTagsByReferenceIdsCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        if (databaseStoreService == null)
        {
            throw new ArgumentNullException(nameof(databaseStoreService));
        }

        if (_freeTagTable == null)
        {
            throw new InvalidOperationException($"{nameof(_freeTagTable)} is undefined");
        }

        var freeTagTableAlias = "FTAG";
        var temporaryIdTableAlias = "TMPIDS";

        var freeTagColumnNames = databaseStoreService.GetDataManipulationService<FreeTag>().UseAllColumns().GetColumnNames(freeTagTableAlias);
        var queryBuilder = new StringBuilder();
        queryBuilder.Append("SELECT ");
        queryBuilder.Append($" {freeTagColumnNames}");
        queryBuilder.Append($" FROM #{_temporaryTableName} as {temporaryIdTableAlias}");
        queryBuilder.Append($" INNER JOIN [{_freeTagTable.Name}] AS {freeTagTableAlias}");
        // Joining on the reference id returns every tag whose TagEntityReferenceId is in the id
        // list; the ids are made distinct before they reach the temporary table's primary key.
        queryBuilder.Append($" ON {temporaryIdTableAlias}.{nameof(TemporaryIdTable.ReferenceId)} = {freeTagTableAlias}.{_freeTagTable.Columns[nameof(FreeTag.TagEntityReferenceId)].Name}");

        var query = queryBuilder.ToString();
        var selectCommand = databaseStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        databaseStoreService.AssignTransactionOrConnection(selectCommand);

        return selectCommand;
    }

    /// <summary>
    ///     Gets the create temporary identifier table command.
    /// </summary>
    /// <param name="dataStoreService">The data store service.</param>
    /// <returns></returns>
    private IDbCommand? GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var commandBuilder = new StringBuilder();
        commandBuilder.Append($"CREATE TABLE #{_temporaryTableName} (");
        commandBuilder.Append($" [{nameof(TemporaryIdTable.ReferenceId)}] uniqueIdentifier NOT NULL);");
        // The primary key is added after creation so it can carry a name derived from the unique
        // table name and a new GUID per call, as constraint names are shared by all sessions.
        commandBuilder.Append($" ALTER TABLE #{_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.ReferenceId)} ASC)");

        var query = commandBuilder.ToString();

        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        dataStoreService.AssignTransactionOrConnection(dbCommand);
        return dbCommand;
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
    ///     Gets the drop temporary identifier table command.
    /// </summary>
    /// <param name="dataStoreService">The data store service.</param>
    /// <returns></returns>
    private IDbCommand? GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var commandBuilder = new StringBuilder();
        commandBuilder.Append($"DROP TABLE #{_temporaryTableName};");

        var query = commandBuilder.ToString();

        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        // Unlike the other builders, connection and transaction are set directly here rather than
        // through AssignTransactionOrConnection.
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();
        return dbCommand;
    }

    /// <summary>
    ///     Gets the insert identifiers into temporary identifier table command.
    /// </summary>
    /// <param name="dataStoreService">The data store service.</param>
    /// <param name="referenceIds">The free tag reference ids.</param>
    /// <returns></returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> referenceIds)
    {
        var queryBuilder = new StringBuilder();
        queryBuilder.Append($"INSERT INTO #{_temporaryTableName} ([{nameof(TemporaryIdTable.ReferenceId)}])");

        var dbDataParameters = new List<IDbDataParameter>();
        var parameterAppendix = 0;
        var seperator = " ";

        foreach (var id in referenceIds)
        {
            // Parameter names are numbered from zero per statement, e.g. @ReferenceId0 through
            // @ReferenceId49 for a full chunk.
            var parameterName = $"@{nameof(TemporaryIdTable.ReferenceId)}{parameterAppendix++}";
            var parameter = dataStoreService.GetDbCommandParameterService()
                .Create(parameterName,
                    id,
                    false,
                    DatabaseColumnType.UniqueIdentifier,
                    null,
                    ParameterDirection.Input);

            dbDataParameters.Add(parameter);
            // Builds INSERT ... SELECT @p0 UNION ALL SELECT @p1 ..., one row per id; the first
            // separator is a plain space.
            queryBuilder.Append($"{seperator} SELECT {parameterName}");

            seperator = " UNION ALL ";
        }

        var query = queryBuilder.ToString();

        var statementCommand = dataStoreService.GetDbCommandCreationService().Create(query, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());

        foreach (var dbDataParameter in dbDataParameters)
        {
            statementCommand.Parameters?.Add(dbDataParameter);
        }

        dataStoreService.AssignTransactionOrConnection(statementCommand);

        return statementCommand;
    }

    /// <summary>
    ///     Initializes this instance.
    /// </summary>
    private void Initialize()
    {
        // Double-checked: the unlocked read avoids the lock after the first call, and the re-check
        // inside the lock stops two threads both loading the schema.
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

            // The schema table is cached before the flag is set, so a thread that sees the flag
            // already has the table.
            _freeTagTable = _schemaInformationService[typeof(FreeTag)];
            _isInitialized = true;
        }
    }
}
