using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.AudiologyTestManagement;
using QuareVel.Dto.DataExchange;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DataExchange;

namespace QuareVel.PatientManagement.Services.DataExchange;

/// <summary>
/// Defines the service that loads all the exported patient and tests from the data store to be exported.
/// </summary>
class LoadAllExportPatientsAndTestsService : ILoadAllExportPatientsAndTestsService
{
	/// <summary>
	/// Holds the logger.
	/// </summary>
	private readonly ILogger _logger;

	/// <summary>
	/// Holds the service to provide data store objects.
	/// </summary>
	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	/// <summary>
	/// Holds the data access service to load all the patient and test unique IDs.
	/// </summary>
	private readonly ILoadAllPatientAndTestIdsDataAccessService _loadAllPatientAndTestIdsDataAccessService;

	/// <summary>
	/// Holds the service to load data to be exported to a data exchange system.
	/// </summary>
	private readonly ILoadExportDataService _loadExportDataService;

	/// <summary>
	/// Constructor for <see cref="LoadAllExportPatientsAndTestsService"/>.
	/// </summary>
	/// <param name="logFactoryService">An instance implementing the <see cref="ILogFactoryService"/> interface that provides a logger.</param>
	/// <param name="dataStoreFactoryService">An instance implementing the <see cref="IProvideDataStoreFactoryService"/> interface.</param>
	/// <param name="loadAllPatientAndTestIdsDataAccessService">The data access service to load all the patient and test unique IDs.</param>
	/// <param name="loadExportDataService">The service to load data to be exported to a data exchange system.</param>
	/// <exception cref="ArgumentNullException"></exception>
	public LoadAllExportPatientsAndTestsService(ILogFactoryService logFactoryService,
												IProvideDataStoreFactoryService dataStoreFactoryService,
												ILoadAllPatientAndTestIdsDataAccessService loadAllPatientAndTestIdsDataAccessService,
												ILoadExportDataService loadExportDataService)
	{
		// The log factory is checked first because the logger is created from it after the other
		// dependencies are stored.
		ArgumentNullException.ThrowIfNull(logFactoryService);

		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		_loadAllPatientAndTestIdsDataAccessService = loadAllPatientAndTestIdsDataAccessService ?? throw new ArgumentNullException(nameof(loadAllPatientAndTestIdsDataAccessService));
		_loadExportDataService = loadExportDataService ?? throw new ArgumentNullException(nameof(loadExportDataService));

		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	#region Implementation of ILoadAllExportPatientsAndTestsService

	/// <summary>
	/// Deliver the list of all patients and tests that require exporting to a data exchange system.
	/// </summary>
	/// <param name="exportCharacteristics">An instance of <see cref="ExportCharacteristics"/> that defines the export characteristics.</param>
	/// <returns>An instance of <see cref="DtoBusinessResultEntities{T}"/> with the export data, if the operation was successful. Otherwise <see langword="null"/>.</returns>
	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentOutOfRangeException"></exception>
	public DtoBusinessResultEntities<DtoExportPatientData> Get(ExportCharacteristics exportCharacteristics)
	{
		ArgumentNullException.ThrowIfNull(exportCharacteristics);

		// An empty signature is rejected before any data store work, since it identifies the data
		// exchange system used in logging and export.
		if (exportCharacteristics.Signature == Guid.Empty)
		{
			throw new ArgumentOutOfRangeException(nameof(exportCharacteristics.Signature));
		}

		var dataExchangeSystem = exportCharacteristics.Signature;
		// The data store is fetched outside the try block, so a failure here propagates without a
		// rollback.
		var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

		try
		{
			// The ID load and the export data load run in one transaction so the export data is
			// read consistently with the loaded IDs.
			databaseStoreService.StartTransaction();

			var unifiedIds = _loadAllPatientAndTestIdsDataAccessService.Load();
			// The loaded IDs feed the export load, so this order must be kept.
			var result = _loadExportDataService.Load(exportCharacteristics, unifiedIds);

			databaseStoreService.Commit();
			// On success the message ID is null and the export data is carried in the result.
			return new DtoBusinessResultEntities<DtoExportPatientData>(true, null, result);
		}
		catch (DataStoreException exception)
		{
			// Data store failures are rolled back and reported as a failed result with a load
			// failure message ID, not as an exception.
			databaseStoreService.Rollback();
			_logger.Error(exception, $"Data store failure while changed patients and tests for data exchange system \"{dataExchangeSystem}\".");
			return new DtoBusinessResultEntities<DtoExportPatientData>(false, PatientManagementMessageIds.DataStoreLoadFailure);
		}
		catch (Exception exception)
		{
			// Any other exception is rolled back and rethrown after logging.
			databaseStoreService.Rollback();
			_logger.Error(exception, $"Failure while changed patients and tests for data exchange system \"{dataExchangeSystem}\".");
			throw;
		}
	}

	/// <summary>
	/// Deliver the list of all patients and tests that require exporting to a data exchange system.
	/// </summary>
	/// <param name="exportCharacteristics">An instance of <see cref="ExportCharacteristics"/> that defines the export characteristics.</param>
	/// <param name="cancellationToken">An instance of <see cref="CancellationToken"/> that defines the token that allows to cancel the asynchronous operation.</param>
	/// <returns>An instance of <see cref="DtoBusinessResultEntities{T}"/> with the export data, if the operation was successful. Otherwise <see langword="null"/>.</returns>
	/// <exception cref="ArgumentNullException"></exception>
	/// <exception cref="ArgumentOutOfRangeException"></exception>
	public async Task<DtoBusinessResultEntities<DtoExportPatientData>> GetAsync(ExportCharacteristics exportCharacteristics, CancellationToken cancellationToken)
	{
		ArgumentNullException.ThrowIfNull(exportCharacteristics);
		// An empty signature is rejected before any data store work.
		if (exportCharacteristics.Signature == Guid.Empty)
		{
			throw new ArgumentOutOfRangeException(nameof(exportCharacteristics.Signature));
		}

		var dataExchangeSystem = exportCharacteristics.Signature;
		var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

		try
		{
			// Both awaited loads share this transaction; cancellation raises an exception that the
			// general catch rolls back and rethrows.
			databaseStoreService.StartTransaction();

			var unifiedIds = await _loadAllPatientAndTestIdsDataAccessService.LoadAsync(cancellationToken);
			// The IDs loaded above are passed on, so the two loads must stay in this order.
			var result = await _loadExportDataService.LoadAsync(exportCharacteristics, unifiedIds, cancellationToken);

			databaseStoreService.Commit();
			return new DtoBusinessResultEntities<DtoExportPatientData>(true, null, result);
		}
		catch (DataStoreException exception)
		{
			// Data store failures give a failed result instead of an exception, matching the
			// synchronous version.
			databaseStoreService.Rollback();
			_logger.Error(exception, $"Data store failure while changed patients and tests for data exchange system \"{dataExchangeSystem}\".");
			return new DtoBusinessResultEntities<DtoExportPatientData>(false, PatientManagementMessageIds.DataStoreLoadFailure);
		}
		catch (Exception exception)
		{
			databaseStoreService.Rollback();
			_logger.Error(exception, $"Failure while changed patients and tests for data exchange system \"{dataExchangeSystem}\" (async).");
			throw;
		}
	}

	#endregion
}
