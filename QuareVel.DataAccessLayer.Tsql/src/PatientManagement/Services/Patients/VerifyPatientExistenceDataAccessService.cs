/*
 * Finds which of the given patient IDs exist by staging them in a session-local T-SQL temporary
 * table and inner joining it with the Patient table, returning only the matched Id values. The
 * sync and async methods share one sequence: create the table, insert the IDs in parameterized
 * batches of 50, select the joined Ids through the simple entities provider, then drop the table.
 * All commands share the data store's connection and transaction, which keeps the temporary table
 * reachable between steps. Callers receive the existing IDs; the missing ones are the input minus
 * that result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using System.Linq.Expressions;
using System.Data;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Patients {
  internal class VerifyPatientExistenceDataAccessService: IVerifyPatientExistenceDataAccessService {
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Per-instance name of the # temporary table. It is session scoped in SQL Server, and the GUID
    /// with underscores in place of dashes stays a valid identifier. Example: #TMPPATMIS_ followed
    /// by 36 characters.
    /// </summary>
    private readonly string _temporaryTableName;

    private static class TemporaryIdTable {
      public static Guid? Id { get; set; }
    }

    public VerifyPatientExistenceDataAccessService(ILogFactoryService logFactoryService,
                                                   IProvideDataStoreFactoryService dataStoreFactoryService) {
      // The factory is only used to create the logger, so it is checked here instead of being
      // stored with ??.
      if(logFactoryService == null) {
        throw new ArgumentNullException(nameof(logFactoryService));
      }
      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _logger = logFactoryService.Create(Constants.LoggerName);
      _temporaryTableName = $"#TMPPATMIS_{Guid.NewGuid().ToString().Replace("-", "_")}";
    }
    
    public IEnumerable<Guid> VerifyExistenceByPatientId(IEnumerable<Guid> patientIds) {
      // A single ToArray pass fixes the input for chunking; a null sequence throws from ToArray
      // before the empty check is reached.
      Guid[] idList = patientIds.ToArray();
      
      if(!idList.Any()) {
        throw new ArgumentOutOfRangeException(nameof(patientIds));
      }
      // Every helper command below takes its connection and transaction from this data store, so
      // all steps run in one session.
      IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      IEnumerable<Guid> existingPatientIds;
      
      try {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        stopwatch.Start();
        // The table must exist before any insert. Its primary key on Id makes a duplicate ID in
        // the input fail the insert, and the catch logs and rethrows that failure.
        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
        stopwatch.Stop();
        _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Reset();
        stopwatch.Start();
        // Chunks of at most 50 IDs keep each insert to 50 parameters. Example: 75 IDs give a chunk
        // of 50, then one of 25, then an empty Skip(75) that stops the loop.
        const int chunkSize = 50;
        bool isDataAvailable = true;
        int processedIds = 0;
        while(isDataAvailable) {
          List<Guid> chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
          if(!chunkIds.Any()) {
            isDataAvailable = false;
          } else {
            IDbCommand insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
            // The value returned by the insert is ignored.
            databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);
            processedIds += chunkIds.Count;
          }
        }
        
        stopwatch.Stop();
        _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Reset();
        stopwatch.Start();
        IDbCommand selectCommand = GetPatientLoadCommand(databaseStoreService);
        IProvideSimpleEntitiesService<Guid> patientLoadService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
        // Each joined row yields one Guid. IDs with no Patient row produce nothing, so the list
        // can be shorter than the input. ToList forces every row to be read before the drop.
        existingPatientIds = patientLoadService.Get(selectCommand).ToList();
        stopwatch.Stop();
        _logger.Debug($"Loading {existingPatientIds.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Restart();
        IDbCommand dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
        // The drop must run in the same session that created the # table, which is why it uses the
        // same connection and transaction.
        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);
        stopwatch.Stop();
        _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      }
      catch(Exception exception) {
        _logger.Error(exception, "Failure while loading existing patient IDs.");
        throw;
      }      

      return existingPatientIds;
    }

    /// <summary>
    /// Mirrors VerifyExistenceByPatientId step for step, awaiting each database call and passing
    /// the cancellation token to it.
    /// </summary>
    public async Task<IEnumerable<Guid>> VerifyExistenceByPatientIdAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken) {
      Guid[] idList = patientIds.ToArray();
      
      if(!idList.Any()) {
        throw new ArgumentOutOfRangeException(nameof(patientIds));
      }

      IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      IEnumerable<Guid> existingPatientIds;
      
      try {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        stopwatch.Start();
        await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);
        stopwatch.Stop();
        _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Reset();
        stopwatch.Start();
        const int chunkSize = 50;
        bool isDataAvailable = true;
        int processedIds = 0;
        while(isDataAvailable) {
          List<Guid> chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
          if(!chunkIds.Any()) {
            isDataAvailable = false;
          } else {
            IDbCommand insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertCommand, cancellationToken);
            processedIds += chunkIds.Count;
          }
        }
        stopwatch.Stop();
        _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Reset();
        stopwatch.Start();
        IDbCommand selectCommand = GetPatientLoadCommand(databaseStoreService);
        IProvideSimpleEntitiesService<Guid>  patientLoadService = databaseStoreService.GetSimpleEntitiesProviderService<Guid>();
        // The awaited rows are copied into a list, so the result no longer depends on the
        // temporary table once it is dropped.
        existingPatientIds = (await patientLoadService.GetAsync(selectCommand, cancellationToken)).ToList();
        stopwatch.Stop();
        _logger.Debug($"Loading {existingPatientIds.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Restart();
        IDbCommand dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
        await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);
        stopwatch.Stop();
        _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      }
      catch(Exception exception) {
        _logger.Error(exception, "Failure while loading existing patient IDs.");
        throw;
      }      

      return existingPatientIds;
    }
    
    /// <summary>
    /// Builds SELECT &lt;Id column&gt; FROM the temporary table as TMPIDS INNER JOIN [Patient] as
    /// PAT on the Id match. An input ID returns a row only when a Patient row carries that Id.
    /// There is no ORDER BY, so the result order is not tied to the input order.
    /// </summary>
    private IDbCommand GetPatientLoadCommand(IProvideDatabaseDataStoreService databaseStoreService) {
      const string alias = "PAT";
      // Limits the DML service to the column mapped from Patient.Id, so each selected row carries
      // a single Guid for the simple entities provider.
      IProvideDataManipulationCommandService<Patient> dataManipulationService = databaseStoreService.GetDataManipulationService<Patient>().UseColumn(p => p.Id);
      IDatabaseTable databaseTable = dataManipulationService.GetSchema();

      string selectColumnNames = dataManipulationService.GetColumnNames(alias);
      
      StringBuilder sqlBuilder = new StringBuilder();
      sqlBuilder.Append($"SELECT ");
      sqlBuilder.Append($" {selectColumnNames}");
      sqlBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
      sqlBuilder.Append($" INNER JOIN [Patient] as {alias}");
      // The Patient side uses the column name the schema maps Id to, while the temporary table
      // side uses the literal Id it was created with.
      sqlBuilder.Append($" ON {alias}.{databaseTable.GetColumnName("Id")} = TMPIDS.Id");
                        
      string sql = sqlBuilder.ToString();

      // The only variable part of the text is the generated table name, so no parameters are
      // attached.
      IDbCommand dbCommand = databaseStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null, []);

      dbCommand.Connection = databaseStoreService.GetDbConnection();
      dbCommand.Transaction = databaseStoreService.GetDbTransaction();
      
      return dbCommand;
    }

    /// <summary>
    /// Sends a create table statement and an alter table statement in one batch. The second
    /// statement adds a primary key on Id, named after the per-instance table.
    /// </summary>
    private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService) {
      StringBuilder tableCreationSqlBuilder = new StringBuilder();
      tableCreationSqlBuilder.Append($"CREATE TABLE {_temporaryTableName} (");
      tableCreationSqlBuilder.Append(" [Id] uniqueIdentifier NOT NULL);");
      tableCreationSqlBuilder.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY (Id ASC)");
      string tableCreationSql = tableCreationSqlBuilder.ToString();
      IDbCommand tableCreationCommand = dataStoreService.GetDbCommandCreationService().Create(tableCreationSql, CommandType.Text, null, null, []);

      tableCreationCommand.Connection = dataStoreService.GetDbConnection();
      tableCreationCommand.Transaction = dataStoreService.GetDbTransaction();

      return tableCreationCommand;
    }

    /// <summary>
    /// Removes the per-instance temporary table, running on the shared connection and transaction.
    /// </summary>
    private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService) {
      StringBuilder tableDeletionSqlBuilder = new StringBuilder();
      tableDeletionSqlBuilder.Append($"DROP TABLE {_temporaryTableName};");
      string tableCreationSql = tableDeletionSqlBuilder.ToString();
      IDbCommand tableCreationCommand = dataStoreService.GetDbCommandCreationService().Create(tableCreationSql, CommandType.Text, null, null, []);

      tableCreationCommand.Connection = dataStoreService.GetDbConnection();
      tableCreationCommand.Transaction = dataStoreService.GetDbTransaction();

      return tableCreationCommand;
    }

    private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids) {
      StringBuilder tableDataInsertionSqlBuilder = new StringBuilder();
      tableDataInsertionSqlBuilder.Append($"INSERT INTO {_temporaryTableName} ([Id])");

      List<IDbDataParameter> parameters = [];
      int parameterIndex = 0;
      // A space comes before the first SELECT; after it, the prefix switches to UNION ALL so each
      // later row joins the same statement.
      string prefix = " ";
      foreach(Guid id in ids) {
        string parameterName = $"@Id{parameterIndex++}";
        IDbDataParameter parameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, false, DatabaseColumnType.Guid, null, ParameterDirection.Input);
        
        parameters.Add(parameter);
        tableDataInsertionSqlBuilder.Append($"{prefix} SELECT {parameterName}");
        prefix = " UNION ALL ";
      }

      string tableDataInsertionSql = tableDataInsertionSqlBuilder.ToString();
      
      IDbCommand dataInsertionCommand = dataStoreService.GetDbCommandCreationService().Create(tableDataInsertionSql, CommandType.Text, null, null, []);

      foreach(IDbDataParameter parameter in parameters) {
        dataInsertionCommand.Parameters?.Add(parameter);
      }

      dataInsertionCommand.Connection = dataStoreService.GetDbConnection();
      dataInsertionCommand.Transaction = dataStoreService.GetDbTransaction();

      return dataInsertionCommand;
    }
  }
}
