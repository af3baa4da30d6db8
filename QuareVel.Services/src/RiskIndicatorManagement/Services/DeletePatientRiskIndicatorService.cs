/*
 * Deletes a patient's risk indicators, either one indicator or by patient id, in synchronous and
 * asynchronous forms. Each method wraps a single data access call in a transaction on the
 * patient-and-tests data store. Every method rejects an empty Guid with
 * ArgumentOutOfRangeException before touching the store, then starts a transaction, calls the data
 * access service and commits. A DataStoreException is rolled back and returned as (false,
 * GeneralDatabaseFailure) without logging; any other exception is rolled back, logged and
 * rethrown. Success returns (true, null), so callers read the flag first and the message id only
 * on failure.
 */
namespace QuareVel.RiskIndicatorManagement.Services
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
    using DataStore.Contracts.Model;
    using DataStore.Contracts.Services;
    using Logger.Contracts.Services;
    using Model;
    using RiskIndicatorManagement.Contracts.Services;

    
    internal class DeletePatientRiskIndicatorService : IDeletePatientRiskIndicatorService
    {
        /// <summary>
        /// The logger is created under the shared logger name and is used only for unexpected
        /// failures, never for a DataStoreException.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Supplies the data store whose transaction brackets each delete; the store is fetched
        /// again on every call rather than held.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Does the actual deletes; this class adds only validation, the transaction and error
        /// mapping.
        /// </summary>
        private readonly IDeletePatientRiskIndicatorDataAccessService _deletePatientRiskIndicatorDataAccessService;

        /// <summary>
        /// The log factory is needed only to build the logger, so it is checked but not stored.
        /// </summary>
        public DeletePatientRiskIndicatorService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IDeletePatientRiskIndicatorDataAccessService deletePatientRiskIndicatorDataAccessService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _deletePatientRiskIndicatorDataAccessService = deletePatientRiskIndicatorDataAccessService ?? throw new ArgumentNullException(nameof(deletePatientRiskIndicatorDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Deletes the patient risk indicator.
        /// </summary>
        /// <param name="riskIndicatorId">The risk indicator identifier.</param>
        /// <param name="patientId">The patient identifier.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// riskIndicatorId
        /// or
        /// patientId
        /// </exception>
        public (bool, Guid?) DeletePatientRiskIndicator(Guid riskIndicatorId, Guid patientId)
        {
            // Guid.Empty is rejected before any store or transaction exists, so bad arguments need
            // no rollback.
            if (riskIndicatorId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
            if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

            // All four methods use this same named store, and the delete runs between
            // StartTransaction and Commit on it.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction(null);
                _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicator(riskIndicatorId, patientId);
                // If Commit throws a DataStoreException, the first catch still runs, rolls back
                // and returns the failure tuple.
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                // The message id lets the caller fetch display text through a message id service,
                // such as the one registered for this category, instead of handling an exception.
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                // Rollback runs before logging, so the transaction is already closed even if the
                // log call throws.
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while deleting patient: {patientId} risk indicator: {riskIndicatorId}.");
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }

        /// <summary>
        /// Deletes the patient risk indicator async.
        /// </summary>
        /// <param name="riskIndicatorId">The risk indicator identifier.</param>
        /// <param name="patientId">The patient identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// riskIndicatorId
        /// or
        /// patientId
        /// </exception>
        public async Task<(bool, Guid?)> DeletePatientRiskIndicatorAsync(Guid riskIndicatorId, Guid patientId, CancellationToken cancellationToken)
        {
            if (riskIndicatorId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
            if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction(null);
                // Cancellation surfaces as OperationCanceledException, which is not a
                // DataStoreException. It therefore reaches the second catch, where it is rolled
                // back, logged as an error and rethrown.
                await _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicatorAsync(riskIndicatorId, patientId, cancellationToken);
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                // The log text carries both ids, so a failed async delete can be traced to the
                // exact pair.
                _logger.Error(ex, $"Failure while deleting patient: {patientId} risk indicator: {riskIndicatorId} async.");
                throw;
            }
        }

        /// <summary>
        /// Deletes the patient risk indicator by patient identifier.
        /// </summary>
        /// <param name="patientId">The patient identifier.</param>
        /// <exception cref="ArgumentOutOfRangeException">patientId</exception>
        public (bool, Guid?) DeletePatientRiskIndicatorByPatientId(Guid patientId)
        {
            // Only the patient id is validated here; which rows are removed is decided by the data
            // access call, all inside one transaction.
            if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction(null);
                _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicatorByPatientId(patientId);
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while deleting patient risk indicator: {patientId}.");
                throw;
            }
        }

        /// <summary>
        /// Deletes the patient risk indicator by patient identifier async.
        /// </summary>
        /// <param name="patientId">The patient identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="ArgumentOutOfRangeException">patientId</exception>
        public async Task<(bool, Guid?)> DeletePatientRiskIndicatorByPatientIdAsync(Guid patientId, CancellationToken cancellationToken)
        {           
            if (patientId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(patientId));

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction(null);
                // This takes the same cancellation path as the single-indicator async delete:
                // rollback, error log, rethrow.
                await _deletePatientRiskIndicatorDataAccessService.DeletePatientRiskIndicatorByPatientIdAsync(patientId, cancellationToken);
                databaseStoreService.Commit();
                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();
                _logger.Error(ex, $"Failure while deleting patient risk indicator: {patientId} (async).");
                throw;
            }
        }
    }
}
