using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using System.Data;
using System.Text;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest.CombinedTestResults;

/// <summary>
/// Data access service that provides the loading of sequenced audiology tests from a data store.
/// </summary>
internal class LoadSequencedAudiologyTestDataAccessService : ILoadSequencedAudiologyTestDataAccessService
{
    /* ------------------------------------------------------------------- > Fields, Constants */
    #region FIELDS/CONSTANTS

    /// <summary>
    /// Logger used for this component.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Creator of data stores.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// Name of the temporary table.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPATI_{Guid.NewGuid().ToString().Replace("-", "_")}";

    #endregion

    /* ------------------------------------------------------------------- > Constructors, Destructors, Finalizers */
    #region CONSTRUCTORS/DESTRUCTORS/FINALIZERS

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadSequencedAudiologyTestDataAccessService"/> class.<br/>
    /// with the specified parameters.
    /// </summary>
    /// <param name="logFactoryService">
    /// The <see cref="ILogFactoryService"/> instance that creates new loggers.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// The <see cref="IProvideDataStoreFactoryService"/> instance that creates operational data stores.
    /// </param>
    /// <exception cref="ArgumentNullException"/>
    public LoadSequencedAudiologyTestDataAccessService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        /* --- Init activity logger -------------- */
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        /* --- Init dependencies ------------------ */
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    /* ------------------------------------------------------------------- > Methods */
    #region METHODS

    /// <summary>
    /// Loads the sequenced audiology tests with the specified sequence ids from the data store.
    /// </summary>
    /// <param name="sequenceIds">
    /// The collection of sequence group ids.
    /// </param>
    /// <returns>
    /// The collection of loaded sequenced audiology tests.
    /// </returns>
    /// <exception cref="ArgumentNullException"/>
    /// <exception cref="Exception"/>
    public IEnumerable<AudiologyTestInformation> LoadBySequenceIds(IEnumerable<Guid> sequenceIds)
    {
        /* --- Check arguments -------------------- */
        if (sequenceIds == null)
            throw new ArgumentNullException(nameof(sequenceIds));

        // The input is materialised once so it is enumerated a single time, both for the empty
        // check and for the chunking below.
        var sequenceIdList = sequenceIds.Distinct().ToArray();
        // With no ids there is nothing to join against, so the method returns before opening a
        // store or creating the temporary table.
        if (!sequenceIdList.Any())
            return [];

        var databaseStoreService     = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<AudiologyTestInformation> sequnencedAudiologyTestList;
        try
        {
            // The temporary table has to exist before any chunk is inserted. Its name starts with
            // '#', so SQL Server makes it a session-local temporary table that is only visible on
            // this connection.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

            // Each chunk becomes a single INSERT with one parameter per id, so 50 ids give 50
            // parameters in one statement. For example, 120 ids are sent in three batches of 50,
            // 50 and 20.
            var chunkSize      = 50;
            var isDataAvailable = true;
            var processedIds    = 0;
            while (isDataAvailable)
            {
                // Skip and Take walk the array by offset. Once processedIds reaches the array
                // length the chunk comes back empty and the loop ends.
                var chunkIds = sequenceIdList.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkIds.Any())
                    isDataAvailable = false;
                else
                {
                    var insertOrUpdateCommandInsertIdsChunk
                        = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    // The table's primary key is SequenceGroupId; the ids were made distinct above,
                    // so no chunk repeats an id, and any insert failure is rethrown below.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertOrUpdateCommandInsertIdsChunk);

                    processedIds += chunkIds.Count;
                }
            }

            // The load joins against the ids staged above, so it has to run after every chunk has
            // been inserted.
            var loadDataCommand  = GetLoadDataCommand(databaseStoreService);
            var entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
            // ToList forces the rows to be read now, while the temporary table still exists and
            // before it is dropped.
            sequnencedAudiologyTestList = entitiesProvider.Get(loadDataCommand).ToList();

            var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            // If an earlier step throws, the catch below drops the table, so a later call on the
            // same instance and session can create it again.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryIdTableCommand);
        }
        catch (Exception ex)
        {
            // The exception is logged here and rethrown unchanged, so callers still see the
            // original failure.
            _logger.Error(ex, $"Failure while loading sequenced audiology tests (sync).");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return sequnencedAudiologyTestList;
    }

