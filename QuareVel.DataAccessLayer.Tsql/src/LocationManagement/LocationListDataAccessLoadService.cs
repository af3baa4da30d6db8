#region Using

using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.LocationManagement.Model;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.LocationManagement.Services;

#endregion

namespace QuareVel.DataAccessLayer.Tsql.LocationManagement
{
	/// <summary>
	/// Loads LocationType DTO data from underlying data store asynchronously.
	/// </summary>
	/// <remarks>
	/// This class represents one part of the CRUD functionality for managing LocationType entities in underlying
	/// protocol TSQL data store.
	/// </remarks>
	internal class LocationListDataAccessLoadService: ILoadLocationListDataAccessService
	{
		private readonly ILogger _logger;
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
		
		/// <summary>
		/// Rejects a null logger factory or data store factory so every later call has both
		/// services available.
		/// </summary>
		public LocationListDataAccessLoadService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService)
		{
			if (logFactoryService == null)
			{
				throw new ArgumentNullException("logFactoryService");
			}

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		/// <summary>
		/// Gets a collection of all locations stored in the underlying data store.
		/// </summary>
		/// <param name="loadActiveActionTypesOnly">
		/// Pass TRUE to load active locations only, otherwise pass FALSE 
		/// to load both active and inactive ones.
		/// </param>
		/// <returns>
		/// A collection of location type data transfer objects if database query was executed successfully; otherwise
		/// NULL.
		/// </returns>
		public IEnumerable<LocationType> LoadLocations(bool loadActiveActionTypesOnly)
		{
			// Obtained before the try block, so failures while starting the data store are not
			// logged by this method.
			IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
			
			try
			{
				IDbCommand command = GetLoadLocationsCommand(dataStore, loadActiveActionTypesOnly);
				IProvideEntitiesService<LocationType> entitiesService = dataStore.GetEntitiesProviderService<LocationType>();
				// The result is returned as the entities service produces it; errors raised while
				// building the command or running the query are logged and rethrown.
				IEnumerable<LocationType> locations = entitiesService.Get(command);
				return locations;
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "Failure while loading all locations.");
				throw;
			}
		}

		/// <summary>
		/// Gets a collection of all locations  stored in the underlying data store asynchronously.
		/// </summary>
		/// <param name="loadActiveActionTypesOnly">
		/// Pass TRUE to load active locations only, otherwise pass FALSE 
		/// to load both active and inactive ones.
		/// </param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor cancellation requests.</param>
		/// <returns>
		/// A collection of location type data transfer objects if database query was executed successfully; otherwise
		/// NULL.
		/// </returns>
		public async Task<IEnumerable<LocationType>> LoadLocationsAsync(bool loadActiveActionTypesOnly, CancellationToken cancellationToken)
		{
			IProvideDatabaseDataStoreService dataStore = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

			try
			{
				IDbCommand command = GetLoadLocationsCommand(dataStore, loadActiveActionTypesOnly);
				IProvideEntitiesService<LocationType> entitiesService = dataStore.GetEntitiesProviderService<LocationType>();
				// Cancellation via the token ends up in the catch block below, so it is logged as
				// a load failure before being rethrown.
				IEnumerable<LocationType> locations = await entitiesService.GetAsync(command, cancellationToken);
				return locations;
			}
			catch (Exception exception)
			{
				_logger.Error(exception, "Failure while loading all locations async.");
				throw;
			}
		}
		
		#region Utility methods
		
		private IDbCommand GetLoadLocationsCommand(IProvideDatabaseDataStoreService databaseStoreService, bool loadActiveActionTypesOnly)
		{
			if (databaseStoreService == null)
			{
				throw new ArgumentNullException("databaseStoreService");
			}

			// UseAllColumns makes the select return every mapped column, so each LocationType
			// comes back fully populated.
			IProvideDataManipulationCommandService<LocationType> dataManipulationService = databaseStoreService.GetDataManipulationService<LocationType>()
				                                                                                                .UseAllColumns();
			// An active location is one whose Inactive column is NULL; passing false leaves out
			// the filter and returns active and inactive rows alike.
			if (loadActiveActionTypesOnly)
			{
				dataManipulationService.WhereColumnValue(lt => lt.Inactive, null);
			}

			IDbCommand command = dataManipulationService.GetSelectCommand(databaseStoreService);
			return command;
		}
    
    #endregion
	}
}
