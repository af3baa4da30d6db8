namespace QuareVel.LocationManagement.Services
{
	using AuditTrail.Contracts.Model;
	using Contracts.Services;
	using DataAccessLayer.Contracts.LocationManagement.Services;
	using DataStore.Contracts.Model;
	using LocationManagement.Model;
	using Logger.Contracts.Services;
	using DataStore.Contracts.Services;
	using System;
	using System.Threading.Tasks;
	using System.Threading;

	/// <summary>
	/// The save location service implementation.
	/// </summary>
	public class SaveLocationService : ISaveLocationService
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
		/// The add location data access service.
		/// </summary>
		private readonly IAddLocationDataAccessService _addLocationDataAccessService;

		/// <summary>
		/// The change location data access service.
		/// </summary>
		private readonly IChangeLocationDataAccessService _changeLocationDataAccessService;

		/// <summary>
		/// The verify duplicate location type code is data access service.
		/// </summary>
		private readonly IVerifyDuplicateLocationTypeCodeDataAccessService _verifyDuplicateLocationTypeCodeDataAccessService;

		#endregion

		#region constructors and destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SaveLocationService"/> class.
		/// </summary>
		/// <param name="logFactoryService">
		/// The log factory service.
		/// </param>
		/// <param name="dataStoreFactoryService">
		/// The data store factory service.
		/// </param>
		/// <param name="addLocationDataAccessService">
		/// The add location data access service.
		/// </param>
		/// <param name="changeLocationDataAccessService">
		/// The change location data access service.
		/// </param>
		/// <param name="verifyDuplicateLocationTypeCodeDataAccessService">
		/// The verify duplicate location type code is data access service.
		/// </param>
		public SaveLocationService
		(
			ILogFactoryService logFactoryService,
			IProvideDataStoreFactoryService dataStoreFactoryService,
			IAddLocationDataAccessService addLocationDataAccessService,
			IChangeLocationDataAccessService changeLocationDataAccessService,
			IVerifyDuplicateLocationTypeCodeDataAccessService verifyDuplicateLocationTypeCodeDataAccessService
		)
		{
			if (null == logFactoryService)
				throw new ArgumentNullException(nameof(logFactoryService));

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
			_addLocationDataAccessService = addLocationDataAccessService ?? throw new ArgumentNullException(nameof(addLocationDataAccessService));
			_changeLocationDataAccessService = changeLocationDataAccessService ?? throw new ArgumentNullException(nameof(changeLocationDataAccessService));
			_verifyDuplicateLocationTypeCodeDataAccessService = verifyDuplicateLocationTypeCodeDataAccessService ?? throw new ArgumentNullException(nameof(verifyDuplicateLocationTypeCodeDataAccessService));

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		#endregion

		#region methods

		/// <summary>
		/// The add location.
		/// </summary>
		/// <param name="location">
		/// The location which has to be added.
		/// </param>
		/// <returns>
		/// The <see cref="ValueTuple"/> as return value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// argument is null.
		/// </exception>
		public (bool, Guid?) AddLocation(LocationType location)
		{
			// A null location is rejected before a data store service is fetched or a transaction
			// is opened.
			if (null == location)
				throw new ArgumentNullException(nameof(location));

			var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				// The duplicate-code check and the insert run in one transaction so the check
				// applies to the data being written.
				dataStoreService.StartTransaction(auditTrailSession: null);

				//Check prerequisites
				var canBeDeleted = VerifyStoreLocationPrerequisitesInDataStore(location);
				// On failure the tuple's second item is a message id, or null when the code is
				// empty.
				if (!canBeDeleted.Item1)
				{
					dataStoreService.Rollback();
					return canBeDeleted;
				}

				_addLocationDataAccessService.AddLocation(location);

				dataStoreService.Commit();
				return (true, null);
			}
			catch (DataStoreException)
			{
				// DataStoreException maps to the general database failure id without logging.
				dataStoreService.Rollback();
				return (false, LocationManagementMessageIds.GeneralDatabaseFailure);
			}
			catch(Exception e)
			{
				dataStoreService.Rollback();
				_logger.Error(e, "Failure while adding location.");
				throw;
			}
		}

		/// <summary>
		/// The add location async.
		/// </summary>
		/// <param name="location">
		/// The location which has to be added.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> containing The <see cref="ValueTuple"/> as return value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// argument is null.
		/// </exception>
		public async Task<(bool, Guid?)> AddLocationAsync(LocationType location, CancellationToken cancellationToken)
		{
			if (null == location)
				throw new ArgumentNullException(nameof(location));

			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				// The async add follows the same order as AddLocation: start, verify, insert,
				// commit.
				databaseStoreService.StartTransaction(auditTrailSession: null);

				var canBeDeleted = await VerifyStoreLocationPrerequisitesInDataStoreAsync(location, cancellationToken);
				if (!canBeDeleted.Item1)
				{
					databaseStoreService.Rollback();
					return canBeDeleted;
				}

				await _addLocationDataAccessService.AddLocationAsync(location, cancellationToken);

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
				_logger.Error(e, "Failure while adding location async.");
				throw;
			}
		}

		/// <summary>
		/// The update location.
		/// </summary>
		/// <param name="location">
		/// The location.
		/// </param>
		/// <returns>
		/// The <see cref="ValueTuple"/> as return value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// argument is null.
		/// </exception>
		public (bool, Guid?) UpdateLocation(LocationType location)
		{
			if (null == location)
				throw new ArgumentNullException(nameof(location));

			var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				// Update reuses the add prerequisites; the location's own Id is passed to the
				// duplicate check so that its unchanged code does not count as a duplicate.
				dataStoreService.StartTransaction(auditTrailSession: null);

				//Check prerequisites
				var canBeDeleted = VerifyStoreLocationPrerequisitesInDataStore(location);
				if (!canBeDeleted.Item1)
				{
					dataStoreService.Rollback();
					return canBeDeleted;
				}

				_changeLocationDataAccessService.ChangeLocation(location);

				dataStoreService.Commit();
				return (true, null);
			}
			catch (DataStoreException)
			{
				dataStoreService.Rollback();
				return (false, LocationManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (DataStoreConcurrencyException)
			{
				dataStoreService.Rollback();
				return (false, LocationManagementMessageIds.ConcurrencyFailure);
			}
			catch (Exception e)
			{
				dataStoreService.Rollback();
				_logger.Error(e, "Failure while updating location.");
				throw;
			}
		}

		/// <summary>
		/// The update location async.
		/// </summary>
		/// <param name="location">
		/// The location.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="Task"/> containing The <see cref="ValueTuple"/> as return value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// argument is null.
		/// </exception>
		public async Task<(bool, Guid?)> UpdateLocationAsync(LocationType location, CancellationToken cancellationToken)
		{
			if (null == location)
				throw new ArgumentNullException(nameof(location));

			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

			try
			{
				// Async update keeps the same transaction order and catch mapping as
				// UpdateLocation.
				databaseStoreService.StartTransaction(auditTrailSession: null);

				var canBeDeleted = await VerifyStoreLocationPrerequisitesInDataStoreAsync(location, cancellationToken);
				if (!canBeDeleted.Item1)
				{
					databaseStoreService.Rollback();
					return canBeDeleted;
				}

				await _changeLocationDataAccessService.ChangeLocationAsync(location, cancellationToken);

				databaseStoreService.Commit();
				return (true, null);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				return (false, LocationManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (DataStoreConcurrencyException)
			{
				databaseStoreService.Rollback();
				return (false, LocationManagementMessageIds.ConcurrencyFailure);
			}
			catch(Exception e)
			{
				databaseStoreService.Rollback();
				_logger.Error(e, "Failure while updating location async.");
				throw;
			}
		}

		#endregion

		/// <summary>
		/// Verify prerequisites for storing the location in the data store.
		/// </summary>
		/// <param name="locationType">
		/// The location type.
		/// </param>
		/// <returns>
		/// The <see cref="ValueTuple"/> as a return value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// argument is null.
		/// </exception>
		private (bool, Guid?) VerifyStoreLocationPrerequisitesInDataStore(LocationType locationType)
		{
			if (null == locationType)
				throw new ArgumentNullException(nameof(locationType));

			// An empty code is refused with a null message id, so callers see failure with no
			// readable reason.
			if (string.IsNullOrEmpty(locationType.Code))
				return (false, null);

			// Check if a location type with the same code already exists.
			// A location type code has to be unique.
			var isLocationTypeCodeDuplicated = _verifyDuplicateLocationTypeCodeDataAccessService.IsLocationTypeCodeDuplicate(locationType.Code, locationType.Id);
			if (isLocationTypeCodeDuplicated)
			{
				return (false, LocationManagementMessageIds.LocationTypeSaveFailedLocationTypeCodeDuplicated);
			}

			return (true, null);
		}

		/// <summary>
		/// Verify prerequisites for storing the location in the data store.
		/// </summary>
		/// <param name="locationType">
		/// The location type.
		/// </param>
		/// <param name="cancellationToken">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The <see cref="ValueTuple"/> as a return value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// argument is null.
		/// </exception>
		private async Task<(bool, Guid?)> VerifyStoreLocationPrerequisitesInDataStoreAsync(LocationType locationType, CancellationToken cancellationToken)
		{
			if (null == locationType)
				throw new ArgumentNullException(nameof(locationType));

			// Must stay in step with the synchronous check: an empty code gives (false, null) and
			// a duplicate gives the duplicate-code id.
			if (string.IsNullOrEmpty(locationType.Code))
				return (false, null);

			// Check if a location type with the same code already exists.
			// A location type code has to be unique.
			var isLocationTypeCodeDuplicated = await _verifyDuplicateLocationTypeCodeDataAccessService.IsLocationTypeCodeDuplicateAsync(locationType.Code, locationType.Id, cancellationToken);
			if (isLocationTypeCodeDuplicated)
			{
				return (false, LocationManagementMessageIds.LocationTypeSaveFailedLocationTypeCodeDuplicated);
			}

			return (true, null);
		}
	}
}
