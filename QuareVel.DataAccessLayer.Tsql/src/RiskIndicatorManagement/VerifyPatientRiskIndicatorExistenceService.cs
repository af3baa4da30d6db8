/*
 * Checks which of a given set of patient and risk indicator id pairs already exist in the
 * database. It copies the pairs in chunks of 50 into a session temporary table with a unique name.
 * It then joins that table with the patient risk indicator table to load the matching rows, and
 * drops the temporary table. Every command is bound to the same connection and transaction from
 * the data store, which lets later commands see the temporary table the first one created. The
 * synchronous and asynchronous entry points run the same steps in the same order; on any failure
 * they log, attempt the drop and rethrow.
 */
using System.Data;
using System.Diagnostics;
using System.Text;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.RiskIndicatorManagement.Model;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.DataAccessLayer.Tsql.RiskIndicatorManagement;

internal class VerifyPatientRiskIndicatorExistenceService : IVerifyPatientRiskIndicatorExistenceService
{
    /// <summary>
    /// Only the names of these properties are used, through nameof, as the temporary table's column
    /// names and in the SQL text built below.
    /// </summary>
    private static class TemporaryIdTable
    {
        public static Guid? PatientId { get; set; }
        public static Guid? RiskIndicatorId { get; set; }
    }

    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    /// <summary>
    /// The '#' prefix makes this a local temporary table in T-SQL, visible only to the session that
    /// created it. Hyphens in the Guid become underscores because the name is written into the SQL
    /// without brackets. The name is fixed per instance, so each call on the same instance creates,
    /// uses and drops a table of that same name.
    /// </summary>
    private readonly string _temporaryTableName =
        $"#TMPATRISKMIS_{Guid.NewGuid().ToString().Replace("-", "_")}";

