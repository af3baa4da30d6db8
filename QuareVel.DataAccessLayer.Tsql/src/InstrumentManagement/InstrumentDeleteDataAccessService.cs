/*
 * Deletes one instrument by its Id through the data store's data-manipulation service, in a
 * blocking and an asynchronous form that share one command builder. An empty Guid is rejected
 * before any database work. Anything other than exactly one affected row becomes a
 * DataStoreException. The blocking form logs every exception except an exact DataStoreException,
 * while the asynchronous form logs every exception, its own DataStoreException included, before
 * rethrowing.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.DataAccessLayer.Tsql.InstrumentManagement
{
 /// <summary>
 /// Holds only a logger and the data store factory, so no state is carried between deletes.
 /// </summary>
 class InstrumentDeleteDataAccessService : IDeleteInstrumentDataAccessService
 {
  private readonly ILogger _logger;
  private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

  public InstrumentDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService) {
   if (logFactoryService == null) {
    throw new ArgumentNullException(nameof(logFactoryService));
   }
   _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

   _logger = logFactoryService.Create(Constants.LoggerName);
  }

  /// <summary>
  /// Guid.Empty is refused with ArgumentOutOfRangeException before the data store is started.
  /// </summary>
  public void DeleteInstrument(Guid instrumentId) {
   if (instrumentId == Guid.Empty) {
    throw new ArgumentOutOfRangeException(nameof(instrumentId));
   }

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService =
	_dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);


   try {
	// Build database commando
    IDbCommand dbCommand = GetDeleteInstrumentCommand(databaseStoreService, instrumentId);

	//// Get the command execution service
	int rowsAffected = databaseStoreService.GetDbCommandExecutionService()
											 .ExecuteNonQuery(dbCommand);

	// Both zero rows (no such instrument) and several rows give the same error, without telling
	// the two cases apart.
	if (rowsAffected != 1) {
	 throw new DataStoreException("Instrument could not be deleted");
	}
   }
   catch (Exception exception) when (exception.GetType() != typeof(DataStoreException)) {

	// Log
	_logger.Error(exception, $"Failure while deleting Instrument with ID \"{instrumentId}\".");

	// Pass through
	throw;
   }
  }


  /// <summary>
  /// The catch here has no type filter, so cancellation and the rows-affected DataStoreException
  /// are both logged before being rethrown.
  /// </summary>
  public async Task DeleteInstrumentAsync(Guid instrumentId, CancellationToken cancellationToken) {
   if (instrumentId == Guid.Empty) {
    throw new ArgumentOutOfRangeException(nameof(instrumentId));
   }

   // Get the database store service
   IProvideDatabaseDataStoreService databaseStoreService =
    _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);


   try {
	// Build database commando
	IDbCommand dbCommand = GetDeleteInstrumentCommand(databaseStoreService, instrumentId);

	//// Get the command execution service
	int rowsAffected = await databaseStoreService.GetDbCommandExecutionService()
												 .ExecuteNonQueryAsync(dbCommand, cancellationToken);

	if (rowsAffected != 1) {
	 throw new DataStoreException("Instrument could not be deleted");
	}
   }
   catch (Exception exception) {

	// Log
	_logger.Error(exception, $"Failure while deleting Instrument with ID \"{instrumentId}\" async.");

	// Pass through
	throw;
   }
  }



  /// <summary>
  /// Validates its own arguments again, so the builder also fails fast when it is used outside the
  /// public methods.
  /// </summary>
  private static IDbCommand GetDeleteInstrumentCommand(IProvideDatabaseDataStoreService databaseStoreService, Guid instrumentId) {
   if (databaseStoreService == null) {
    throw new ArgumentNullException(nameof(databaseStoreService));
   }
   if (instrumentId == Guid.Empty) {
    throw new ArgumentOutOfRangeException(nameof(instrumentId));
   }


   // Get the orm service
   IProvideDataManipulationCommandService<Instrument> ormService =
    databaseStoreService.GetDataManipulationService<Instrument>();


   // Only the Id condition is set, so the DELETE targets rows with that Id regardless of their
   // Modified value.
   IDbCommand result = ormService.WhereColumnValue(s => s.Id, instrumentId)
								 .GetDeleteCommand(databaseStoreService);

   // Return
   return result;
  }
 }
}
