// ReSharper disable RedundantUsingDirective
using System;
using System.Threading;
using System.Threading.Tasks;
// ReSharper restore RedundantUsingDirective
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Service that implements logic for deleting patient screening information.
    /// </summary>
    internal class DeletePatientScreeningInformationService : IDeletePatientScreeningInformationService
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
        /// Patient screening information data access service.
        /// </summary>
        private readonly IDeletePatientScreeningInformationDataAccessService _deletePatientScreeningInformationDataAccessService;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">The <see cref="ILogFactoryService"/> instance.</param>
        /// <param name="dataStoreFactoryService">The <see cref="IProvideDataStoreFactoryService"/> instance.</param>
        /// <param name="deletePatientScreeningInformationDataAccessService">The <see cref="IDeletePatientScreeningInformationDataAccessService"/> instance.</param>
        public DeletePatientScreeningInformationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IDeletePatientScreeningInformationDataAccessService deletePatientScreeningInformationDataAccessService)
        {
            // The factory is checked on its own because only the logger it creates is stored, not
            // the factory itself.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            // A null dependency fails construction at once instead of surfacing later inside a
            // delete call.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deletePatientScreeningInformationDataAccessService = deletePatientScreeningInformationDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientScreeningInformationDataAccessService));
            // The logger is created only after every argument has passed its null check.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Deletes the patient screening information.
        /// </summary>
        /// <param name="patientId">The patient ID to delete the patient screening information for.</param>
        public (bool, Guid?) DeletePatientScreeningInformation(Guid patientId)
        {
            // Guid.Empty is rejected before the data store is resolved, so no transaction is
            // started for it. This is thrown to the caller, not reported through the returned
            // tuple.
            if (patientId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(patientId));
            }

            // The store is resolved on every call with the patient-and-tests registration key, and
            // its transaction brackets the data-access delete below.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // Start, delete and commit run in this order inside the try, so a throw from any
                // of the three reaches a catch block that rolls back.
                databaseStoreService.StartTransaction();
                _deletePatientScreeningInformationDataAccessService.DeletePatientScreeningInformation(patientId);
                databaseStoreService.Commit();
                // Success is reported as (true, null): no message ID goes with a successful
                // delete.
                return (true, null);
            }
            catch (DataStoreException)
            {
                // A DataStoreException is treated as an expected failure: it is rolled back, not
                // logged and not rethrown, and the caller receives (false,
                // GeneralDatabaseFailure).
                databaseStoreService.Rollback();
                return (false, PatientManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception exception)
            {
                // Any other exception is rolled back first, then logged with the patient ID. The
                // bare throw keeps the original exception and its stack trace for the caller.
                databaseStoreService.Rollback();
                _logger.Error(exception, $"Failure while deleting patient screening information with patient ID: {patientId}.");
                throw;
            }
        }

        /// <summary>
        /// Deletes the patient screening information.
        /// </summary>
        /// <param name="patientId">The patient ID to delete the patient screening information for.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public async Task<(bool, Guid?)> DeletePatientScreeningInformationAsync(Guid patientId, CancellationToken cancellationToken)
        {
            // Because the method is async, this exception is stored on the returned task and is
            // raised when the caller awaits it, not when the method is called.
            if (patientId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(patientId));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction();
                // The delete is awaited inside the try, so its exceptions reach the same catch
                // blocks, and Commit runs only after the delete has finished. Cancellation that
                // surfaces as an OperationCanceledException takes the general path: rollback, log,
                // rethrow.
                await _deletePatientScreeningInformationDataAccessService.DeletePatientScreeningInformationAsync(patientId, cancellationToken);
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
                // The "(async)" suffix marks which of the two paths failed.
                _logger.Error(exception, $"Failure while deleting patient screening information with patient ID: {patientId} (async).");
                throw;
            }
        }
    }
}
