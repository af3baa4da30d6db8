/*
 * Loads each requested patient id paired with the test detail ids of its audiology test
 * information rows, using a session temporary table as the join source. Load and LoadAsync run the
 * same steps in the same order: create the temporary table, insert the ids in chunks of at most 50
 * parameterized rows, run a LEFT JOIN against the audiology test information table, read the
 * result into a list and then drop the temporary table. The create, insert and drop commands take
 * the data store's own connection and transaction, because a "#" table is only visible to the
 * session that created it.
 */
using System.Data;
using System.Text;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.Dto.AudiologyTestManagement;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.PatientManagement.Services.DataExchange;

internal class LoadSelectedPatientAndTestIdsDataAccessService : ILoadSelectedPatientAndTestIdsDataAccessService
{
   #region members

   private readonly ILogger _logger;
   private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
   /// <summary>
   /// The "#" prefix makes this a SQL Server local temporary table. The Guid's hyphens are replaced
   /// with underscores so the name stays a plain identifier. The name is fixed for the lifetime of
   /// this instance.
   /// </summary>
   private readonly string _temporaryTableName = $"#TMPATIIDS_{Guid.NewGuid().ToString().Replace("-", "_")}";

   /// <summary>
   /// Only the name of its property is used here, through nameof, to name the temporary table's
   /// single column "Id". The property itself is never read or written.
   /// </summary>
   private static class TemporaryIdTable
   {
      public static Guid? Id { get; set; }
   }

   #endregion

   #region constructor

   public LoadSelectedPatientAndTestIdsDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
   {
      #region logFactoryService

      if (logFactoryService is null)
      {
         throw new ArgumentNullException(nameof(logFactoryService));
      }

      #endregion

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

      _logger = logFactoryService.Create(Constants.LoggerName);
   }

   #endregion

   #region methods

   /// <inheritdoc cref="ILoadSelectedPatientAndTestIdsDataAccessService.Load" />
   public IEnumerable<DtoPatientIdWithOptionalAudiologyTestId> Load(IEnumerable<Guid> patientIds)
   {
      #region arguments

      // The input is enumerated once into an array so the chunk loop can page through it with Skip
      // and Take. An empty list is rejected before any database work starts.
      Guid[] idList = patientIds.ToArray();
      if (!idList.Any())
      {
         throw new ArgumentOutOfRangeException(nameof(patientIds));
      }

      #endregion

      // The helpers below take their command services, connection and transaction from this
      // started store.
      var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>? patientIdsWithTest;
      try
      {
         // Create temporary table
         databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(GetCreateTemporaryIdTableCommand(databaseStoreService));

         // Process in chunks
         int chunkSize = 50;
         // For example, 120 ids are inserted as chunks of 50, 50 and 20. The fourth pass gets an
         // empty chunk, clears the flag and leaves the loop.
         bool isDataAvailable = true;
         int processedIds = 0;
         while (isDataAvailable)
         {
            var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

            // Are there any ids available any more?
            if (!chunkIds.Any())
            {
               isDataAvailable = false;
               continue;
            }

            // Insert ids into temporary table
            var insertIdsIntoTemporaryIdTableCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
            // Each chunk is one INSERT command with at most 50 parameters, and its scalar result
            // is not used. Duplicate ids, whether within one chunk or across chunks, violate the
            // primary key on the Id column and make the insert throw.
            databaseStoreService.GetDbCommandExecutionService().ExecuteScalar(insertIdsIntoTemporaryIdTableCommand);

            // Move to the next chunk
            processedIds += chunkIds.Count;
         }

         var loadCommand = GetLoadCommand(databaseStoreService);
         var patientIdsWithTestProvider = databaseStoreService.GetEntitiesProviderService<DtoPatientIdWithOptionalAudiologyTestId>();
         // ToList reads all rows here, before the drop below removes the table the join reads
         // from.
         patientIdsWithTest = patientIdsWithTestProvider.Get(loadCommand).ToList();

         var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
         databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dropTemporaryIdTableCommand);
      }
      catch (Exception exception)
      {
         // A failure in any step, from the create through the drop, is logged and rethrown
         // unchanged.
         _logger.Error(exception, $"Failure while loading tests for specific patient IDs.");
         throw;
      }

