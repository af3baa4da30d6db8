// ReSharper disable RedundantUsingDirective
using System;
using System.Threading;
using System.Threading.Tasks;
// ReSharper restore RedundantUsingDirective
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientStatusInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientStatusInformation;

namespace QuareVel.PatientManagement.Services.PatientStatusInformation
{
    /// <summary>
    /// Service that implements logic for deleting patient status information.
    /// </summary>
    internal class DeletePatientStatusInformationService : IDeletePatientStatusInformationService
    {
        /// <summary>
        /// The <see cref="ILogger"/> instance.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Represents the provide data store factory service
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Patient status information data access service.
        /// </summary>
        private readonly IDeletePatientStatusInformationDataAccessService _deletePatientStatusInformationDataAccessService;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">The <see cref="ILogFactoryService"/> instance.</param>
        /// <param name="dataStoreFactoryService">The <see cref="IProvideDataStoreFactoryService"/> instance.</param>
        /// <param name="deletePatientStatusInformationDataAccessService">The <see cref="IDeletePatientStatusInformationDataAccessService"/> instance.</param>
        public DeletePatientStatusInformationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IDeletePatientStatusInformationDataAccessService deletePatientStatusInformationDataAccessService)
        {
            // Only the logger created from this factory is stored, so the factory is checked
            // separately before it is used.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            // Both stored dependencies are null-checked here, so each delete method can use them
            // without further checks.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deletePatientStatusInformationDataAccessService = deletePatientStatusInformationDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientStatusInformationDataAccessService));
            // The logger is created last, only once every argument has been validated.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Deletes the patient status information.
        /// </summary>
        /// <param name="patientId">The patient ID to delete the patient status information for.</param>
        public (bool, Guid?) DeletePatientStatusInformation(Guid patientId)
        {
            // An empty patient ID throws before any store or transaction is touched, rather than
            // being returned as (false, ...).
            if (patientId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(patientId));
            }

            // The patient-and-tests store is looked up per call, and its transaction wraps the
            // data-access delete.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // StartTransaction is inside the try, so a failure at the start, in the delete or
                // in the commit is always followed by a rollback in one of the catches.
                databaseStoreService.StartTransaction();
                _deletePatientStatusInformationDataAccessService.DeletePatientStatusInformation(patientId);
                databaseStoreService.Commit();
                // The tuple holds a success flag and an optional message ID, which is null on
                // success.
                return (true, null);
            }
            catch (DataStoreException)
            {
                // A data-store failure is absorbed here: the change is rolled back and the caller
                // gets (false, GeneralDatabaseFailure), with nothing logged.
                databaseStoreService.Rollback();
                return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // Unexpected exceptions are rolled back, logged with the patient ID, and rethrown
                // unchanged, so the caller sees them rather than a tuple.
                databaseStoreService.Rollback();
                _logger.Error(exception, $"Failure while deleting patient status information with patient ID: {patientId}.");
                throw;
            }
        }

        /// <summary>
        /// Deletes the patient status information.
        /// </summary>
        /// <param name="patientId">The patient ID to delete the patient status information for.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public async Task<(bool, Guid?)> DeletePatientStatusInformationAsync(Guid patientId, CancellationToken cancellationToken)
        {
            // In this async method the exception is not thrown at the call site; it faults the
            // returned task instead.
            if (patientId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(patientId));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction();
                // Awaiting inside the try keeps commit ordered after the asynchronous delete and
                // sends its failures to the catches below.
                await _deletePatientStatusInformationDataAccessService.DeletePatientStatusInformationAsync(patientId, cancellationToken);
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
                // The message carries "(async)" so log entries from the two methods can be told
                // apart.
                _logger.Error(exception, $"Failure while deleting patient status information with patient ID: {patientId} (async).");
                throw;
            }
        }
    }
}