    /// <summary>
    /// Both dependencies must be non-null; the logger is created from the factory under the layer's
    /// shared logger name.
    /// </summary>
    public VerifyPatientRiskIndicatorExistenceService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService
                                   ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns only those input pairs that have a stored row, as entities loaded from the database.
    /// Example: given pairs A, B and C where only B is stored, the result holds one entity for B.
    /// An empty input creates and drops the table without any insert and returns an empty list.
    /// </summary>
    public IEnumerable<PatientRiskIndicator> VerifyExistence(
        IEnumerable<PatientRiskIndicator> patientRiskIndicators)
    {
        if (patientRiskIndicators == null)
        {
            throw new ArgumentNullException(nameof(patientRiskIndicators));
        }

        // The input is materialised once so the chunk loop can Skip and Take over it repeatedly
        // without enumerating the caller's sequence again.
        var associations = patientRiskIndicators.ToList();
        // The data store is obtained before the try block, so a failure here propagates without
        // being logged and without a drop attempt.
        var databaseStoreService =
            _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql
                        .DataStorePatientAndTests);

        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            stopwatch.Start();
            // The table must exist before any insert, and creating it through the store's
            // connection ties it to the session that every following command uses.
            databaseStoreService.GetDbCommandExecutionService()
                .ExecuteNonQuery(
                    GetCreateTemporaryIdTableCommand(databaseStoreService));
            stopwatch.Stop();
            _logger.Debug(
                $"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();
            const int chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            // Each pass takes the next 50 pairs, so each insert carries at most 100 parameters.
            // With 120 pairs the passes insert 50, 50 and 20, and a fourth pass finds an empty
            // chunk and ends the loop.
            while (isDataAvailable)
            {
                var associationChunk = associations
                    .Skip(processedIds)
                    .Take(chunkSize)
                    .ToList();
                if (!associationChunk.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertValueRows =
                    GetInsertAssociationIdsIntoTemporaryIdTableCommand(
                        databaseStoreService,
                        associationChunk);
                // A pair repeated in the input breaks the temporary table's primary key, so the
                // insert throws and control moves to the catch block.
                databaseStoreService.GetDbCommandExecutionService()
                    .ExecuteScalar(insertValueRows);
                // The offset advances by the real chunk size, so after a short last chunk the next
                // Skip lands past the end and yields an empty chunk.
                processedIds += associationChunk.Count;
            }

            stopwatch.Stop();
            _logger.Debug(
                $"Insert of {associations.Count} associations into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();
            // The join is built only after every chunk has been inserted, so it sees the full set
            // of pairs.
            var patientRisksLoadCommand =
                GetPatientRisksLoadCommand(
                    databaseStoreService);
            var entitiesProviderService =
                databaseStoreService
                    .GetEntitiesProviderService<PatientRiskIndicator
                    >();
            // ToList reads the rows now, while the temporary table still exists, before the drop
            // further down.
            var existingPatientRiskIndicators =
                entitiesProviderService
                    .Get(patientRisksLoadCommand)
                    .ToList();
            stopwatch.Stop();
            _logger.Debug(
                $"Loading {existingPatientRiskIndicators.Count()} associations took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Restart();
            // The drop runs here on success; if an earlier step throws, the catch block drops
            // the table.
            var dropTemporaryTableCommand =
                GetDropTemporaryIdTableCommand(
                    databaseStoreService);
            databaseStoreService.GetDbCommandExecutionService()
                .ExecuteNonQuery(dropTemporaryTableCommand);
            stopwatch.Stop();
            _logger.Debug(
                $"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            return existingPatientRiskIndicators;
        }
        catch (Exception ex)
        {
            // The error is logged, the drop is attempted, and the bare throw then rethrows the
            // original exception with its stack trace intact.
            _logger.Error(ex,
                "Failure while loading existing patient risk indicators associations.");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }
    }

    /// <summary>
    /// Runs the same steps as VerifyExistence, awaiting each database call and passing the
    /// cancellation token to it. A cancellation surfaces as an exception and takes the same catch
    /// path, which drops the table.
    /// </summary>
    public async Task<IEnumerable<PatientRiskIndicator>> VerifyExistenceAsync(
        IEnumerable<PatientRiskIndicator> patientRiskIndicators, CancellationToken cancellationToken)
    {
        if (patientRiskIndicators == null)
        {
            throw new ArgumentNullException(nameof(patientRiskIndicators));
        }

        var associations = patientRiskIndicators.ToList();
        var databaseStoreService =
            _dataStoreFactoryService
                .GetStarted<IProvideDatabaseDataStoreService>(
                    DependencyRegistrationDataAccessServiceTsql
                        .DataStorePatientAndTests);

        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            stopwatch.Start();
            await databaseStoreService.GetDbCommandExecutionService()
                .ExecuteNonQueryAsync(
                    GetCreateTemporaryIdTableCommand(databaseStoreService),
                    cancellationToken);
            stopwatch.Stop();
            _logger.Debug(
                $"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();
            const int chunkSize = 50;
            var isDataAvailable = true;
            var processedIds = 0;
            while (isDataAvailable)
            {
                var associationChunk = associations
                    .Skip(processedIds)
                    .Take(chunkSize)
                    .ToList();
                if (!associationChunk.Any())
                {
                    isDataAvailable = false;
                    continue;
                }

                var insertValueRows =
                    GetInsertAssociationIdsIntoTemporaryIdTableCommand(
                        databaseStoreService,
                        associationChunk);
                await databaseStoreService.GetDbCommandExecutionService()
                    .ExecuteScalarAsync(insertValueRows, cancellationToken);
                processedIds += associationChunk.Count;
            }

            stopwatch.Stop();
            _logger.Debug(
                $"Insert of {associations.Count} associations into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            stopwatch.Start();
            var patientRisksLoadCommand =
                GetPatientRisksLoadCommand(
                    databaseStoreService);
            var entitiesProviderService =
                databaseStoreService
                    .GetEntitiesProviderService<PatientRiskIndicator
                    >();
            var existingPatientRiskIndicators =
                (await entitiesProviderService.GetAsync(patientRisksLoadCommand,
                    cancellationToken)).ToList();
            stopwatch.Stop();
            _logger.Debug(
                $"Loading {existingPatientRiskIndicators.Count()} associations took {stopwatch.ElapsedMilliseconds:N0} ms");

            stopwatch.Restart();
            var dropTemporaryTableCommand =
                GetDropTemporaryIdTableCommand(
                    databaseStoreService);
            await
                databaseStoreService.GetDbCommandExecutionService()
                    .ExecuteNonQueryAsync(dropTemporaryTableCommand,
                        cancellationToken);
            stopwatch.Stop();
            _logger.Debug(
                $"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");

            return existingPatientRiskIndicators;
        }
        catch (Exception ex)
        {
            _logger.Error(ex,
                "Failure while loading existing patient risk indicators associations.");
            // The cleanup drop is synchronous and is not given the token, so a cancelled call
            // still attempts to drop the table.
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }
    }

    /// <summary>
    /// Builds a SELECT that inner-joins the temporary table with the patient risk indicator table
    /// on both ids, so a row comes back only when both ids of a pair match a stored row. Its shape
    /// is: SELECT &lt;columns&gt; FROM &lt;temp table&gt; as TMPIDS INNER JOIN [&lt;table&gt;] as
    /// PARI ON PARI.&lt;patient column&gt; = TMPIDS.PatientId AND PARI.&lt;risk column&gt; =
    /// TMPIDS.RiskIndicatorId.
    /// </summary>
    private IDbCommand GetPatientRisksLoadCommand(
        IProvideDatabaseDataStoreService databaseStoreService)
    {
        const string patientRiskIndicatorsTableAlias = "PARI";
        // Limiting the data manipulation service to the two id columns limits the selected column
        // list to them; its schema supplies the real table and column names for the join.
        var dmsLoad =
            databaseStoreService
                .GetDataManipulationService<PatientRiskIndicator>()
                .UseColumn(p => p.PatientId)
                .UseColumn(p => p.RiskIndicatorId);
        IDatabaseTable patientRiskIndicatorsTable = dmsLoad.GetSchema();
        var columnNames =
            dmsLoad.GetColumnNames(patientRiskIndicatorsTableAlias);
        var queryBuilder = new StringBuilder();
        queryBuilder.Append(("SELECT "));
        queryBuilder.Append($" {columnNames}");
        queryBuilder.Append(($" FROM {_temporaryTableName} as TMPIDS"));
        queryBuilder.Append(
            $" INNER JOIN [{patientRiskIndicatorsTable.Name}] as {patientRiskIndicatorsTableAlias}");
        // GetColumnName maps the model's property names to the table's column names. The temporary
        // table side uses the property names directly because the table was created with them.
        queryBuilder.Append(
            $" ON  {patientRiskIndicatorsTableAlias}.{patientRiskIndicatorsTable.GetColumnName("PatientId")}       = TMPIDS.{nameof(TemporaryIdTable.PatientId)}");
        queryBuilder.Append(
            $" AND {patientRiskIndicatorsTableAlias}.{patientRiskIndicatorsTable.GetColumnName("RiskIndicatorId")} = TMPIDS.{nameof(TemporaryIdTable.RiskIndicatorId)}");

        var sqlQuery = queryBuilder.ToString();
        var patientRisksLoadCommand =
            databaseStoreService.GetDbCommandCreationService().Create(
                sqlQuery);
        patientRisksLoadCommand.Connection =
            databaseStoreService.GetDbConnection();
        patientRisksLoadCommand.Transaction =
            databaseStoreService.GetDbTransaction();
        return patientRisksLoadCommand;
    }

    /// <summary>
    /// Builds one batch holding CREATE TABLE for two non-null uniqueidentifier columns and an ALTER
    /// TABLE that adds a composite primary key over both, bound to the store's connection and
    /// transaction.
    /// </summary>
    private IDbCommand GetCreateTemporaryIdTableCommand(
        IProvideDatabaseDataStoreService dataStoreService)
    {
        var idTableCreationQueryBuilder = new StringBuilder();
        idTableCreationQueryBuilder.Append(
            $"CREATE TABLE {_temporaryTableName} (");
        idTableCreationQueryBuilder.Append(
            $"  [{nameof(TemporaryIdTable.PatientId)}] uniqueIdentifier NOT NULL");
        idTableCreationQueryBuilder.Append(
            $", [{nameof(TemporaryIdTable.RiskIndicatorId)}] uniqueIdentifier NOT NULL");
        idTableCreationQueryBuilder.Append(");");
        // The constraint name joins the table name with a fresh Guid in N format (32 hex digits,
        // no hyphens), so each creation gets its own constraint name.
        idTableCreationQueryBuilder.Append(
            $" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.PatientId)}, {nameof(TemporaryIdTable.RiskIndicatorId)} ASC)");
        var idTableCreationSqlStatement =
            idTableCreationQueryBuilder.ToString();
        var idTableCreationCommand = dataStoreService
            .GetDbCommandCreationService()
            .Create(idTableCreationSqlStatement);
        idTableCreationCommand.Connection = dataStoreService.GetDbConnection();
        idTableCreationCommand.Transaction = dataStoreService.GetDbTransaction();
        return idTableCreationCommand;
    }

    /// <summary>
    /// Used only on the failure path. Any error from the drop is logged and swallowed, so the
    /// caller sees the exception that led here. The drop can fail, for example, when the create
    /// command itself threw and no table exists.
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
    /// The drop uses the same connection and transaction as the create, which it needs in order to
    /// reach the session's temporary table.
    /// </summary>
    private IDbCommand GetDropTemporaryIdTableCommand(
        IProvideDatabaseDataStoreService dataStoreService)
    {
        var idTableCreationQueryBuilder = new StringBuilder();
        idTableCreationQueryBuilder.Append(
            $"DROP TABLE {_temporaryTableName};");
        var idTableCreationSqlStatement =
            idTableCreationQueryBuilder.ToString();
        var idTableCreationCommand = dataStoreService
            .GetDbCommandCreationService()
            .Create(idTableCreationSqlStatement);
        idTableCreationCommand.Connection = dataStoreService.GetDbConnection();
        idTableCreationCommand.Transaction = dataStoreService.GetDbTransaction();
        return idTableCreationCommand;
    }

    private IDbCommand GetInsertAssociationIdsIntoTemporaryIdTableCommand(
        IProvideDatabaseDataStoreService dataStoreService, IEnumerable<PatientRiskIndicator> patientRiskIndicators)
    {
        var insertValueQueryBuilder = new StringBuilder();
        insertValueQueryBuilder.Append(
            $"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.PatientId)}], [{nameof(TemporaryIdTable.RiskIndicatorId)}])");
        var parameterList = new List<IDbDataParameter>();
        // The index restarts at 0 for each chunk; parameter names only need to be unique within
        // one command, and each chunk gets its own command.
        var parameterIndex = 0;
        // Starts as a blank so the first SELECT has no UNION ALL in front of it; after the first
        // pair it switches to UNION ALL.
        var unionStatement = " ";
        foreach (var patientRiskIndicator in patientRiskIndicators)
        {
            var patientIdParameterName =
                $"@{nameof(TemporaryIdTable.PatientId)}{parameterIndex}";
            var riskIndicatorIdParameterName =
                $"@{nameof(TemporaryIdTable.RiskIndicatorId)}{parameterIndex}";
            parameterIndex++;
            // The ids go in as typed uniqueidentifier input parameters instead of being written
            // into the SQL text.
            var patientIdParameter =
                dataStoreService
                    .GetDbCommandParameterService()
                    .Create(
                        patientIdParameterName,
                        patientRiskIndicator.PatientId,
                        false,
                        DatabaseColumnType.TSqlUniqueIdentifier,
                        null, ParameterDirection.Input);
            var riskIndicatorIdParameter =
                dataStoreService
                    .GetDbCommandParameterService()
                    .Create(
                        riskIndicatorIdParameterName,
                        patientRiskIndicator.RiskIndicatorId,
                        false,
                        DatabaseColumnType.TSqlUniqueIdentifier,
                        null, ParameterDirection.Input);
            parameterList.Add(patientIdParameter);
            parameterList.Add(riskIndicatorIdParameter);
            insertValueQueryBuilder.Append(
                $"{unionStatement} SELECT {patientIdParameterName}, {riskIndicatorIdParameterName}");
            unionStatement = " UNION ALL ";
        }

        var insertInformationIdsIntoIdTableSqlStatement =
            insertValueQueryBuilder.ToString();
        var insertInformationIdsIntoIdTableCommand =
            dataStoreService
                .GetDbCommandCreationService()
                .Create(
                    insertInformationIdsIntoIdTableSqlStatement);
        foreach (var parameter in parameterList)
        {
            insertInformationIdsIntoIdTableCommand.Parameters?.Add(parameter);
        }

        insertInformationIdsIntoIdTableCommand.Connection =
            dataStoreService.GetDbConnection();
        insertInformationIdsIntoIdTableCommand.Transaction =
            dataStoreService.GetDbTransaction();
        return insertInformationIdsIntoIdTableCommand;
    }
}
