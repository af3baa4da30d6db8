/*
 * Deletes a risk indicator only when no patient uses it, keeping the patient-and-tests store and
 * the configurations store in step. Each delete method, sync and async, starts a transaction on
 * both stores and runs the in-use check. It then removes the name and description resource sets,
 * deletes the indicator record and commits both stores. Results are a tuple of success flag and
 * failure message id. The in-use check and data store errors produce a failure id, while any other
 * exception rolls both stores back, is logged and rethrown. The check methods are public, so they
 * can also be called on their own.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Services
{
    internal class DeleteRiskIndicatorService : IDeleteRiskIndicatorService
    {
        /// <summary>
        /// Created last in the constructor from the log factory under the module's logger name;
        /// only the unexpected-exception paths write to it.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Resolves the two data store services by registration key on each call; the delete spans
        /// both of them.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Supplies the name and description language ids of the indicator being deleted, so their
        /// resource sets can be removed along with it.
        /// </summary>
        private readonly ILoadRiskIndicatorListDataAccessService _loadRiskIndicatorDataAccessService;
        private readonly IDeleteRiskIndicatorDataAccessService _deleteRiskIndicatorDataAccessService;
        /// <summary>
        /// Removes a resource set in every culture; it is called once for each non-empty language
        /// id.
        /// </summary>
        private readonly IDeleteResourceSetService _deleteResourceSetService;
        /// <summary>
        /// Answers whether any patient still references the indicator, which is the one condition
        /// that blocks deletion.
        /// </summary>
        private readonly IVerifyRiskIndicatorUsedByPatientDataAccessService _verifyRiskIndicatorUsedByPatientDataAccessService;

        /// <summary>
        /// Each dependency is null-checked, so a null argument fails at construction rather than at
        /// first use; the logger is created only after every other argument has passed.
        /// </summary>
        public DeleteRiskIndicatorService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadRiskIndicatorListDataAccessService loadRiskIndicatorDataAccessService,
            IDeleteRiskIndicatorDataAccessService deleteRiskIndicatorDataAccessService,
            IDeleteResourceSetService deleteResourceSetService,
            IVerifyRiskIndicatorUsedByPatientDataAccessService verifyRiskIndicatorUsedByPatientDataAccessService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadRiskIndicatorDataAccessService = loadRiskIndicatorDataAccessService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorDataAccessService));
            _deleteRiskIndicatorDataAccessService = deleteRiskIndicatorDataAccessService ?? throw new ArgumentNullException(nameof(deleteRiskIndicatorDataAccessService));
            _deleteResourceSetService = deleteResourceSetService ?? throw new ArgumentNullException(nameof(deleteResourceSetService));
            _verifyRiskIndicatorUsedByPatientDataAccessService = verifyRiskIndicatorUsedByPatientDataAccessService ?? throw new ArgumentNullException(nameof(verifyRiskIndicatorUsedByPatientDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Returns (true, null) once the indicator and its resource sets are gone, and (false,
        /// message id) when it is in use or the data store fails. A Guid.Empty id throws before any
        /// store is touched.
        /// </summary>
        public (bool, Guid?) DeleteRiskIndicator(Guid riskIndicatorId)
        {
            if (riskIndicatorId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
            }

            // Both stores are resolved outside the try, so a failure here propagates without any
            // rollback.
            var patientDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            var configurationDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                // Transactions on both stores open before the in-use check, so the check and the
                // deletes that follow run inside the same transactions.
                patientDatabaseStoreService.StartTransaction();
                configurationDatabaseStoreService.StartTransaction();

                var verificationResult = VerifyDeleteRiskIndicatorPrerequisitesInDataStore(riskIndicatorId);

                if (!verificationResult.Success)
                {
                    // Nothing has been written yet, but both transactions are open and are rolled
                    // back before the check's failure tuple is returned.
                    patientDatabaseStoreService.Rollback();
                    configurationDatabaseStoreService.Rollback();

                    return verificationResult;
                }

                // A null load result is tolerated: the null-conditional reads below skip both
                // resource-set deletions, and the record deletion still runs.
                var loadResult = _loadRiskIndicatorDataAccessService.LoadRiskIndicator(riskIndicatorId);

                // Name and description each own a separate resource set keyed by language id; a
                // missing or empty id means there is no set to remove.
                if(!string.IsNullOrEmpty(loadResult?.NameLanguageId))
                {
                    _deleteResourceSetService.DeleteResourceSetAllCultures(loadResult?.NameLanguageId);
                }

                if (!string.IsNullOrEmpty(loadResult?.DescriptionLanguageId))
                {
                    _deleteResourceSetService.DeleteResourceSetAllCultures(loadResult?.DescriptionLanguageId);
                }

                // The indicator record is deleted after its resource sets, still inside the open
                // transactions.
                _deleteRiskIndicatorDataAccessService.DeleteRiskIndicator(riskIndicatorId);

                // Commits the patient store first and then the configurations store; if either
                // commit throws, the catch blocks below roll back both.
                patientDatabaseStoreService.Commit();
                configurationDatabaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                // Data store failures become a failure result instead of being rethrown, and are
                // not logged here.
                patientDatabaseStoreService.Rollback();
                configurationDatabaseStoreService.Rollback();

                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                // Any other exception rolls back both stores and is logged with the indicator id.
                // It is then rethrown with its original stack.
                patientDatabaseStoreService.Rollback();
                configurationDatabaseStoreService.Rollback();

                _logger.Error(ex, $"Failure while deleting risk indicator with ID: {riskIndicatorId}.");
                throw;
            }
        }

        /// <summary>
        /// Same flow as DeleteRiskIndicator, but the check, the load and the deletes are awaited
        /// with the caller's token. StartTransaction, Commit and Rollback stay synchronous.
        /// </summary>
        public async Task<(bool, Guid?)> DeleteRiskIndicatorAsync(Guid riskIndicatorId, CancellationToken cancellationToken)
        {
            if (riskIndicatorId == Guid.Empty)
            {
                throw new ArgumentOutOfRangeException(nameof(riskIndicatorId));
            }

            var patientDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            var configurationDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

            try
            {
                patientDatabaseStoreService.StartTransaction();
                configurationDatabaseStoreService.StartTransaction();

                var verificationResult = await VerifyDeleteRiskIndicatorPrerequisitesInDataStoreAsync(riskIndicatorId, cancellationToken);

                if (!verificationResult.Success)
                {
                    patientDatabaseStoreService.Rollback();
                    configurationDatabaseStoreService.Rollback();

                    return verificationResult;
                }

                var loadResult = await _loadRiskIndicatorDataAccessService.LoadRiskIndicatorAsync(riskIndicatorId, cancellationToken);

                if (!string.IsNullOrEmpty(loadResult?.NameLanguageId))
                {
                    await _deleteResourceSetService.DeleteResourceSetAllCulturesAsync(loadResult.NameLanguageId, cancellationToken);
                }

                if (!string.IsNullOrEmpty(loadResult?.DescriptionLanguageId))
                {
                    await _deleteResourceSetService.DeleteResourceSetAllCulturesAsync(loadResult.DescriptionLanguageId, cancellationToken);
                }

                await _deleteRiskIndicatorDataAccessService.DeleteRiskIndicatorAsync(riskIndicatorId, cancellationToken);

                patientDatabaseStoreService.Commit();
                configurationDatabaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                patientDatabaseStoreService.Rollback();
                configurationDatabaseStoreService.Rollback();

                return (false, RiskIndicatorManagementMessageIds.GeneralDatabaseFailure);
            }
            catch (Exception ex)
            {
                // A cancellation raised as an exception also ends here: both stores roll back, it
                // is logged and rethrown.
                patientDatabaseStoreService.Rollback();
                configurationDatabaseStoreService.Rollback();

                _logger.Error(ex, $"Failure while deleting risk indicator with ID: {riskIndicatorId} async.");
                throw;
            }
        }

        /// <summary>
        /// Opens no transaction of its own; in the delete flow it runs inside the transactions
        /// already started on both stores. Returns (true, null) when no patient uses the indicator,
        /// otherwise (false, the in-use message id).
        /// </summary>
        public (bool Success, Guid? FailureMessageId) VerifyDeleteRiskIndicatorPrerequisitesInDataStore(Guid riskIndicatorId)
        {
            bool isRiskIndicatorUsedByPatient = _verifyRiskIndicatorUsedByPatientDataAccessService.IsRiskIndicatorUsedByAnyPatient(riskIndicatorId);

            if (isRiskIndicatorUsedByPatient)
            {
                return (false, RiskIndicatorManagementMessageIds.DeleteRiskIndicatorFailedRiskIndicatorInUseByPatientId);
            }

            return (true, null);
        }

        /// <summary>
        /// Async counterpart with the same result mapping; the token is passed on to the patient
        /// lookup.
        /// </summary>
        public async Task<(bool Success, Guid? FailureMessageId)> VerifyDeleteRiskIndicatorPrerequisitesInDataStoreAsync(Guid riskIndicatorId, CancellationToken cancellationToken)
        {
            bool isRiskIndicatorUsedByPatient = await _verifyRiskIndicatorUsedByPatientDataAccessService.IsRiskIndicatorUsedByAnyPatientAsync(riskIndicatorId, cancellationToken);

            if (isRiskIndicatorUsedByPatient)
            {
                return (false, RiskIndicatorManagementMessageIds.DeleteRiskIndicatorFailedRiskIndicatorInUseByPatientId);
            }

            return (true, null);
        }
    }
}
