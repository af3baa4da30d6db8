namespace QuareVel.LocationManagement.Services
{
	using DataAccessLayer.Contracts.LocationManagement.Services;
	using Logger.Contracts.Services;
	using System;
	using System.Collections.Generic;
	using DataStore.Contracts.Services;
	using System.Threading.Tasks;
	using QuareVel.LocationManagement.Model;
	using System.Threading;
	using QuareVel.LocationManagement.Contracts.Services;

	/// <summary>
	/// The load location list service implementation.
	/// </summary>
	internal class LoadLocationsService : ILoadLocationListService
	{
		#region private members

		/// <summary>
		/// The logger.
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		/// The data store factory service.
		/// </summary>
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

		/// <summary>
		/// The read location data access service.
		/// </summary>
		private readonly ILoadLocationListDataAccessService _loadLocationListDataAccessService;

		#endregion

		#region constructors and destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LoadLocationsService"/> class.
		/// </summary>
		/// <param name="logFactoryService">
		/// The log factory service.
		/// </param>
		/// <param name="dataStoreFactoryService">
		/// The data store factory service.
		/// </param>
		/// <param name="loadLocationListDataAccessService">
		/// The read location data access service.
		/// </param>
		public LoadLocationsService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadLocationListDataAccessService loadLocationListDataAccessService)
		{
			if (null == logFactoryService)
				throw new ArgumentNullException(nameof(logFactoryService));

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
			_loadLocationListDataAccessService = loadLocationListDataAccessService ?? throw new ArgumentNullException(nameof(loadLocationListDataAccessService));

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		#endregion

		#region methods

		/// <summary>
		/// The load locations.
		/// </summary>
		/// <param name="loadActiveActionTypesOnly">
		/// The load active locations only.
		/// </param>
		/// <returns>
		/// The <see cref="IEnumerable{LocationType}"/> containing the result.
		/// </returns>
		public IEnumerable<LocationType> Load(bool loadActiveActionTypesOnly)
		{
			var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				// Reads use Start rather than StartTransaction, but still commit on success and
				// roll back on failure.
				dataStoreService.Start(auditTrailSession: null);

				// The result is returned as received from the data access service; if it is lazily
				// evaluated, enumeration happens after the commit.
				var result = _loadLocationListDataAccessService.LoadLocations(loadActiveActionTypesOnly);

				dataStoreService.Commit();
				return result;
			}
			catch (Exception e)
			{
				// Every failure on load, data store errors included, is logged and rethrown; no
				// message id is returned.
				dataStoreService.Rollback();
				_logger.Error(e, "Failure while loading complete location list.");
				throw;
			}
		}

		/// <summary>
		/// The load locations.
		/// </summary>
		/// <param name="loadActiveActionTypesOnly">
		/// The load active locations.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="Task{IEnumerable}"/> containing the result.
		/// </returns>
		public async Task<IEnumerable<LocationType>> LoadAsync(bool loadActiveActionTypesOnly, CancellationToken cancellationToken)
		{
			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				databaseStoreService.Start(auditTrailSession: null);

				// Cancellation ends up in the catch block, so it is rolled back, logged as a
				// failure and rethrown.
				var result = await _loadLocationListDataAccessService.LoadLocationsAsync(loadActiveActionTypesOnly, cancellationToken);

				databaseStoreService.Commit();
				return result;
			}
			catch (Exception e)
			{
				databaseStoreService.Rollback();
				_logger.Error(e, "Failure while loading complete location list async.");
				throw;
			}
		}

		#endregion
	}
}