    /// <summary>
    /// (Asynchronously) loads the sequenced audiology tests with the specified sequence ids from the data store.
    /// </summary>
    /// <param name="sequenceIds">
    /// The collection of sequence group ids.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token for this asynchronous task.
    /// </param>
    /// <returns>
    /// The collection of loaded sequenced audiology tests.
    /// </returns>
    /// <exception cref="ArgumentNullException"/>
    /// <exception cref="Exception"/>
    public async Task<IEnumerable<AudiologyTestInformation>> LoadBySequenceIdsAsync(
        IEnumerable<Guid> sequenceIds, CancellationToken cancellationToken)
    {
        /* --- Check arguments -------------------- */
        if (sequenceIds == null)
            throw new ArgumentNullException(nameof(sequenceIds));

        // The input is materialised once so it is enumerated a single time, both for the empty
        // check and for the chunking below.
        var sequenceIdList = sequenceIds.Distinct().ToArray();
        // With no ids there is nothing to join against, so the method returns before opening a
        // store or creating the temporary table.
        if (!sequenceIdList.Any())
            return [];

        var databaseStoreService     = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        IEnumerable<AudiologyTestInformation> sequnencedAudiologyTestList;
        try
        {
            // The temporary table has to exist before any chunk is inserted, and the create,
            // inserts, select and drop all depend on running on the same session.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

            // Each chunk holds up to 50 ids, and each id becomes one parameter in a single INSERT
            // statement.
            var chunkSize      = 50;
            var isDataAvailable = true;
            var processedIds    = 0;
            while (isDataAvailable)
            {
                var chunkIds = sequenceIdList.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkIds.Any())
                    isDataAvailable = false;
                else
                {
                    var insertOrUpdateCommandInsertIdsChunk
                        = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    // The primary key on SequenceGroupId rejects duplicate ids, and that error is
                    // logged and rethrown below.
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertOrUpdateCommandInsertIdsChunk, cancellationToken);

                    processedIds += chunkIds.Count;
                }
            }

            IDbCommand loadDataCommand  = GetLoadDataCommand(databaseStoreService);
            var        entitiesProvider = databaseStoreService.GetEntitiesProviderService<AudiologyTestInformation>();
            // The rows are materialised here so that they are read before the temporary table is
            // dropped.
            sequnencedAudiologyTestList      = (await entitiesProvider.GetAsync(loadDataCommand, cancellationToken)).ToList();

