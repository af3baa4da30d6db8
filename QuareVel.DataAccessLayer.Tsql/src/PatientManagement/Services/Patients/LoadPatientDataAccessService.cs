/*
 * Loads Patient records for a list of IDs by staging the IDs in a session-local T-SQL temporary
 * table and joining that table with the Patient table. The sync and async methods run the same
 * four steps in the same order: create the table, insert the IDs in parameterized batches of 50,
 * run the join through the entities provider, then drop the table. Every command is bound to the
 * data store's connection and transaction, which keeps the temporary table reachable from one step
 * to the next. The table name is fixed per instance, and the duration of each step goes to the
 * debug log.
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
using System.Data;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.Patients {
  internal class LoadPatientDataAccessService: ILoadPatientDataAccessService {
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Name of the local temporary table. The # prefix makes SQL Server scope the table to the
    /// session. The GUID, with its dashes turned into underscores, keeps the name a valid unquoted
    /// identifier and makes it distinct per service instance. Example: #TMPPALOID_ followed by 36
    /// characters, which are 32 hex digits and four underscores.
    /// </summary>
    private readonly string _temporaryTableName;

    private static class TemporaryIdTable {
      public static Guid? Id { get; set; }
    }

    public LoadPatientDataAccessService(ILogFactoryService logFactoryService,
                                        IProvideDataStoreFactoryService dataStoreFactoryService) {
      // Checked with an explicit if rather than ?? because the factory is not stored; it is only
      // used below to create the logger.
      if(logFactoryService == null) {
        throw new ArgumentNullException(nameof(logFactoryService));
      }
      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      _logger = logFactoryService.Create(Constants.LoggerName);
      _temporaryTableName = $"#TMPPALOID_{Guid.NewGuid().ToString().Replace("-", "_")}";
    }
    
    public IEnumerable<Patient> LoadByIds(IEnumerable<Guid> patientIds) {
      // Materializes the input once so it is enumerated a single time; a null sequence already
      // throws here from ToArray.
      Guid[] idList = patientIds.ToArray();
      
      // An empty ID list is rejected before any database work, so no temporary table is ever
      // created for it.
      if(!idList.Any()) {
        throw new ArgumentOutOfRangeException(nameof(patientIds));
      }
      // This data store supplies the connection, transaction, and command services that every
      // helper below binds its command to.
      IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      IEnumerable<Patient> patients;
      
      try {
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        stopwatch.Start();
        // The table must exist before the inserts. Its primary key on Id means a repeated ID in
        // the input makes an insert throw, and the catch logs and rethrows that error.
        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));
        stopwatch.Stop();
        _logger.Debug($"Create table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Reset();
        stopwatch.Start();
        // Each chunk becomes one insert command with up to 50 parameters. Example: 120 IDs give
        // chunks of 50, 50 and 20. On the fourth pass Skip(120) yields nothing and the loop ends.
        const int chunkSize = 50;
        bool isDataAvailable = true;
        int processedIds = 0;
        while(isDataAvailable) {
          List<Guid> chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();
          if(!chunkIds.Any()) {
            isDataAvailable = false;
          } else {
            IDbCommand insertCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
            // The scalar result is discarded; only the rows the insert adds matter.
            databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertCommand);
            // Advancing by the real chunk count keeps the offset exact after a shorter final
            // chunk.
            processedIds += chunkIds.Count;
          }
        }
        stopwatch.Stop();
        _logger.Debug($"Insert of {idList.Length} IDs into table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Reset();
        stopwatch.Start();
        IDbCommand selectCommand = GetPatientLoadCommand(databaseStoreService);
        IProvideEntitiesService<Patient> patientLoadService = databaseStoreService.GetEntitiesProviderService<Patient>();
        // The inner join returns only patients whose Id is in the temporary table, so unknown IDs
        // are left out and the count can be lower than the input. ToList reads all rows before the
        // table is dropped.
        patients = patientLoadService.Get(selectCommand).ToList();
        stopwatch.Stop();
        _logger.Debug($"Loading {patients.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Restart();
        IDbCommand dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
        // Runs on the same connection and transaction as the create, which is needed because a #
        // table is only visible within its own session.
        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTableCommand);
        stopwatch.Stop();
        _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      }
      catch(Exception exception) {
        _logger.Error(exception, "Failure while loading patients.");
        throw;
      }      

      return patients;
    }

    /// <summary>
    /// Same steps, chunking and rules as LoadByIds. Each database call is awaited and receives the
    /// cancellation token.
    /// </summary>
    public async Task<IEnumerable<Patient>> LoadByIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken) {
      Guid[] idList = patientIds.ToArray();
      
      if(!idList.Any()) {
        throw new ArgumentOutOfRangeException(nameof(patientIds));
      }

      IProvideDatabaseDataStoreService databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      IEnumerable<Patient> patients;
      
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
        IProvideEntitiesService<Patient> patientLoadService =  databaseStoreService.GetEntitiesProviderService<Patient>();
        // The awaited result is copied into a list so every row is read before the drop runs.
        patients = (await patientLoadService.GetAsync(selectCommand, cancellationToken)).ToList();
        stopwatch.Stop();
        _logger.Debug($"Loading {patients.Count()} records took {stopwatch.ElapsedMilliseconds:N0} ms");
        
        stopwatch.Restart();
        IDbCommand dropTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
        await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTableCommand, cancellationToken);
        stopwatch.Stop();
        _logger.Debug($"Dropping temporary table \"{_temporaryTableName}\" took {stopwatch.ElapsedMilliseconds:N0} ms");
      }
      catch(Exception exception) {
        _logger.Error(exception, "Failure while loading patients (async).");
        throw;
      }      

      return patients;
    }
    
    /// <summary>
    /// Builds a join that returns every mapped Patient column for the IDs in the temporary table.
    /// The shape is: SELECT &lt;columns&gt; FROM #TMPPALOID_... as TMPIDS INNER JOIN [Patient] as
    /// PAT ON PAT.Id = TMPIDS.Id. There is no ORDER BY, so the order of the returned rows is not
    /// tied to the order of the input IDs.
    /// </summary>
    private IDbCommand GetPatientLoadCommand(IProvideDatabaseDataStoreService databaseStoreService) {
      const string alias = "PAT";
      IProvideDataManipulationCommandService<Patient> loadPatientDmlCommandService = databaseStoreService.GetDataManipulationService<Patient>().UseAllColumns();

      string selectColumnNames = loadPatientDmlCommandService.GetColumnNames(alias);
      
      StringBuilder sqlBuilder = new StringBuilder();
      sqlBuilder.Append($"SELECT ");
      sqlBuilder.Append($" {selectColumnNames}");
      sqlBuilder.Append($" FROM {_temporaryTableName} as TMPIDS");
      sqlBuilder.Append($" INNER JOIN [Patient] as {alias}");
      sqlBuilder.Append($" ON {alias}.Id = TMPIDS.Id");
                        
      string sql = sqlBuilder.ToString();

      // No parameters are passed because the only variable part of the text is the generated table
      // name.
      IDbCommand dbCommand = databaseStoreService.GetDbCommandCreationService().Create(sql, CommandType.Text, null, null, []);

      // Binding to the data store's connection and transaction lets this query see the temporary
      // table created in the same session.
      dbCommand.Connection = databaseStoreService.GetDbConnection();
      dbCommand.Transaction = databaseStoreService.GetDbTransaction();
      
      return dbCommand;
    }

    /// <summary>
    /// Sends two statements in one batch: create the single uniqueidentifier column table, then add
    /// a primary key on Id. The constraint name embeds the table name, so it also differs per
    /// instance.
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
    /// Issues a plain DROP TABLE on the same connection and transaction as the other commands.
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
      // The first SELECT is preceded only by a space; every later one is preceded by UNION ALL.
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
