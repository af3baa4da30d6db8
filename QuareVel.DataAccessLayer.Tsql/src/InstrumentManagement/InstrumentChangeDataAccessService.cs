/*
 * Updates an existing instrument under optimistic concurrency, keyed on the row's Modified
 * timestamp. Each call saves the instrument's current Modified as the expected value, stamps a new
 * Modified, and updates only the listed columns where both Id and the old Modified match. The
 * rows-affected count is then checked. Zero rows leads to asking the concurrency service whether
 * the row changed or is missing, and more than one row raises an error. DataStoreException and
 * DataStoreConcurrencyException pass out of the catch without being logged there; every other
 * exception is logged and rethrown.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.Common;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement
{
 /// <summary>
 /// Works together with the injected concurrency detection service, which is consulted only after
 /// an update matches no row.
 /// </summary>
 class InstrumentChangeDataAccessService : IChangeInstrumentDataAccessService
 {
  private readonly ILogger _logger;
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
  /// <summary>
  /// Used only to tell a concurrency conflict from a missing record when the update touches no row.
  /// </summary>
  private readonly IProvideUniqueEntityConcurrencyDetectionService<Instrument> _concurrencyCheckService;
  private readonly IProvideDateTimeInformation _dateTimeInformationService;

  /// <summary>
  /// The logger is created last, only after every dependency has passed its null check.
  /// </summary>
  public InstrumentChangeDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
   IProvideUniqueEntityConcurrencyDetectionService<Instrument> concurrencyCheckService, IProvideDateTimeInformation dateTimeInformationService) {
   if (logFactoryService == null) {
    throw new ArgumentNullException(nameof(logFactoryService));
   }
   _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
   _concurrencyCheckService = concurrencyCheckService ?? throw new ArgumentNullException(nameof(concurrencyCheckService));
   _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

   _logger = logFactoryService.Create(Constants.LoggerName);
  }

  public void ChangeInstrument(Instrument instrument) {
   if (instrument == null) {
    throw new ArgumentNullException(nameof(instrument));
   }

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService =
	_dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);


   // The instance's Modified is overwritten before the database call and keeps the new value even
   // when the update throws.
   try {
	// Prepare date for concurrency check
	DateTime concurrencyCheckDate = instrument.Modified;
	// Assign new modified date to updated instrument
	instrument.Modified = _dateTimeInformationService.Now;

	// Build database commando
	IDbCommand dbCommand = GetUpdateInstrumentCommand(databaseStoreService, instrument, concurrencyCheckDate);

	//// Get the command execution service
	int rowsAffected = databaseStoreService.GetDbCommandExecutionService()
									   .ExecuteNonQuery(dbCommand);
	// Runs inside the try so that its own exceptions meet the filter below: the two data-store
	// exception types skip logging here.
	ThrowExceptionIfUpdateFailed(instrument, rowsAffected, concurrencyCheckDate);
   }
   catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException)) {

	// Log
	_logger.Error(exception, "Failure while storing Instrument.");

	// Pass through
	throw;
   }
  }


  /// <summary>
  /// Same sequence as ChangeInstrument, with only the database execution awaited and given the
  /// cancellation token.
  /// </summary>
  public async Task ChangeInstrumentAsync(Instrument instrument, CancellationToken cancellationToken) {
   if (instrument == null) {
    throw new ArgumentNullException(nameof(instrument));
   }

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService =
	_dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);


   try {
	// Prepare date for concurrency check
	DateTime concurrencyCheckDate = instrument.Modified;
	// Assign new modified date to updated instrument
	instrument.Modified = _dateTimeInformationService.Now;

	// Build database commando
	IDbCommand dbCommand = GetUpdateInstrumentCommand(databaseStoreService, instrument, concurrencyCheckDate);

	//// Get the command execution service
	int rowsAffected = await databaseStoreService.GetDbCommandExecutionService()
												 .ExecuteNonQueryAsync(dbCommand, cancellationToken);
	// A zero-row result calls the concurrency check without the cancellation token.
	ThrowExceptionIfUpdateFailed(instrument, rowsAffected, concurrencyCheckDate);
   }
   catch (Exception exception) when (exception.GetType() != typeof(DataStoreException) && exception.GetType() != typeof(DataStoreConcurrencyException)) {

	// Log
	_logger.Error(exception, "Failure while storing Instrument async.");

	// Pass through
	throw;
   }
  }



  /// <summary>
  /// Produces an UPDATE that writes ten named columns, ending with Modified. Id, Created and the
  /// other mapped properties are never changed by it.
  /// </summary>
  private static IDbCommand GetUpdateInstrumentCommand(IProvideDatabaseDataStoreService databaseStoreService, Instrument instrument, DateTime concurrencyCheckDate) {
   if (databaseStoreService == null) {
    throw new ArgumentNullException(nameof(databaseStoreService));
   }
   if (instrument == null) {
    throw new ArgumentNullException(nameof(instrument));
   }


   // Get the orm service
   IProvideDataManipulationCommandService<Instrument> ormService =
    databaseStoreService.GetDataManipulationService<Instrument>();


   // The WHERE clause pairs the Id with the previous Modified. For example, if a row was loaded at
   // 10:00 and another writer saved it at 10:05, this update matches nothing and affects zero
   // rows.
   IDbCommand result = ormService.UseColumn(x => x.Name)
								 .UseColumn(x => x.Code)
								 .UseColumn(x => x.Serial)
								 .UseColumn(x => x.FirmwareBuildNumber)
								 .UseColumn(x => x.HardwareVersion)
								 .UseColumn(x => x.LanguagePackName)
								 .UseColumn(x => x.LastConnected)
								 .UseColumn(x => x.LastUpdated)
								 .UseColumn(x => x.SiteId)
								 .UseColumn(x => x.Modified)
								  .WhereColumnValue(u => u.Id, instrument.Id)
								  .WhereColumnValue(u => u.Modified, concurrencyCheckDate)
								  .GetUpdateCommand(databaseStoreService, instrument);


   // Return
   return result;
  }

  /// <summary>
  /// Turns a rows-affected count into success or an exception. Exactly one row returns normally,
  /// zero rows becomes a concurrency or not-found error, and any other count throws.
  /// </summary>
  private void ThrowExceptionIfUpdateFailed(Instrument instrument, int affectedRecords, DateTime concurrencyCheckDate) {

   // A negative count is treated as an invalid argument, not as a data store error.
   if (affectedRecords < 0) {
    throw new ArgumentOutOfRangeException(nameof(affectedRecords));
   }

   if (affectedRecords == 0) {

    Exception exception;
    // The check gets the pre-update Modified, so it compares what the caller last saw with what is
    // stored now.
    if (_concurrencyCheckService.HasConcurrencyIssue(instrument, concurrencyCheckDate, DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations)) {
     exception = new DataStoreConcurrencyException();
	}
    else {
	 exception = new DataStoreException("The record that shall be updated doesn't exist.");
	}
    // The zero-row exception is logged here because the catch filters in the public methods let
    // both of these types through unlogged.
    _logger.Error(exception);

    throw exception;
   }

   // More than one updated row still throws, even though the changes may already have been
   // written.
   if (affectedRecords > 1) {
    throw new DataStoreException("Multiple records have been updated instead of one record only!");
   }
  }
 }
}
