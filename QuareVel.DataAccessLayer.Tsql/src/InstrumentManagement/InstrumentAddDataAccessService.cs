/*
 * Inserts a new instrument row through the data store's data-manipulation service, in a blocking
 * and an asynchronous form that share one command builder. Both forms fill in missing identity and
 * date values on the caller's instance before building the insert. The Id is generated when empty,
 * Created is set when unset, and Modified is always stamped with the current time. Errors raised
 * inside the try block are logged under this layer's logger name and then rethrown unchanged.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement
{
 /// <summary>
 /// Stateless apart from its injected services, so one instance can serve many inserts.
 /// </summary>
 class InstrumentAddDataAccessService : IAddInstrumentDataAccessService
 {
  /// <summary>
  /// Created from the log factory under the shared logger name, not injected directly.
  /// </summary>
  private readonly ILogger _logger;
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
  /// <summary>
  /// Source of "now" for Created and Modified, which keeps the timestamps replaceable through the
  /// injected service.
  /// </summary>
  private readonly IProvideDateTimeInformation _dateTimeInformationService;

  /// <summary>
  /// The logger is created last, only after every dependency has passed its null check.
  /// </summary>
  public InstrumentAddDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IProvideDateTimeInformation dateTimeInformationService) {
   if (logFactoryService == null) {
    throw new ArgumentNullException(nameof(logFactoryService));
   }
   _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
   _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

   _logger = logFactoryService.Create(Constants.LoggerName);
  }

  /// <summary>
  /// Mutates the given instance: after the call, the caller sees the Id and dates that were
  /// written, even if the insert itself fails.
  /// </summary>
  public void AddInstrument(Instrument instrument) {
   if (instrument == null) {
    throw new ArgumentNullException(nameof(instrument));
   }

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService =
	_dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);


   // Getting the started data store happens before this try, so a failure there is not logged by
   // this method.
   try {
	// Assign Ids if needed
	if (instrument.Id == Guid.Empty) {
	 // An empty Guid is taken as "no Id yet". An instrument that already carries an Id keeps it,
	 // so the caller can choose the key.
	 instrument.Id = Guid.NewGuid();
	}
	// Assign Dates if needed
	instrument.Created = instrument.Created != DateTime.MinValue ? instrument.Created : _dateTimeInformationService.Now;
	// Now is read separately for Created and Modified. A fresh instrument with Created equal to
	// DateTime.MinValue can therefore get two slightly different values.
	instrument.Modified = _dateTimeInformationService.Now;

	// Build database commando
	IDbCommand dbCommand = GetDbCommand(databaseStoreService, instrument);

	//// Get the command execution service
#pragma warning disable S4258 // Using 'IProvideDbCommandExecutionService' indicates that the results of the query need to be 0 or 1 for the update to be considered successful.
	databaseStoreService.GetDbCommandExecutionService()
						.ExecuteNonQuery(dbCommand);
#pragma warning restore S4258 // Using 'IProvideDbCommandExecutionService' indicates that the results of the query need to be 0 or 1 for the update to be considered successful.
   }
   catch (Exception exception) {

	// Log
	_logger.Error(exception, "Failure while storing new Instrument.");

	// Pass through
	throw;
   }
  }


  /// <summary>
  /// Same steps as AddInstrument, except that only the database execution is awaited with the
  /// cancellation token. Cancellation exceptions are also caught, logged and rethrown.
  /// </summary>
  public async Task AddInstrumentAsync(Instrument instrument, CancellationToken cancellationToken) {
   if (instrument == null) {
    throw new ArgumentNullException(nameof(instrument));
   }

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService =
	_dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);


   try {
	// Assign Ids if needed
	if (instrument.Id == Guid.Empty) {
	 instrument.Id = Guid.NewGuid();
	}
	// Assign Dates if needed
	instrument.Created = instrument.Created != DateTime.MinValue ? instrument.Created : _dateTimeInformationService.Now;
	instrument.Modified = _dateTimeInformationService.Now;

	// Build database commando
	IDbCommand dbCommand = GetDbCommand(databaseStoreService, instrument);

	//// Get the command execution service
#pragma warning disable S4258 // Using 'IProvideDbCommandExecutionService' indicates that the results of the query need to be 0 or 1 for the update to be considered successful.
	await databaseStoreService.GetDbCommandExecutionService()
							  .ExecuteNonQueryAsync(dbCommand, cancellationToken);
#pragma warning restore S4258 // Using 'IProvideDbCommandExecutionService' indicates that the results of the query need to be 0 or 1 for the update to be considered successful.
   }
   catch (Exception exception) {

	// Log
	_logger.Error(exception, "Failure while storing new Instrument.");

	// Pass through
	throw;
   }
  }



  /// <summary>
  /// Builds the insert from every mapped column of Instrument except ClientSignature and
  /// InstrumentTypeSignature, which are never written by this insert.
  /// </summary>
  private static IDbCommand GetDbCommand(IProvideDatabaseDataStoreService databaseStoreService, Instrument instrument) {
   if (databaseStoreService == null) {
	throw new ArgumentNullException(nameof(databaseStoreService));
   }
   if (instrument == null) {
	throw new ArgumentNullException(nameof(instrument));
   }


   // Get the orm service
   IProvideDataManipulationCommandService<Instrument> ormService =
	databaseStoreService.GetDataManipulationService<Instrument>();

   // Column selection is chained before GetInsertCommand, so the ignored columns are removed from
   // the all-columns set before the command text is produced.
   IDbCommand result =
	 ormService.UseAllColumns()
			   .IgnoreColumn(p => p.ClientSignature)
			   .IgnoreColumn(p => p.InstrumentTypeSignature)
			   .GetInsertCommand(databaseStoreService, instrument);

   // Return
   return result;
  }
 }
}
