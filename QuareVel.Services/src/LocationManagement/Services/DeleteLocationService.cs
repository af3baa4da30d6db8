namespace QuareVel.LocationManagement.Services
{
	using System;
	using System.Threading.Tasks;
	using AuditTrail.Contracts.Model;
	using DataAccessLayer.Contracts.LocationManagement.Services;
	using Logger.Contracts.Services;
	using DataStore.Contracts.Model;
	using DataStore.Contracts.Services;
	using Contracts.Services;
	using LocationManagement.Model;
	using System.Threading;

	/// <summary>
	/// The delete location service implementation.
	/// </summary>
	internal class DeleteLocationService : IDeleteLocationService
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
		/// The delete location data access service.
		/// </summary>
		private readonly IDeleteLocationDataAccessService _deleteLocationDataAccessService;

		/// <summary>
		/// The verify location used by facility is data access service.
		/// </summary>
		private readonly IVerifyLocationUsedByFacilityDataAccessService _verifyLocationUsedByFacilityDataAccessService;

		#endregion

		#region constructors and destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DeleteLocationService"/> class.
		/// </summary>
		/// <param name="logFactoryService">
		/// The log factory service.
		/// </param>
		/// <param name="dataStoreFactoryService">
		/// The data store factory service.
		/// </param>
		/// <param name="deleteLocationDataAccessService">
		/// The delete location data access service.
		/// </param>
		/// <param name="verifyLocationUsedByFacilityDataAccessService">
		/// The verify location used by facility is data access service.
		/// </param>
		public DeleteLocationService
		(
			Logger.Contracts.Services.ILogFactoryService logFactoryService,
			IProvideDataStoreFactoryService dataStoreFactoryService,
			IDeleteLocationDataAccessService deleteLocationDataAccessService,
			IVerifyLocationUsedByFacilityDataAccessService verifyLocationUsedByFacilityDataAccessService
		)
		{
			if (null == logFactoryService)
				throw new ArgumentNullException(nameof(logFactoryService));

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
			_deleteLocationDataAccessService = deleteLocationDataAccessService ?? throw new ArgumentNullException(nameof(deleteLocationDataAccessService));
			_verifyLocationUsedByFacilityDataAccessService = verifyLocationUsedByFacilityDataAccessService ?? throw new ArgumentNullException(nameof(verifyLocationUsedByFacilityDataAccessService));

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		#endregion

		#region methods

		/// <summary>
		/// The delete location.
		/// </summary>
		/// <param name="locationId">
		/// The location id.
		/// </param>
		/// <returns>
		/// The <see cref="ValueTuple"/> as a return value.
		/// </returns>
		public (bool, Guid?) DeleteLocation(Guid locationId)
		{
			// An empty id is rejected before any transaction is opened.
			if(Guid.Empty == locationId)
				throw new ArgumentOutOfRangeException(nameof(locationId));

			var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				// The in-use check and the delete share one transaction, so a facility cannot be
				// linked between the check and the delete within this unit of work.
				dataStoreService.StartTransaction(auditTrailSession: null);

				//Validate that it is permited to delete the location.
				var canBeDeleted = VerifyDeleteLocationPrerequisitesInDataStore(locationId);
				// A refused delete is rolled back and returns the verifier's (false, message id)
				// unchanged.
				if (!canBeDeleted.Item1)
				{
					dataStoreService.Rollback();
					return canBeDeleted;
				}

				_deleteLocationDataAccessService.DeleteLocation(locationId);

				dataStoreService.Commit();
				return (true, null);
			}
			catch (DataStoreException)
			{
				// Data store failures become a general database failure id and are not logged;
				// every other exception is rolled back, logged and rethrown.
				dataStoreService.Rollback();
				return (false, LocationManagementMessageIds.GeneralDatabaseFailure);
			}
			catch(Exception e)
			{
				dataStoreService.Rollback();
				_logger.Error(e, $"Failure while deleting location with ID: {locationId}.");
				throw;
			}
		}

		/// <summary>
		/// The delete location async.
		/// </summary>
		/// <param name="locationId">
		/// The location id.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> containing The <see cref="ValueTuple"/> as a return value.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// location id is empty.
		/// </exception>
		public async Task<(bool, Guid?)> DeleteLocationAsync(Guid locationId, CancellationToken cancellationToken)
		{
			if (Guid.Empty == locationId)
				throw new ArgumentOutOfRangeException(nameof(locationId));

			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				// Same order as the synchronous version: start, check, delete, commit; a
				// cancellation surfaces through the general catch and is logged and rethrown.
				databaseStoreService.StartTransaction(auditTrailSession: null);

				//Validate that it is permited to delete the location.
				var canBeDeleted = await VerifyDeleteLocationPrerequisitesInDataStoreAsync(locationId, cancellationToken);
				if (!canBeDeleted.Item1)
				{
					databaseStoreService.Rollback();
					return canBeDeleted;
				}

				await _deleteLocationDataAccessService.DeleteLocationAsync(locationId, cancellationToken);

				databaseStoreService.Commit();
				return (true, null);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				return (false, LocationManagementMessageIds.GeneralDatabaseFailure);
			}
			catch(Exception e)
			{
				databaseStoreService.Rollback();
				_logger.Error(e, $"Failure while deleting location with ID: {locationId} async.");
				throw;
			}
		}

		#endregion

		/// <summary>
		/// Verify prerequisites for deleting the location in the data store.
		/// </summary>
		/// <returns>
		/// The <see cref="ValueTuple"/> as a return value.
		/// </returns>
		private (bool, Guid?) VerifyDeleteLocationPrerequisitesInDataStore(Guid locationId)
		{
			// It is not possible to delete a location which is used by a facility.
			var isLocationUsedByAnyFacility = _verifyLocationUsedByFacilityDataAccessService.IsLocationUsedByAnyFacility(locationId);
			// Any facility reference blocks the delete and returns the in-use message id.
			if (isLocationUsedByAnyFacility)
			{
				return (false, LocationManagementMessageIds.DeleteLocationFailedLocationInUseByFacility);
			}

			return (true, null);
		}

		/// <summary>
		/// Verify prerequisites for deleting the location in the data store.
		/// </summary>
		/// <param name="locationId">
		/// The location id.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="ValueTuple"/> as a return value.
		/// </returns>
		private async Task<(bool, Guid?)> VerifyDeleteLocationPrerequisitesInDataStoreAsync(Guid locationId, CancellationToken cancellationToken)
		{
			// It is not possible to delete a location which is used by a facility.
			var isLocationUsedByAnyFacility = await _verifyLocationUsedByFacilityDataAccessService.IsLocationUsedByAnyFacilityAsync(locationId, cancellationToken);
			if (isLocationUsedByAnyFacility)
			{
				return (false, LocationManagementMessageIds.DeleteLocationFailedLocationInUseByFacility);
			}

			return (true, null);
		}
	}
}
