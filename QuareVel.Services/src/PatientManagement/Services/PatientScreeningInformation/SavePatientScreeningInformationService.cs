/*
 * Persists screening records and work-list status changes, each method running a single
 * data-access call inside a transaction on the patient-and-tests data store, which is fetched from
 * the factory on each call. Adds go through the add data-access service, while updates and
 * work-list changes go through the change service, which also receives the current user id from
 * the user information service. Each method returns a tuple of a success flag and a message id
 * that is null on success; the work-list methods add the resulting last-modified timestamp. Store
 * failures, and on the update and work-list methods also concurrency failures, roll back and
 * return a message id; any other exception rolls back, is logged and rethrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
	internal class SavePatientScreeningInformationService : ISavePatientScreeningInformationService
	{
		private readonly ILogger _logger;
		private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
		private readonly IAddPatientScreeningInformationDataAccessService _addPatientScreeningInformationDataAccessService;
		private readonly IChangePatientScreeningInformationDataAccessService _changePatientScreeningInformationDataAccessService;
		/// <summary>
		/// Read only by the work-list methods, each time they run, so the stamped user is the one
		/// logged in at that call.
		/// </summary>
		private readonly IUserManagementSystemInformationService _currentUserLoginInformationService;

		public SavePatientScreeningInformationService(ILogFactoryService logFactoryService,
													  IProvideDataStoreFactoryService dataStoreFactoryService,
													  IAddPatientScreeningInformationDataAccessService addPatientScreeningInformationDataAccessService,
													  IChangePatientScreeningInformationDataAccessService changePatientScreeningInformationDataAccessService,
													  IUserManagementSystemInformationService currentUserLoginInformationService)
		{
			if (logFactoryService is null)
			{
				throw new ArgumentNullException(nameof(logFactoryService));
			}

			_dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
			_addPatientScreeningInformationDataAccessService = addPatientScreeningInformationDataAccessService ?? throw new ArgumentNullException(nameof(addPatientScreeningInformationDataAccessService));
			_changePatientScreeningInformationDataAccessService = changePatientScreeningInformationDataAccessService ?? throw new ArgumentNullException(nameof(changePatientScreeningInformationDataAccessService));
			_currentUserLoginInformationService = currentUserLoginInformationService ?? throw new ArgumentNullException(nameof(currentUserLoginInformationService));

			_logger = logFactoryService.Create(Constants.LoggerName);
		}

		/// <summary>
		/// Returns (true, null) once the commit succeeds, and (false, GeneralDatabaseFailure) when
		/// the store throws a DataStoreException.
		/// </summary>
		public (bool, Guid?) AddPatientScreeningInformation(Model.PatientScreeningInformation patientScreeningInformation)
		{
			if (patientScreeningInformation == null)
			{
				throw new ArgumentNullException(nameof(patientScreeningInformation));
			}

			// Held in a local so that the transaction is started, committed and rolled back on the
			// same store instance.
			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				_addPatientScreeningInformationDataAccessService.AddPatientScreeningInformation(patientScreeningInformation);

				// A DataStoreException thrown by Commit also goes to the rollback handler below.
				databaseStoreService.Commit();

				return (true, null);
			}
			catch (DataStoreException)
			{
				// Store failures are reported through the tuple without logging; the caller
				// decides how to present them.
				databaseStoreService.Rollback();
				return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (Exception exception)
			{
				// Unexpected exceptions are logged before a bare throw rethrows them with their
				// stack trace intact.
				databaseStoreService.Rollback();
				_logger.Error(exception, $"Failure while adding patient screening information.");
				throw;
			}
		}

		/// <summary>
		/// The cancellation token reaches only the data-access call; transaction handling stays
		/// synchronous.
		/// </summary>
		public async Task<(bool, Guid?)> AddPatientScreeningInformationAsync(Model.PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken)
		{
			if (patientScreeningInformation == null)
			{
				throw new ArgumentNullException(nameof(patientScreeningInformation));
			}

			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				await _addPatientScreeningInformationDataAccessService.AddPatientScreeningInformationAsync(patientScreeningInformation, cancellationToken);

				databaseStoreService.Commit();

				return (true, null);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (Exception exception)
			{
				databaseStoreService.Rollback();
				_logger.Error(exception, $"Failure while adding patient screening information async.");
				throw;
			}
		}

		/// <summary>
		/// Unlike the add methods, this one also turns a DataStoreConcurrencyException into a
		/// failure tuple instead of rethrowing it.
		/// </summary>
		public (bool, Guid?) UpdatePatientScreeningInformation(Model.PatientScreeningInformation patientScreeningInformation)
		{
			if (patientScreeningInformation == null)
			{
				throw new ArgumentNullException(nameof(patientScreeningInformation));
			}

			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				_changePatientScreeningInformationDataAccessService.ChangePatientScreeningInformation(patientScreeningInformation);

				databaseStoreService.Commit();

				return (true, null);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (DataStoreConcurrencyException)
			{
				// Returns a distinct ConcurrencyFailure id, so callers can tell a concurrency
				// failure apart from a general store failure.
				databaseStoreService.Rollback();
				return (false, PatientManagementMessageIds.ConcurrencyFailure);
			}
			catch (Exception exception)
			{
				databaseStoreService.Rollback();
				_logger.Error(exception, $"Failure while updating patient screening information.");
				throw;
			}
		}

		/// <summary>
		/// Async counterpart of UpdatePatientScreeningInformation, with the same three outcomes;
		/// the token is passed only to the data-access call.
		/// </summary>
		public async Task<(bool, Guid?)> UpdatePatientScreeningInformationAsync(Model.PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken)
		{
			if (patientScreeningInformation == null)
			{
				throw new ArgumentNullException(nameof(patientScreeningInformation));
			}

			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				await _changePatientScreeningInformationDataAccessService.ChangePatientScreeningInformationAsync(patientScreeningInformation, cancellationToken);

				databaseStoreService.Commit();

				return (true, null);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
			}
			catch (DataStoreConcurrencyException)
			{
				databaseStoreService.Rollback();
				return (false, PatientManagementMessageIds.ConcurrencyFailure);
			}
			catch (Exception exception)
			{
				databaseStoreService.Rollback();
				_logger.Error(exception, $"Failure while updating patient screening information async.");
				throw;
			}
		}

		/// <summary>
		/// The inputs are not validated here. lastModifiedDateTime goes to the data-access call,
		/// and the value that call returns replaces it, so the third tuple element is the new
		/// timestamp on success.
		/// </summary>
		public (bool, Guid?, DateTime) UpdatePatientWorkListStatus(Guid patientId, bool isPatientOnWorkingList, int? workListRemovalReason, DateTime workListModificationTimestamp, DateTime lastModifiedDateTime)
		{
			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				// A null workListRemovalReason becomes 0 (the int default), and an explicit 3 is
				// passed on as 3. The user id is null when no authentication user information is
				// present.
				lastModifiedDateTime =
					_changePatientScreeningInformationDataAccessService.UpdatePatientWorkListState(
						patientId, 
						isPatientOnWorkingList, 
						_currentUserLoginInformationService.AuthenticationUserInformation?.UserId, 
						workListRemovalReason ?? default, 
						workListModificationTimestamp,
						lastModifiedDateTime);

				databaseStoreService.Commit();

				return (true, null, lastModifiedDateTime);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				// If the data-access call threw, the assignment above never ran, so the caller's
				// original timestamp is returned: called with T1, a store failure yields (false,
				// GeneralDatabaseFailure, T1). If Commit threw instead, the new timestamp is
				// returned.
				return (false, PatientManagementMessageIds.GeneralDatabaseFailure, lastModifiedDateTime);
			}
			catch (DataStoreConcurrencyException)
			{
				databaseStoreService.Rollback();
				// Concurrency failures also roll back and return the timestamp as it stands at
				// that point.
				return (false, PatientManagementMessageIds.ConcurrencyFailure, lastModifiedDateTime);
			}
			catch (Exception exception)
			{
				databaseStoreService.Rollback();
				// The logged timestamp follows the same rule: the passed-in value unless the
				// failure came after the data-access call returned.
				_logger.Error(exception, $"Failure while updating patient is on worklist and complete information with patient ID: {patientId}, is patient on worklist {isPatientOnWorkingList} and last patient modified datetime {lastModifiedDateTime}.");
				throw;
			}
		}

		/// <summary>
		/// Async counterpart of UpdatePatientWorkListStatus, with the same null-to-0 reason
		/// mapping, user stamping and timestamp rules; the token reaches only the data-access call.
		/// </summary>
		public async Task<(bool, Guid?, DateTime)> UpdatePatientWorkListStatusAsync(Guid patientId, bool isPatientOnWorkingList,
			int? workListRemovalReason, DateTime workListModificationTimestamp, DateTime lastModifiedDateTime,
			CancellationToken cancellationToken)
		{
			var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

			try
			{
				databaseStoreService.StartTransaction();

				lastModifiedDateTime =
					await _changePatientScreeningInformationDataAccessService.UpdatePatientWorkListStateAsync(
						patientId, 
						isPatientOnWorkingList, 
						_currentUserLoginInformationService.AuthenticationUserInformation?.UserId, 
						workListRemovalReason ?? default, 
						workListModificationTimestamp,
						lastModifiedDateTime, 
						cancellationToken);

				databaseStoreService.Commit();

				return (true, null, lastModifiedDateTime);
			}
			catch (DataStoreException)
			{
				databaseStoreService.Rollback();
				// As in the sync version, this returns the original timestamp unless the awaited
				// call completed and Commit then failed.
				return (false, PatientManagementMessageIds.GeneralDatabaseFailure, lastModifiedDateTime);
			}
			catch (DataStoreConcurrencyException)
			{
				databaseStoreService.Rollback();
				return (false, PatientManagementMessageIds.ConcurrencyFailure, lastModifiedDateTime);
			}
			catch (Exception exception)
			{
				// Logged with patient id, flag and timestamp, marked as async so the two paths can
				// be told apart in the log.
				databaseStoreService.Rollback();
				_logger.Error(exception, $"Failure while updating patient is on worklist and complete information with patient ID: {patientId}, is patient on worklist {isPatientOnWorkingList} and last patient modified datetime {lastModifiedDateTime} (async).");
				throw;
			}
		}
	}
}
