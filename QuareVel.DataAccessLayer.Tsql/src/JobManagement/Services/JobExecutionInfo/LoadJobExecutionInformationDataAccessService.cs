/*
 * Loads the most recent execution record for a job, matched on its signature and version, using
 * hand-built T-SQL whose values travel as parameters. The job table's metadata comes from a schema
 * information service the first time a load runs, and is cached in instance fields behind a lock.
 * Each load initialises metadata, builds a SELECT TOP 1 ordered by the Created column from newest
 * to oldest, reads entities and returns the first one, or null when no row matches. Failures are
 * logged and rethrown; the asynchronous form does not log an exact OperationCanceledException.
 */
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.JobManagement.Services.JobExecutionInfo;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.JobManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using PATH.Database.Contracts.Model.Schema.Column;
using System.Data;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace QuareVel.DataAccessLayer.Tsql.JobManagement.Services.JobExecutionInfo
{
 /// <summary>
 /// Holds cached table metadata that is shared by every call on the same instance once it is set.
 /// </summary>
 internal class LoadJobExecutionInformationDataAccessService
  : ILoadJobExecutionInformationDataAccessService
 {
  private readonly ILogger _logger;
  private readonly PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService _schemaInformationService;
  /// <summary>
  /// Null until Initialize first completes; afterwards it holds the table description used for the
  /// table name and column names.
  /// </summary>
  private IDatabaseTable _jobTable;
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
  /// <summary>
  /// Set only after _jobTable is assigned, so a reader that sees true also sees the table in the
  /// order it was written.
  /// </summary>
  private bool _isInitialized;
  /// <summary>
  /// Dedicated lock object, so the initialisation lock cannot clash with locks taken on the
  /// instance itself.
  /// </summary>
  private readonly Object _initializationLocker = new Object();


  public LoadJobExecutionInformationDataAccessService(ILogFactoryService logFactoryService,
   IProvideDataStoreFactoryService dataStoreFactoryService, ITypeResolverService typeResolverService) {
   if (logFactoryService == null) {
	throw new ArgumentNullException(nameof(logFactoryService));
    }
   _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
   // The schema service is resolved once here with the data store configurations, not per call.
   _schemaInformationService = typeResolverService.Resolve<PATH.Database.Contracts.Services.Schema.IProvideSchemaInformationService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

   _logger = logFactoryService.Create(Constants.LoggerName);
  }


  /// <summary>
  /// Initialize runs inside the try, so a schema lookup failure is logged here like a query
  /// failure.
  /// </summary>
  public JobExecutionInformation LoadLatest(Guid jobSignature, string jobVersion) {

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService =
    _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

   try {

	// Initialize table meta data
	Initialize();

	// Build database commando
	IDbCommand command = 
	 GetLatestJobCommand(databaseStoreService, jobSignature, jobVersion);

	// Get the entity handler service
	IProvideEntitiesService<JobExecutionInformation>
	 entitiesService = databaseStoreService.GetEntitiesProviderService<JobExecutionInformation>();

	// Read
	JobExecutionInformation result = 
	 entitiesService.Get(command)
					.FirstOrDefault();

	// Return
	return result;
   }
   catch (Exception exception) {

	// Log
	_logger.Error(exception, "Failure while loading all latest job.");

	// Pass through
	throw;
   }
  }

  /// <summary>
  /// Same steps as LoadLatest, with only the entity read awaited and given the cancellation token.
  /// </summary>
  public async Task<JobExecutionInformation> LoadLatestAsync(Guid jobSignature, string jobVersion, CancellationToken cancellationToken) {

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService = 
	_dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

   try {

	// Initialize table meta data
	Initialize();

	// Build database commando
	IDbCommand command = GetLatestJobCommand(databaseStoreService, jobSignature, jobVersion);

	// Get the entity handler service
	IProvideEntitiesService<JobExecutionInformation>
	 entitiesService = databaseStoreService.GetEntitiesProviderService<JobExecutionInformation>();

	// Read
	JobExecutionInformation result =
	 (await
	  entitiesService.GetAsync(command, cancellationToken))
					.FirstOrDefault();

	// Return
	return result;
   }
   catch (Exception exception) when (exception.GetType() != typeof(OperationCanceledException)) {

	// Log
	_logger.Error(exception, "Failure while loading all latest job (async).");

	// Pass through
	throw;
   }
  }



  /// <summary>
  /// Needs Initialize to have run; without it _jobTable is null and the name check below throws
  /// InvalidOperationException.
  /// </summary>
  private IDbCommand GetLatestJobCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid jobSignature, string jobVersion) {
   if (databaseStoreService == null) {
	throw new ArgumentNullException(nameof(databaseStoreService));
   }
   // An empty signature is rejected. The version is passed to the parameter as given.
   if (jobSignature == Guid.Empty) {
	throw new ArgumentOutOfRangeException(nameof(jobSignature));
   }


   if (string.IsNullOrWhiteSpace(_jobTable?.Name)) {
	throw new InvalidOperationException("Job table name is null");
   }

   // Table alias that qualifies every column in the generated text.
   const string referenceName = "J";

   // UseAllColumns makes GetColumnNames below return the full column list for the entity, given
   // the alias.
   IProvideDataManipulationCommandService<JobExecutionInformation> dataManipulationService =
	databaseStoreService.GetDataManipulationService<JobExecutionInformation>().UseAllColumns();

   List<IDbDataParameter> parameters = new List<IDbDataParameter>();

   try {

    string signatureParameterName = "@Signature";
    IDbDataParameter signatureParameter = databaseStoreService.GetDbCommandParameterService()
		.Create(signatureParameterName,
		 jobSignature,
		 parameterType: DatabaseColumnType.UniqueIdentifier,
		 parameterDirection: ParameterDirection.Input);
	parameters.Add(signatureParameter);


	string versionParameterName = "@Version";
    IDbDataParameter versionParameter = databaseStoreService.GetDbCommandParameterService()
		.Create(versionParameterName,
		 jobVersion,
		 parameterType: DatabaseColumnType.NVarChar,
		 parameterDirection: ParameterDirection.Input);
	parameters.Add(versionParameter);

	// Build command text
	StringBuilder commandTextBuilder = new StringBuilder();
	// Resulting shape: SELECT TOP 1 <columns> FROM [<table>] AS J WHERE J.<signature> = @Signature
	// AND J.<version> = @Version ORDER BY J.<created> DESC. Only the table and column names come
	// from metadata; the two values stay parameters.
	commandTextBuilder.Append($"SELECT TOP 1");
	commandTextBuilder.Append($" {dataManipulationService.GetColumnNames(referenceName)}");
	commandTextBuilder.Append($"  FROM [{_jobTable.Name}] AS {referenceName}");
	commandTextBuilder.Append($" WHERE {referenceName}.{_jobTable.GetColumnName("Signature")} = {signatureParameterName}");
	commandTextBuilder.Append($"   AND {referenceName}.{_jobTable.GetColumnName("Version")} = {versionParameterName}");
	commandTextBuilder.Append($" ORDER BY {referenceName}.{_jobTable.GetColumnName("Created")} DESC");

	string commandText = commandTextBuilder.ToString();

	// Build command
	IDbCommand command =
	 databaseStoreService.GetDbCommandCreationService()
						 .Create(commandText, CommandType.Text, null, null, Array.Empty<IDbDataParameter>());

	// Add parameters
	foreach (IDbDataParameter parameter in parameters) {
	 command.Parameters?.Add(parameter);
	}

	// Assign transaction or connection as needed
	databaseStoreService.AssignTransactionOrConnection(command);

	// Return
	return command;
   }
   catch (Exception exception) {

	// Log
	_logger.Error(exception, $"Failure creating command to load latest job for job signature \"{jobSignature}\".");

	// Pass through
	throw;
   }
  }



  /// <summary>
  /// Double-checked initialisation: the unlocked check skips the lock once metadata is loaded, and
  /// the second check stops threads that waited on the lock from loading it again.
  /// </summary>
  private void Initialize() {

   // Already initialized ?
   if (_isInitialized) {
	return;
   }

   // Critical Section
   lock (_initializationLocker) {

	// Already initialized ?
	if (_isInitialized) {
	 return;
	}
	// Get Tables
	IDatabaseTable jobTable =
	 _schemaInformationService[typeof(JobExecutionInformation)];
	// Assign tables
	_jobTable = jobTable;
	// The flag is set after the table is stored, so if the lookup throws, the flag stays false and
	// the next call tries again.
	_isInitialized = true;
   }
  }
 }
}