            var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            // If an earlier step throws or the operation is cancelled, the catch below drops the
            // table.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while loading sequenced audiology tests (async).");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return sequnencedAudiologyTestList;
    }

    /// <summary>
    /// Gets the command to load the data from temporary table.
    /// </summary>
    /// <param name="databaseStoreService">
    /// The <see cref="IProvideDatabaseDataStoreService"/> instance to use.
    /// </param>
    /// <returns>
    /// The DB command to load data from temporary table.
    /// </returns>
    private IDbCommand GetLoadDataCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        if (databaseStoreService == null)
            throw new ArgumentNullException(nameof(databaseStoreService));

        var dataManipulationService = databaseStoreService
            .GetDataManipulationService<AudiologyTestInformation>();
        var tableSchema             = dataManipulationService.GetSchema();

        var statementBuilder        = new StringBuilder();
        var temporaryTableAlias     = "TMPIDS";
        var testResultTableAlias    = "ATI";
        statementBuilder.Append("SELECT ");
        // Only columns from the ATI alias are selected, so each result row is one test row. A
        // sequence id with several tests produces several rows.
        statementBuilder.Append($" {dataManipulationService.UseAllColumns().GetColumnNames(testResultTableAlias)}");
        statementBuilder.Append($" FROM {_temporaryTableName} {temporaryTableAlias}");
        statementBuilder.Append($" INNER JOIN {tableSchema.Name} {testResultTableAlias}");
        // An INNER JOIN means sequence ids with no matching test rows simply add nothing to the
        // result.
        statementBuilder.Append($"         ON {testResultTableAlias}.{tableSchema.GetColumnName(nameof(TemporaryIdTable.SequenceGroupId))} = {temporaryTableAlias}.{nameof(TemporaryIdTable.SequenceGroupId)}");

        var computationCommandText  = statementBuilder.ToString();
        var result                  = databaseStoreService
            .GetDbCommandCreationService().Create(computationCommandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        // Connection and transaction are set explicitly so the select runs on the session that
        // owns the temporary table.
        result.Connection           = databaseStoreService.GetDbConnection();
        result.Transaction          = databaseStoreService.GetDbTransaction();

        return result;
    }

    /// <summary>
    /// Gets a command to create the temporary id table.
    /// </summary>
    /// <param name="dataStoreService">
    /// The <see cref="IProvideDatabaseDataStoreService"/> instance that is used for temporary database processing.
    /// </param>
    /// <returns>
    /// A DB command to create the temporary Id table.
    /// </returns>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var statementBuilder = new StringBuilder();
        // The table name, built from a GUID, is put straight into the SQL text because identifiers
        // cannot be passed as parameters.
        statementBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
        statementBuilder.Append($"  [{nameof(TemporaryIdTable.SequenceGroupId)}] uniqueIdentifier NOT NULL");
        statementBuilder.Append($" );");
        // The constraint name contains the temporary table name and a new Guid per call, so each
        // call gets a distinct constraint name.
        statementBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.SequenceGroupId)} ASC)");

        var computationCommandText  = statementBuilder.ToString();
        var result                  = dataStoreService
            .GetDbCommandCreationService().Create(computationCommandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        dataStoreService.AssignTransactionOrConnection(result);

        return result;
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
    /// Gets a command to drop the temporary id table.
    /// </summary>
    /// <param name="dataStoreService">
    /// The <see cref="IProvideDatabaseDataStoreService"/> instance that is used for temporary database processing.
    /// </param>
    /// <returns>
    /// A DB command to drop the temporary Id table.
    /// </returns>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var statementBuilder = new StringBuilder();
        statementBuilder.Append($"DROP TABLE {_temporaryTableName};");

        var computationCommandText  = statementBuilder.ToString();
        var result                  = dataStoreService
            .GetDbCommandCreationService().Create(computationCommandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        result.Connection           = dataStoreService.GetDbConnection();
        result.Transaction          = dataStoreService.GetDbTransaction();

        return result;
    }

    /// <summary>
    /// Gets a DB command to insert the specified ids into the temporary Id table.
    /// </summary>
    /// <param name="dataStoreService">
    /// The <see cref="IProvideDatabaseDataStoreService"/> instance that is used for temporary database processing.
    /// </param>
    /// <param name="sequenceIds">
    /// The ids to insert into the temporary Id table.
    /// </param>
    /// <returns>
    /// A DB command to insert the specified ids into the temporary Id table.
    /// </returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> sequenceIds)
    {
        var statementBuilder = new StringBuilder();
        // The ids are passed as parameters and combined with UNION ALL SELECT, so one statement
        // inserts the whole chunk. For two ids the text reads INSERT ... SELECT @SequenceGroupId0
        // UNION ALL SELECT @SequenceGroupId1.
        statementBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.SequenceGroupId)}])");

        var parameters     = new List<IDbDataParameter>();
        var index          = 0;
        var selectSeparator = " ";
        foreach (var sequenceId in sequenceIds)
        {
            // Parameter names get a running index so they stay unique within the statement. The
            // index restarts at 0 for every chunk, which is fine because each chunk is its own
            // command.
            var sequenceIdParameterAlias = $"@{nameof(TemporaryIdTable.SequenceGroupId)}{index++}";
            var sequenceIdParameter      = dataStoreService.GetDbCommandParameterService()
                .Create(sequenceIdParameterAlias, sequenceId, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
            parameters.Add(sequenceIdParameter);

            statementBuilder.Append($"{selectSeparator} SELECT {sequenceIdParameterAlias}");
            // The first SELECT needs no prefix, and every later SELECT is joined to the one before
            // it with UNION ALL.
            selectSeparator = " UNION ALL ";
        }

        var computationCommandText  = statementBuilder.ToString();
        var result                  = dataStoreService
            .GetDbCommandCreationService().Create(computationCommandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        foreach (var parameter in parameters)
            result.Parameters?.Add(parameter);
        dataStoreService.AssignTransactionOrConnection(result);

        return result;
    }

    #endregion

    /* ------------------------------------------------------------------- > Inner classes */
    #region INNER CLASSES

    /// <summary>
    /// Inner class that is used to describe the properties of a temporary id table.
    /// </summary>
    private static class TemporaryIdTable
    {
        /* --- Properties --------- */
        public static Guid SequenceGroupId { get; set; }
    }

    #endregion
}