      return patientIdsWithTest;
   }

   /// <inheritdoc cref="ILoadSelectedPatientAndTestIdsDataAccessService.LoadAsync" />
   public async Task<IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>> LoadAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
   {
      #region arguments

      // Same argument check as Load. The async path differs only in awaiting each command with the
      // cancellation token.
      Guid[] idList = patientIds.ToArray();
      if (!idList.Any())
      {
         throw new ArgumentOutOfRangeException(nameof(patientIds));
      }

      #endregion

      var databaseStoreService = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStorePatientAndTests);

      IEnumerable<DtoPatientIdWithOptionalAudiologyTestId>? patientIdsWithTest;
      try
      {
         // Create temporary table
         await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(GetCreateTemporaryIdTableCommand(databaseStoreService), cancellationToken);

         // Process in chunks
         int chunkSize = 50;
         bool isDataAvailable = true;
         int processedIds = 0;
         while (isDataAvailable)
         {
            var chunkIds = idList.Skip(processedIds).Take(chunkSize).ToList();

            // Are there any ids available any more?
            if (!chunkIds.Any())
            {
               isDataAvailable = false;
               continue;
            }

            // Insert ids into temporary table
            var insertIdsIntoTemporaryIdTableCommand = GetInsertIdsIntoTemporaryIdTableCommand(databaseStoreService, chunkIds);
            await databaseStoreService.GetDbCommandExecutionService().ExecuteScalarAsync(insertIdsIntoTemporaryIdTableCommand, cancellationToken);

            // Move to the next chunk
            processedIds += chunkIds.Count;
         }

         var loadCommand = GetLoadCommand(databaseStoreService);
         var patientIdsWithTestProvider = databaseStoreService.GetEntitiesProviderService<DtoPatientIdWithOptionalAudiologyTestId>();
         patientIdsWithTest = (await patientIdsWithTestProvider.GetAsync(loadCommand, cancellationToken)).ToList();

         var dropTemporaryIdTableCommand = GetDropTemporaryIdTableCommand(databaseStoreService);
         await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dropTemporaryIdTableCommand, cancellationToken);
      }
      catch (Exception exception)
      {
         _logger.Error(exception, $"Failure while loading tests for specific patient IDs.");
         throw;
      }

      return patientIdsWithTest;
   }

   #endregion

   #region helpers

   /// <summary>
   /// Every inserted patient id yields at least one row: one per matching test, or a single row
   /// with a NULL test id when the patient has none. Table and column names come from the
   /// AudiologyTestInformation schema. The selected columns are aliased to the DTO's property
   /// names, PatientId and AudiologyTestId.
   /// </summary>
   private IDbCommand GetLoadCommand(IProvideDatabaseDataStoreService databaseStoreService)
   {
      const string TemporaryTableAlias = "TMP";
      const string AudiologyTestInformationTableAlias = "ATI";

      var tableNames = databaseStoreService.GetDataManipulationService<AudiologyTestInformation>().GetSchema();

      var sb = new StringBuilder();
      sb.Append("SELECT");
      sb.Append($"  {TemporaryTableAlias}.{nameof(TemporaryIdTable.Id)} as {nameof(DtoPatientIdWithOptionalAudiologyTestId.PatientId)}");
      sb.Append($", {AudiologyTestInformationTableAlias}.{tableNames.GetColumnName(nameof(AudiologyTestInformation.TestDetailId))} as {nameof(DtoPatientIdWithOptionalAudiologyTestId.AudiologyTestId)}");
      sb.Append($" FROM {_temporaryTableName} as {TemporaryTableAlias}");
      sb.Append($" LEFT JOIN [{tableNames.Name}] as {AudiologyTestInformationTableAlias}");
      sb.Append($" ON {AudiologyTestInformationTableAlias}.{tableNames.GetColumnName(nameof(AudiologyTestInformation.PatientId))} = {TemporaryTableAlias}.{nameof(TemporaryIdTable.Id)}");

      var commandText = sb.ToString();

      var command = databaseStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
      databaseStoreService.AssignTransactionOrConnection(command);

      return command;
   }

   /// <summary>
   /// Creates the single-column table keyed on Id. The primary key constraint is named after the
   /// table, so its name differs per instance.
   /// </summary>
   private IDbCommand GetCreateTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
   {
      var sb = new StringBuilder();

      // https://sqlperformance.com/2013/08/t-sql-queries/table-variables
      sb.Append($"CREATE TABLE {_temporaryTableName} (");
      sb.Append($" [{nameof(TemporaryIdTable.Id)}] uniqueIdentifier NOT NULL);");
      sb.Append($" ALTER TABLE {_temporaryTableName} ADD CONSTRAINT [PK_{_temporaryTableName}] PRIMARY KEY ({nameof(TemporaryIdTable.Id)} ASC)");

      var commandText = sb.ToString();

      var command = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
      // The command is bound directly to the store's connection and transaction so the table is
      // created in the same session that later inserts into, reads and drops it.
      command.Connection = dataStoreService.GetDbConnection();
      command.Transaction = dataStoreService.GetDbTransaction();

      return command;
   }

   private IDbCommand GetDropTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService)
   {
      var sb = new StringBuilder();
      sb.Append($"DROP TABLE {_temporaryTableName};");

      var commandText = sb.ToString();

      var command = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);
      command.Connection = dataStoreService.GetDbConnection();
      command.Transaction = dataStoreService.GetDbTransaction();

      return command;
   }

   private IDbCommand GetInsertIdsIntoTemporaryIdTableCommand(IProvideDatabaseDataStoreService dataStoreService, IEnumerable<Guid> ids)
   {
      var sb = new StringBuilder();

      sb.Append($"INSERT INTO {_temporaryTableName} ([{nameof(TemporaryIdTable.Id)}])");

      // Create query parameter
      int parameterCount = 0;
      string separator = " ";
      var parameters = new List<IDbDataParameter>();
      foreach (var id in ids)
      {
         // Numbering restarts at 0 for each command, so parameter names only need to be unique
         // within one chunk.
         var parameterName = $"@{nameof(TemporaryIdTable.Id)}{parameterCount++}";

         var idParameter = dataStoreService.GetDbCommandParameterService().Create(parameterName, id, false, DatabaseColumnType.Guid);
         parameters.Add(idParameter);

         // Chain one SELECT etc.
         sb.Append($"{separator} SELECT {parameterName}");

         // Chain multiple SELECT
         separator = " UNION ALL ";
      }

      var commandText = sb.ToString();

      var command = dataStoreService.GetDbCommandCreationService().Create(commandText, CommandType.Text);

      // Add parameters to command
      foreach (var parameter in parameters)
      {
         command.Parameters?.Add(parameter);
      }

      command.Connection = dataStoreService.GetDbConnection();
      command.Transaction = dataStoreService.GetDbTransaction();

      return command;
   }

   #endregion
}
