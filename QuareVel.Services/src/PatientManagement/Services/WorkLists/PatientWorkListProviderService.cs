/*
 * Loads the patient work list from the patient-and-tests data store and wraps the loaded
 * DtoDevicePatient entries in a successful result. The synchronous and asynchronous methods share
 * one path. They open the store, call the work-list loader with the fixed value 1000 and commit.
 * On any exception they roll back, log and rethrow, so a failure is never returned as an
 * unsuccessful result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.WorkLists;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.WorkLists;

namespace QuareVel.PatientManagement.Services.WorkLists;

internal class PatientWorkListProviderService : IProvidePatientWorkListService
{
	private readonly ILogger _logger;

	private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

	private readonly ILoadPatientWorkListDataAccessService _loadPatientWorkListDataAccessService;

	public PatientWorkListProviderService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadPatientWorkListDataAccessService loadPatientWorkListDataAccessService)
	{
		if (logFactoryService == null)
		{
			throw new ArgumentNullException("logFactoryService");
		}
		_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException("dataStoreFactoryService");
		_loadPatientWorkListDataAccessService = loadPatientWorkListDataAccessService ?? throw new ArgumentNullException("loadPatientWorkListDataAccessService");
		_logger = logFactoryService.Create(Constants.LoggerName);
	}

	public DtoBusinessResultEntities<DtoDevicePatient> Get()
	{
		// Fetched outside the try block so the catch clause can roll back on it.
		IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
		try
		{
			databaseStoreService.Start();
			// GetAsync passes the same 1000; changing one without the other can make the two
			// methods return different lists.
			IEnumerable<DtoDevicePatient> result = _loadPatientWorkListDataAccessService.Get(1000);
			databaseStoreService.Commit();
			// Success is reported only after Commit returns; an exception from Commit itself
			// reaches the catch and triggers a rollback.
			return new DtoBusinessResultEntities<DtoDevicePatient>(isOperationSuccessful: true, result);
		}
		catch (Exception ex)
		{
			// Rollback runs before logging, and the bare throw rethrows the original exception
			// with its stack trace.
			databaseStoreService.Rollback();
			_logger.Error(ex, "Failure while loading patient work list.");
			throw;
		}
	}

	/// <summary>
	/// Async form of Get; the cancellation token goes only to the loader, and a cancellation
	/// exception is rolled back, logged and rethrown like any other.
	/// </summary>
	public async Task<DtoBusinessResultEntities<DtoDevicePatient>> GetAsync(CancellationToken cancellationToken)
	{
		IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
		try
		{
			databaseStoreService.Start();
			IEnumerable<DtoDevicePatient> result = await _loadPatientWorkListDataAccessService.GetAsync(cancellationToken, 1000);
			databaseStoreService.Commit();
			return new DtoBusinessResultEntities<DtoDevicePatient>(isOperationSuccessful: true, result);
		}
		catch (Exception ex)
		{
			databaseStoreService.Rollback();
			_logger.Error(ex, "Failure while loading patient work list (async).");
			throw;
		}
	}
}
