using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;
using PATH.Database.Contracts.Model.Schema.Column;
using System.Data;
using System.Linq.Expressions;
using System.Text;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest.CombinedTestResults;

/// <summary>
/// Data access service that provides the saving of sequenced audiology test results.
/// </summary>
internal class SaveSequencedAudiologyTestResultDataAccessService : ISaveSequencedAudiologyTestResultDataAccessService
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
    /// Initializes a new instance of the <see cref="SaveSequencedAudiologyTestResultDataAccessService"/> class.<br/>
    /// with the specified parameters.
    /// </summary>
    /// <param name="logFactoryService">
    /// The <see cref="ILogFactoryService"/> instance that creates new loggers.
    /// </param>
    /// <param name="dataStoreFactoryService">
    /// The <see cref="IProvideDataStoreFactoryService"/> instance that creates operational data stores.
    /// </param>
    /// <exception cref="ArgumentNullException"/>
    public SaveSequencedAudiologyTestResultDataAccessService(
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
    /// Saves the specified collection of sequence group conclusions.
    /// </summary>
    /// <param name="dtoCombinedAudiologyTestResultList">
    /// The instances to save.
    /// </param>
    /// <exception cref="ArgumentNullException"/>
    /// <exception cref="Exception"/>
    public void Save(IEnumerable<DtoCombinedAudiologyTestResult> dtoCombinedAudiologyTestResultList)
    {
        /* --- Check arguments -------------------- */
        if (dtoCombinedAudiologyTestResultList == null)
            throw new ArgumentNullException(nameof(dtoCombinedAudiologyTestResultList));

        // The input is materialised once for chunking. Unlike the load service, an empty input
        // still creates the table, runs an UPDATE that matches nothing, and then drops the table.
        var dtoCombinedAudiologyTestResultArray = dtoCombinedAudiologyTestResultList.ToArray();
        var databaseStoreService                = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            // The staging table must exist before any chunk is inserted, and all later commands
            // have to run on the same session.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

            // Each chunk of up to 50 results produces four parameters per element, so a full chunk
            // sends 200 parameters in one statement.
            var chunkSize      = 50;
            var isDataAvailable = true;
            var processedIds    = 0;
            while (isDataAvailable)
            {
                // Null elements still count toward the chunk size, and the insert builder skips
                // them. If a chunk is made up only of nulls, the INSERT gets no SELECT clause and
                // fails.
                var chunkElements = dtoCombinedAudiologyTestResultArray.Skip(processedIds).Take(chunkSize).ToList();
                if (!chunkElements.Any())
                    isDataAvailable = false;
                else
                {
                    var insertIdsIntoTableCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkElements);
                    databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(insertIdsIntoTableCommand);

                    processedIds += chunkElements.Count;
                }
            }

            var executeInsertOrUpdateCommand = GetUpdateCommand(databaseStoreService);
            // The update runs only after every chunk is staged, so all results are applied in one
            // set-based statement.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(executeInsertOrUpdateCommand);

            var dropTemporaryIdTableCommand  = GetDropTemporaryIdTableCommand(databaseStoreService);
            // The drop only runs on success. If an earlier step fails, the temporary table stays
            // until the session ends.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryIdTableCommand);
        }
        catch (Exception ex)
        {
            // The exception is logged and rethrown unchanged.
            _logger.Error(ex, $"Failure while saving sequenced audiology test results (sync).");
            throw;
        }
    }

    /// <summary>
    /// (Asynchronously) saves the specified sequence group conclusions.
    /// </summary>
    /// <param name="dtoCombinedAudiologyTestResultList">
    /// The instances to save.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token for this asynchronous task.
    /// </param>
    /// <exception cref="ArgumentNullException"/>
    /// <exception cref="Exception"/>
    public async Task SaveAsync(IEnumerable<DtoCombinedAudiologyTestResult> dtoCombinedAudiologyTestResultList, CancellationToken cancellationToken)
    {
        /* --- Check arguments -------------------- */
        if (dtoCombinedAudiologyTestResultList == null)
            throw new ArgumentNullException(nameof(dtoCombinedAudiologyTestResultList));

        // The input is materialised once for chunking. An empty input still creates the table,
        // runs the update and drops the table.
        var audiologyTestList       = dtoCombinedAudiologyTestResultList.ToArray();
        var databaseStoreService    = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);
        try
        {
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

            var chunkSize      = 50;
            var isDataAvailable = true;
            var processedIds    = 0;
            while (isDataAvailable)
            {
                var chunkTests = audiologyTestList.Skip(processedIds).Take(chunkSize).ToList();
                // The loop ends when Skip goes past the end of the array. Null elements are
                // counted here but skipped by the insert builder.
                if (!chunkTests.Any())
                    isDataAvailable = false;
                else
                {
                    var insertIdsIntoTableCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkTests);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(insertIdsIntoTableCommand, cancellationToken);

                    processedIds += chunkTests.Count;
                }
            }

            IDbCommand executeInsertOrUpdateCommand = GetUpdateCommand(databaseStoreService);
            // Every chunk has to be staged before this single set-based UPDATE runs.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(executeInsertOrUpdateCommand, cancellationToken);

            var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            // The drop is skipped on failure or cancellation, and the table then lives on until
            // the session ends.
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while saving sequenced audiology test results (async).");
            throw;
        }
    }

    /// <summary>
    /// Gets an update DB command to update the loaded sequence results.
    /// </summary>
    /// <param name="dataStoreService">
    /// The <see cref="IProvideDatabaseDataStoreService"/> instance that is used for temporary database processing.
    /// </param>
    /// <returns>
    /// A DB command to update the loaded sequence results.
    /// </returns>
    private IDbCommand GetUpdateCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        // Only these four columns are registered. PatientId and SequenceGroupId are used for
        // matching, and the two ear results are the only values that get written.
        var dataManipulationService = dataStoreService
            .GetDataManipulationService<AudiologyTestInformation>()
            .UseColumn(at => at.PatientId)
            .UseColumn(at => at.SequenceGroupId)
            .UseColumn(at => at.LeftEarTestSequenceResult)
            .UseColumn(at => at.RightEarTestSequenceResult);
        var tableSchema             = dataManipulationService.GetSchema();

        var statementBuilder        = new StringBuilder();
        statementBuilder.Append($"UPDATE {tableSchema.Name} SET ");
        // Both ear results are overwritten with the staged values, and a null staged value sets
        // the column to NULL.
        statementBuilder.Append($" {tableSchema.Name}.{tableSchema.GetColumnName(nameof(AudiologyTestInformation.LeftEarTestSequenceResult))}"  + $"  = {_temporaryTableName}.{nameof(TemporaryIdTable.LeftEarTestSequenceResult)}");
        statementBuilder.Append($",{tableSchema.Name}.{tableSchema.GetColumnName(nameof(AudiologyTestInformation.RightEarTestSequenceResult))}" + $" = {_temporaryTableName}.{nameof(TemporaryIdTable.RightEarTestSequenceResult)}");
        // The UPDATE ... FROM joins the target table to the staging table. Rows with no matching
        // pair in the staging table are left unchanged.
        statementBuilder.Append($" FROM {_temporaryTableName}");
        // A row matches only when both PatientId and SequenceGroupId are equal, and the pair is
        // the staging table's primary key, so each target row gets at most one source.
        statementBuilder.Append($" WHERE {tableSchema.Name}.{tableSchema.GetColumnName(nameof(AudiologyTestInformation.PatientId))}"      + $"       = {_temporaryTableName}.{nameof(TemporaryIdTable.PatientId)}");
        statementBuilder.Append($"   AND {tableSchema.Name}.{tableSchema.GetColumnName(nameof(AudiologyTestInformation.SequenceGroupId))}" + $" = {_temporaryTableName}.{nameof(TemporaryIdTable.SequenceGroupId)}");

        var computationCommandText  = statementBuilder.ToString();
        var result                  = dataStoreService
            .GetDbCommandCreationService().Create(computationCommandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        // The update has to run on the session that owns the temporary table.
        dataStoreService.AssignTransactionOrConnection(result);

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
        var statementBuilder        = new StringBuilder();
        statementBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
        // The two key columns are NOT NULL and make up the composite primary key, so a repeated
        // pair in the input makes the insert fail.
        statementBuilder.Append($"  [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL");
        statementBuilder.Append($" ,[{nameof(TemporaryIdTable.SequenceGroupId)}] uniqueIdentifier NOT NULL");
        // The result columns allow NULL so that an ear with no combined result can be staged.
        statementBuilder.Append($" ,[{nameof(TemporaryIdTable.LeftEarTestSequenceResult)}] int");
        statementBuilder.Append($" ,[{nameof(TemporaryIdTable.RightEarTestSequenceResult)}] int");
        statementBuilder.Append($" );");
        // The constraint name contains the per-instance table name, which keeps it distinct.
        statementBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)}, {nameof(TemporaryIdTable.SequenceGroupId)} ASC)");

        var computationCommandText  = statementBuilder.ToString();
        var result                  = dataStoreService
            .GetDbCommandCreationService().Create(computationCommandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        dataStoreService.AssignTransactionOrConnection(result);

        return result;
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
        var statementBuilder        = new StringBuilder();
        statementBuilder.Append($"DROP TABLE {_temporaryTableName};");

        var computationCommandText  = statementBuilder.ToString();
        var result                  = dataStoreService
            .GetDbCommandCreationService().Create(computationCommandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());
        // Connection and transaction are set explicitly so the drop runs on the session that
        // created the table.
        result.Connection           = dataStoreService.GetDbConnection();
        result.Transaction          = dataStoreService.GetDbTransaction();

        return result;
    }

    /// <summary>
    /// Gets a DB command to insert the specified chunk of audiology tests into the temporary Id table.
    /// </summary>
    /// <param name="dataStoreService">
    /// The <see cref="IProvideDatabaseDataStoreService"/> instance that is used for temporary database processing.
    /// </param>
    /// <param name="audiologyTestChunk">
    /// The chunk of audiology tests to insert into the temporary Id table.
    /// </param>
    /// <returns>
    /// A DB command to insert the specified chunk of audiology tests into the temporary Id table.
    /// </returns>
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<DtoCombinedAudiologyTestResult> audiologyTestChunk)
    {
        var statementBuilder        = new StringBuilder();
        statementBuilder.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}], [{nameof(TemporaryIdTable.SequenceGroupId)}], [{nameof(TemporaryIdTable.LeftEarTestSequenceResult)}], [{nameof(TemporaryIdTable.RightEarTestSequenceResult)}])");

        var parameters     = new List<IDbDataParameter>();
        var index          = 0;
        var selectSeparator = " ";
        foreach (var audiologyTest in audiologyTestChunk)
        {
            // Null elements are skipped without advancing the index, so parameter suffixes stay
            // consecutive over the rows that are actually inserted.
            if (audiologyTest != null)
            {
                var patientIdParameterAlias = $"@{nameof(TemporaryIdTable.PatientId)}{index}";
                var patientIdParameter      = dataStoreService.GetDbCommandParameterService()
                    .Create(patientIdParameterAlias, audiologyTest.PatientId, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                parameters.Add(patientIdParameter);

                var sequenceIdParameterAlias = $"@{nameof(TemporaryIdTable.SequenceGroupId)}{index}";
                var sequenceIdParameter      = dataStoreService.GetDbCommandParameterService()
                    .Create(sequenceIdParameterAlias, audiologyTest.SequenceGroupId, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
                parameters.Add(sequenceIdParameter);

                var leftEarSequenceResultParameterAlias = $"@{nameof(TemporaryIdTable.LeftEarTestSequenceResult)}{index}";
                var leftEarSequenceResultParameter      = dataStoreService.GetDbCommandParameterService()
                    .Create(leftEarSequenceResultParameterAlias, (int?)audiologyTest.LeftEarCombinedTestResult, true, DatabaseColumnType.Int, null, ParameterDirection.Input);
                parameters.Add(leftEarSequenceResultParameter);

                var rightEarSequenceResultParameterAlias = $"@{nameof(TemporaryIdTable.RightEarTestSequenceResult)}{index}";
                var rightEarSequenceResultParameter      = dataStoreService.GetDbCommandParameterService()
                    .Create(rightEarSequenceResultParameterAlias, (int?)audiologyTest.RightEarCombinedTestResult, true, DatabaseColumnType.Int, null, ParameterDirection.Input);
                parameters.Add(rightEarSequenceResultParameter);

                // One SELECT row per element is joined with UNION ALL, so one statement inserts
                // the whole chunk. With two elements the statement has two SELECTs and eight
                // parameters.
                statementBuilder.Append($"{selectSeparator} SELECT {patientIdParameterAlias}, {sequenceIdParameterAlias}, {leftEarSequenceResultParameterAlias}, {rightEarSequenceResultParameterAlias}");
                selectSeparator = " UNION ALL ";

                // The index only advances for rows that were added, which keeps every parameter
                // name unique within the command.
                index++;
            }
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
        public static Guid                                                                     PatientId                          { get; set; }
        public static Guid                                                                     SequenceGroupId                    { get; set; }
        /// <summary>
        /// Only the names of these members are used, through nameof, to build column names. Their
        /// types do not decide the SQL column types, which are set in the CREATE statement.
        /// </summary>
        public static short?                                                                    LeftEarTestSequenceResult          { get; set; }
        public static short?                                                                    RightEarTestSequenceResult         { get; set; }
    }

    #endregion
}
