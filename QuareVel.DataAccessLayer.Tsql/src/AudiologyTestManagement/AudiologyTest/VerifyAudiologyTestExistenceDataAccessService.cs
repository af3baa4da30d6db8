/*
 * Takes a set of audiology test IDs and returns those found as TestDetailId in the audiology test
 * table, in a sync and an async form that follow the same steps. Each call removes duplicate IDs,
 * creates a local temporary table whose name is fixed per instance, inserts the IDs into it in
 * parameterized batches of 50, joins it against the test table, and drops it again. The private
 * helpers build every command and bind it to the connection and transaction of one started data
 * store, so later commands can see the temporary table. Because the table name is reused, the
 * table must be dropped before the next call; on any failure the catch block tries the drop and
 * rethrows.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Tsql;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace QuareVel.DataAccessLayer.Tsql.AudiologyTestManagement.AudiologyTest;

internal class VerifyAudiologyTestExistenceDataAccessService : IVerifyAudiologyTestExistenceDataAccessService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// The '#' prefix makes this a SQL Server local temporary table, visible only on the connection
    /// that created it. Hyphens are replaced because they are not allowed in an unquoted
    /// identifier. The Guid is drawn once per instance, so every call on this instance creates and
    /// drops a table with the same name.
    /// </summary>
    private readonly string _temporaryTableName = $"#TMPATIMIS_{Guid.NewGuid().ToString().Replace("-", "_")}";
    
    public VerifyAudiologyTestExistenceDataAccessService(ILogFactoryService logFactoryService, 
        IProvideDataStoreFactoryService dataStoreFactoryService)
    {
        // The factory is checked before it is used to create the logger, so a null argument gives
        // an ArgumentNullException naming the parameter.
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    

    public IEnumerable<Guid> VerifyExistenceByAudiologyTestId(IEnumerable<Guid> audiologyTestIds)
    {
        // Distinct matters because the temporary table's primary key rejects a repeated ID; for
        // example, input [A, A, B] becomes [A, B]. A null sequence fails here with LINQ's
        // ArgumentNullException.
        var idList = audiologyTestIds.Distinct().ToArray();
        
        // An input that is empty after Distinct is rejected before any database work happens.
        if (!idList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(audiologyTestIds));
        }

        // Every command in this call is built from this one store instance, so they share its
        // connection and transaction.
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<Guid> existingAudiologyTestIds;
        
        try
        {
            // Each phase is timed separately: the watch is reset after a phase is logged, so each
            // debug line shows only that phase's milliseconds.
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            
            // create temporary ID table
            stopwatch.Start();
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            // insert ids into temporary ID table
            stopwatch.Start();
            // Each inserted ID becomes one SQL parameter, so a batch holds at most 50 parameters.
            // For example, 120 IDs give batches of 50, 50 and 20; the fourth pass finds no IDs and
            // ends the loop.
            var chunkSize = 50;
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
                    var insertDriverCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    // The scalar result is ignored; only the rows inserted by the command matter.
                    databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertDriverCommand);
                    processedIds += chunkIds.Count;
                }
            }
            stopwatch.Stop();
            _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();
            
            // load all actually existing audiology test IDs in patients
            stopwatch.Start();
            var loadAudiologyTestIdsCommand = GetAudiologyTestLoadCommand(databaseStoreService);
            var loadAudiologyTestIdsService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
            // ToList reads every row before the drop command runs, so the returned list no longer
            // depends on the temporary table.
            existingAudiologyTestIds = loadAudiologyTestIdsService.Get(loadAudiologyTestIdsCommand).ToList();
            stopwatch.Stop();
            _logger.Debug($"Loading {existingAudiologyTestIds.Count()} audiology test IDs took {stopwatch.ElapsedMilliseconds:N0} ms");
            // Restart zeroes the watch and starts it again, so the next timing covers only the
            // drop.
            stopwatch.Restart();
            
            // drop temporary table
            var dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            // On an exception the catch below drops the temp table, so a later call on the same
            // instance can create a table with the same name.
            databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);
            stopwatch.Stop();
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception ex)
        {
            // The drop attempt does not throw on its own failure, and the bare throw then rethrows
            // the original exception with its stack trace.
            _logger.Error(ex, "Failure while loading existing audiology test IDs.");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return existingAudiologyTestIds;
    }
    
    /// <summary>
    /// Follows the same steps as the sync method. The token is passed to each awaited command, but
    /// the cleanup drop in the catch block runs synchronously.
    /// </summary>
    public async Task<IEnumerable<Guid>> VerifyExistenceByAudiologyTestIdAsync(IEnumerable<Guid> audiologyTestIds, CancellationToken cancellationToken)
    {
        var idList = audiologyTestIds.Distinct().ToArray();
        
        if (!idList.Any())
        {
            throw new ArgumentOutOfRangeException(nameof(audiologyTestIds));
        }
        
        var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

        IEnumerable<Guid> existingAudiologyTestIds;
        
        try
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            
            // create temporary ID table
            stopwatch.Start();
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
            stopwatch.Stop();
            _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();

            // insert ids into temporary ID table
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
                }
                else
                {
                    var insertDriverCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
                    await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertDriverCommand, cancellationToken);
                    processedIds += chunkIds.Count;
                }
            }
            stopwatch.Stop();
            _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Reset();
            
            // load all actually existing audiology test IDs in patients
            stopwatch.Start();
            var loadAudiologyTestIdsCommand = GetAudiologyTestLoadCommand(databaseStoreService);
            var loadAudiologyTestIdsService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
            // The awaited result is copied into a list before the temporary table is dropped.
            existingAudiologyTestIds = (await loadAudiologyTestIdsService.GetAsync(loadAudiologyTestIdsCommand, cancellationToken)).ToList();
            stopwatch.Stop();
            _logger.Debug($"Loading {existingAudiologyTestIds.Count()} audiology test IDs took {stopwatch.ElapsedMilliseconds:N0} ms");
            stopwatch.Restart();
            
            // drop temporary table
            var dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);
            stopwatch.Stop();
            _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while loading existing audiology test IDs. (async)");
            TryDropTemporaryIdTable(databaseStoreService);
            throw;
        }

        return existingAudiologyTestIds;
    }
    
    /// <summary>
    /// Builds the query that returns only the IDs present in both the temporary table and the test
    /// table. For example, with A, B and C in the temporary table and only A and C stored, the
    /// result is A and C. If several stored rows share a TestDetailId, the inner join returns that
    /// ID once per row, and without ORDER BY the row order is not fixed.
    /// </summary>
    private IDbCommand GetAudiologyTestLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
        var singularAlias = "ATI";
        // The manipulation service is configured with TestDetailId through UseColumn; its schema
        // supplies the table name, and its alias-prefixed column names form the SELECT list.
        var collectionStoreService = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>().UseColumn(p => p.TestDetailId);
        var entitySchema = collectionStoreService.GetSchema();
        var columnNames = collectionStoreService.GetColumnNames(singularAlias);

        var sb = new StringBuilder();
        sb.Append($"SELECT ");
        sb.Append($" {columnNames}");
        sb.Append($" FROM {_temporaryTableName} as TMPIDS");
        sb.Append($" INNER JOIN [{entitySchema.Name}] as {singularAlias}");
        // The join column name comes from the entity schema rather than from the property name, so
        // a mapped column name different from the property still works.
        sb.Append($" ON {singularAlias}.{entitySchema.GetColumnName(nameof(AudiologyTestInformation.TestDetailId))} = TMPIDS.{nameof(TemporaryIdTable.Id)}");
        
        var commandText = sb.ToString();

        var dbCommand = databaseStoreService.GetDbCommandCreationService().Create(commandText);
        dbCommand.Connection = databaseStoreService.GetDbConnection();
        dbCommand.Transaction = databaseStoreService.GetDbTransaction();

        return dbCommand;
    }

    /// <summary>
    /// Sends two statements in one batch: it creates the single-column Id table, then adds its
    /// primary key.
    /// </summary>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
    {
        var sb = new StringBuilder();
        sb.Append($"CREATE TABLE {_temporaryTableName} (");
        sb.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL);");
        // The constraint is named after the temp table and a new Guid, so every call gets a
        // different constraint name; the primary key also rejects duplicate IDs, so the input
        // IDs are made distinct before they are inserted.
        sb.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}_{Guid.NewGuid():N}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");
        
        var commandText = sb.ToString();
        
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText);
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }
    
    /// <summary>
    /// Called only from the catch blocks. Any drop failure is logged and swallowed, so it cannot
    /// replace the exception that is being rethrown.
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
        var sb = new StringBuilder();
        sb.Append($"DROP TABLE {_temporaryTableName};");
        
        var commandText = sb.ToString();
        
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText);
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }
    
    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
    {
        var sb = new StringBuilder();
        // using "SELECT ... UNION ALL SELECT" method described here: https://www.sqlshack.com/different-ways-sql-server-to-insert-multiple-rows/
        sb.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");
        var parameters = new List<IDbDataParameter>();
        int parameterCount = 0;
        // The separator starts as a space, so the first SELECT follows the column list directly
        // and every later one is preceded by UNION ALL.
        var sql = " ";
        foreach (var id in ids)
        {
            var parameterName = $"@{nameof(TemporaryIdTable.Id)}{parameterCount++}";
            // Each ID is bound as an input uniqueidentifier parameter rather than written into the
            // SQL text.
            var parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, false, DatabaseColumnType.UniqueIdentifier, null, ParameterDirection.Input);
            parameters.Add(parameter);
            sb.Append($"{sql} SELECT {parameterName}");
            sql = " UNION ALL ";
        }
        
        var commandText = sb.ToString();
        
        var dbCommand = dataStoreService.GetDbCommandCreationService().Create(commandText);
        foreach (var dbParameter in parameters)
        {
            dbCommand.Parameters?.Add(dbParameter);
        }
        
        dbCommand.Connection = dataStoreService.GetDbConnection();
        dbCommand.Transaction = dataStoreService.GetDbTransaction();

        return dbCommand;
    }
    
    /// <summary>
    /// Used only through nameof, to give the column name Id consistently across the create, insert
    /// and join statements; its property value is never read or set.
    /// </summary>
    private static class TemporaryIdTable
    {
        public static Guid? Id { get; set; }
    }
}
