using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.DataExchange;

namespace QuareVel.PatientManagement.Services.DataExchange;

/// <summary>
/// Defines a service that manages the tracking of patients and their tests that have been exported by a data exchange system.
/// </summary>
class ExportedPatientAndTestsTrackingService : ITrackExportedPatientAndTestsService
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
	/// Holds the data access service to track the export of patients by the data exchange systems.
	/// </summary>
	private readonly ITrackExportedPatientDataAccessService _exportedPatientsTrackingDataAccessService;

	/// <summary>
	/// Holds the data access service to track the export of tests by the data exchange systems.
	/// </summary>
	private readonly ITrackExportedAudiologyTestDataAccessService _exportedAudiologyTestsDataAccessService;

	/// <summary>
	/// Constructor for <see cref="ExportedPatientAndTestsTrackingService"/>.
	/// </summary>
	/// <param name="logFactoryService">An instance implementing the <see cref="ILogFactoryService"/> interface that provides a logger.</param>
	/// <param name="dataStoreFactoryService">An instance implementing the <see cref="IProvideDataStoreFactoryService"/> interface.</param>
	/// <param name="exportedPatientsTrackingDataAccessService">The service to track the exported patients of each data exchange system.</param>
	/// <param name="exportedAudiologyTestsDataAccessService">The service to track the exported tests of each data exchange system.</param>
	/// <exception cref="ArgumentNullException"></exception>
	public ExportedPatientAndTestsTrackingService(ILogFactoryService logFactoryService,
												  IProvideDataStoreFactoryService dataStoreFactoryService,
												  ITrackExportedPatientDataAccessService exportedPatientsTrackingDataAccessService,
												  ITrackExportedAudiologyTestDataAccessService exportedAudiologyTestsDataAccessService)
	{
		// The log factory is checked first because the logger is created from it only after the
		// other dependencies are stored.
		ArgumentNullException.ThrowIfNull(logFactoryService);

		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
		_exportedPatientsTrackingDataAccessService = exportedPatientsTrackingDataAccessService ?? throw new ArgumentNullException(nameof(exportedPatientsTrackingDataAccessService));
		_exportedAudiologyTestsDataAccessService = exportedAudiologyTestsDataAccessService ?? throw new ArgumentNullException(nameof(exportedAudiologyTestsDataAccessService));

		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	#region Implementation of ITrackExportedPatientAndTestsService

	/// <summary>
	/// Track the patients and their tests exported by the given data exchange system.
	/// </summary>
	/// <param name="dataExchangeSystemId">The unique ID of the data exchange system.</param>
	/// <param name="patients">Defines the unique IDs of the patients and their data and time when they were exported by the given data exchange system.</param>
	/// <param name="audiologyTests">Defines the unique IDs of the audiology  tests and their data and time when they were exported by the given data exchange system.</param>
	/// <returns>An instance of <see cref="DtoBusinessEntity"/> that contains information about the result of the processing of the given data.</returns>
	public DtoBusinessEntity Track(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> patients, IReadOnlyDictionary<Guid, DateTime> audiologyTests)
	{
		// The data store is fetched outside the try block, so a failure to obtain it propagates
		// without a rollback attempt.
		var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

		try
		{
			// Both tracking writes share this one transaction, so patients and tests are recorded
			// together or not at all.
			databaseStoreService.StartTransaction();

			// An empty dictionary skips the call entirely; with both empty the transaction is
			// still started and committed and the result is success.
			if (patients.Any())
			{
				_exportedPatientsTrackingDataAccessService.TrackExportedPatientIds(dataExchangeSystemId, patients);
			}

			if (audiologyTests.Any())
			{
				_exportedAudiologyTestsDataAccessService.TrackExportedAudiologyTestIds(dataExchangeSystemId, audiologyTests);
			}

			// Commit comes only after both writes, so a failure in the test tracking also undoes
			// the patient tracking.
			databaseStoreService.Commit();
			return new DtoBusinessEntity(true);
		}
		catch (DataStoreException exception)
		{
			// Data store failures are rolled back and turned into a failed result with a message
			// ID instead of an exception, so callers must check the result.
			databaseStoreService.Rollback();
			_logger.Error(exception, "Data store failure while tracking exported patient and test IDs for data exchange.");
			return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileTrackingExportedPatientIds);
		}
		catch (Exception exception)
		{
			// Any other exception is rolled back and rethrown unchanged, so the caller sees the
			// original error.
			databaseStoreService.Rollback();
			_logger.Error(exception, "Failure while tracking exported patient and test IDs for data exchange.");
			throw;
		}
	}

	/// <summary>
	/// Track the patients and their tests exported by the given data exchange system.
	/// </summary>
	/// <param name="dataExchangeSystemId">The unique ID of the data exchange system.</param>
	/// <param name="patients">Defines the unique IDs of the patients and their data and time when they were exported by the given data exchange system.</param>
	/// <param name="audiologyTests">Defines the unique IDs of the audiology  tests and their data and time when they were exported by the given data exchange system.</param>
	/// <param name="cancellationToken">An instance of <see cref="CancellationToken"/> that defines the token that allows to cancel the asynchronous operation.</param>
	/// <returns>An instance of <see cref="DtoBusinessEntity"/> that contains information about the result of the processing of the given data.</returns>
	public async Task<DtoBusinessEntity> TrackAsync(Guid dataExchangeSystemId, IReadOnlyDictionary<Guid, DateTime> patients, IReadOnlyDictionary<Guid, DateTime> audiologyTests, CancellationToken cancellationToken)
	{
		var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

		try
		{
			databaseStoreService.StartTransaction();

			// Same rules as the synchronous version: empty input skips the call, and both writes
			// share one transaction.
			if (patients.Any())
			{
				await _exportedPatientsTrackingDataAccessService.TrackExportedPatientIdsAsync(dataExchangeSystemId, patients, cancellationToken);
			}

			if (audiologyTests.Any())
			{
				await _exportedAudiologyTestsDataAccessService.TrackExportedAudiologyTestIdsAsync(dataExchangeSystemId, audiologyTests, cancellationToken);
			}

			// Commit is reached only after both awaited writes finish; a cancellation exception
			// falls into the general catch, is rolled back and rethrown.
			databaseStoreService.Commit();
			return new DtoBusinessEntity(true);
		}
		catch (DataStoreException exception)
		{
			// Data store failures become a failed result rather than an exception, matching the
			// synchronous version.
			databaseStoreService.Rollback();
			_logger.Error(exception, "Data store failure while tracking exported patient and test IDs for data exchange (async).");
			return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileTrackingExportedPatientIds);
		}
		catch (Exception exception)
		{
			databaseStoreService.Rollback();
			_logger.Error(exception, "Failure while tracking exported patient and test IDs for data exchange (async).");
			throw;
		}
	}

	#endregion
}
