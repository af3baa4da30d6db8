#region Using

using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.LocationManagement.Model;
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services;

#endregion

namespace QuareVel.DataAccessLayer.Tsql.LocationManagement
{
	/// <summary>
	/// Deletes one particular LocationType entity in underlying data store.
	/// </summary>
	/// <remarks>
	/// This class represents one part of the CRUD functionality for managing LocationType entities in underlying
	/// data store.
	/// </remarks>
	internal class LocationDeleteDataAccessService: IDeleteLocationDataAccessService
	{
		
		private readonly ILogger _logger;
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
		
		/// <summary>
		/// Argument checks run before any field is set, so a null logger factory or data store
		/// factory fails construction instead of leaving a half-built service.
		/// </summary>
		public LocationDeleteDataAccessService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
		{
			if (logFactoryService == null)
			{
				throw new ArgumentNullException("logFactoryService");
			}

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		/// <summary>
		/// Deletes specified LocationType instance in underlying data store.
		/// </summary>
		/// <param name="locationId">The ID of location type to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The value of 'locationId' parameter was equal to '00000000-0000-0000-0000-000000000000'.
		/// </exception>
		/// <exception cref="DataStoreException">
		/// The specified location could not be deleted.
		/// </exception>
		public void DeleteLocation(Guid locationId)
		{
			if (locationId == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException("locationId");
			}

      // The data store is fetched outside the try block, so a failure to start it is not logged
      // here and reaches the caller unchanged.
      IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      
      try
			{
				IDbCommand command = GetDeleteUserCommand(dataStore, locationId);

				IExecuteDbCommandService databaseExecuteService = dataStore.GetDbCommandExecutionService();
				// The delete is filtered on the primary key, so one affected row means success;
				// zero means no location had this ID, and both cases become a DataStoreException.
				int result = databaseExecuteService.ExecuteNonQuery(command);
				if (result != 1)
				{
					throw new DataStoreException("Location could not be deleted");
				}
			}
			catch (Exception exception)
			{
				// A DataStoreException raised above is rethrown without logging, so a missing row
				// is not logged as a fault; every other exception is logged once and rethrown with
				// its stack intact.
				if (exception.GetType() == typeof (DataStoreException))
				{
					throw;
				}
				   
				_logger.Error(exception, $"Failure while deleting location with ID \"{locationId}\".");
				throw;
			}
		}

		/// <summary>
		/// Deletes specified LocationType instance in underlying data store asynchronously.
		/// </summary>
		/// <param name="locationId">The ID of location type to delete.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor cancellation requests.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The value of 'locationId' parameter was equal to '00000000-0000-0000-0000-000000000000'.
		/// </exception>
		/// <exception cref="DataStoreException">
		/// The specified location could not be deleted.
		/// </exception>
		public async Task DeleteLocationAsync(Guid locationId, CancellationToken cancellationToken)
		{
			if (locationId == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException("locationId");
			}

			IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			try
			{
				IDbCommand command = GetDeleteUserCommand(dataStore, locationId);
				
				IExecuteDbCommandService databaseExecuteService = dataStore.GetDbCommandExecutionService();
				// Cancellation through the token surfaces as an exception from the await and is
				// logged by the handler below like any other failure.
				int result = await databaseExecuteService.ExecuteNonQueryAsync(command, cancellationToken);
				if (result != 1)
				{
					throw new DataStoreException("Location could not be deleted");
				}
			}
			catch (Exception exception)
			{
				_logger.Error(exception, $"Failure while deleting location with ID \"{locationId}\".");
				throw;
			}
		}
		
		#region Utility methods
		
		/// <summary>
		/// Repeats the caller's checks so the helper cannot build an unfiltered delete from a null
		/// store or an empty ID.
		/// </summary>
		private static IDbCommand GetDeleteUserCommand(IProvideDatabaseDataStoreService databaseStoreService, 
			Guid locationId)
		{
			if (databaseStoreService == null)
			{
				throw new ArgumentNullException("databaseStoreService");
			}
			if (locationId == Guid.Empty)
			{
				throw new ArgumentOutOfRangeException("locationId");
			}

      IProvideDataManipulationCommandService<LocationType> dataManipulationService = databaseStoreService.GetDataManipulationService<LocationType>();
			// The WHERE on Id limits the delete to a single row; without it the generated command
			// would cover the whole table.
			IDbCommand command = dataManipulationService.WhereColumnValue(s => s.Id, locationId)
				                                          .GetDeleteCommand(databaseStoreService);
      return command;
		}
		
		#endregion
	}
}
