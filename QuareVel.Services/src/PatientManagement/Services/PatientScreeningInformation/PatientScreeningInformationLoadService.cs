/*
 * Loads screening records for a set of patient ids, running the data-access load inside a
 * transaction on the patient-and-tests data store, which is fetched from the factory on each call.
 * The sync and async methods follow the same path: materialise the ids, reject an empty set, start
 * the transaction, load, commit, and wrap the rows in a success result. A DataStoreException rolls
 * back and yields a failure result carrying GeneralDatabaseFailure. Any other exception rolls
 * back, is logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
	internal class PatientScreeningInformationLoadService : ILoadPatientScreeningInformationService
	{
		private readonly ILogger _logger;
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
		private readonly ILoadPatientScreeningInformationDataAccessService _patientScreeningInformationLoadDataAccessService;

		public PatientScreeningInformationLoadService(Logger.Contracts.Services.ILogFactoryService logFactoryService,
													  IProvideDataStoreFactoryService dataStoreFactoryService,
													  ILoadPatientScreeningInformationDataAccessService patientScreeningInformationLoadDataAccessService)
		{
			if (logFactoryService is null)
			{
				throw new ArgumentNullException(nameof(logFactoryService));
			}

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

			_patientScreeningInformationLoadDataAccessService = patientScreeningInformationLoadDataAccessService ?? throw new ArgumentNullException(nameof(patientScreeningInformationLoadDataAccessService));
			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		public DtoBusinessResultEntities<Model.PatientScreeningInformation> Load(IEnumerable<Guid> patientIds)
		{
			// Reuses the caller's array when one is passed, otherwise materialises the sequence
			// once, so it is not enumerated again by Any and the data-access call. A null
			// patientIds throws ArgumentNullException from ToArray.
			var patientIdsArray = patientIds as Guid[] ?? patientIds.ToArray();

			// An empty id set is treated as a caller error and thrown, not returned as a failure
			// result.
			if (!patientIdsArray.Any())
			{
				throw new ArgumentOutOfRangeException(nameof(patientIds));
			}

			// The same store instance must be used for StartTransaction, Commit and Rollback, so
			// it is held in a local for the whole call.
			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				var result = _patientScreeningInformationLoadDataAccessService.Load(patientIdsArray);

				// Commit is reached only if the load returned; a DataStoreException thrown by
				// Commit itself goes through the same rollback handler.
				databaseStoreService.Commit();

				return new DtoBusinessResultEntities<Model.PatientScreeningInformation>(true, result);
			}
			catch (DataStoreException)
			{
				// Expected store failures are not logged; the caller gets a false flag and a
				// message id instead of the rows.
				databaseStoreService.Rollback();
				return new DtoBusinessResultEntities<Model.PatientScreeningInformation>(false, PatientManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (Exception exception)
			{
				databaseStoreService.Rollback();
				_logger.Error(exception, "Failure while laoding patient screening information.");
				// A bare throw keeps the original stack trace after logging.
				throw;
			}
		}

		/// <summary>
		/// The cancellation token reaches only the data-access call; StartTransaction, Commit and
		/// Rollback stay synchronous.
		/// </summary>
		public async Task<DtoBusinessResultEntities<Model.PatientScreeningInformation>> LoadAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
		{
			var patientIdsArray = patientIds as Guid[] ?? patientIds.ToArray();

			if (!patientIdsArray.Any())
			{
				throw new ArgumentOutOfRangeException(nameof(patientIds));
			}

			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				var result = await _patientScreeningInformationLoadDataAccessService.LoadAsync(patientIdsArray, cancellationToken);

				databaseStoreService.Commit();

				return new DtoBusinessResultEntities<Model.PatientScreeningInformation>(true, result);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				return new DtoBusinessResultEntities<Model.PatientScreeningInformation>(false, PatientManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (Exception exception)
			{
				databaseStoreService.Rollback();
				_logger.Error(exception, "Failure while laoding patient screening information.");
				throw;
			}
		}
	}
}
