/*
 * Loads stored patient risk indicators from the patient-and-tests store, either by risk indicator
 * ids or by patient ids, each in a sync and an async form. Every method has the same shape:
 * resolve the store, Start it, call the matching data-access load, Commit, and wrap the rows in a
 * success result. Data store exceptions roll back, are logged and become a failure result with a
 * message id specific to the lookup. Any other exception rolls back, is logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.RiskIndicatorManagement.Services
{
    internal class LoadPatientRiskIndicatorService : ILoadPatientRiskIndicatorListService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The only source of rows; each public method passes its id list unchanged to the matching
        /// load here.
        /// </summary>
        private readonly ILoadPatientRiskIndicatorListDataAccessService _loadPatientRiskIndicatorDataAccessService;

        public LoadPatientRiskIndicatorService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadPatientRiskIndicatorListDataAccessService loadPatientRiskIndicatorDataAccessService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadPatientRiskIndicatorDataAccessService = loadPatientRiskIndicatorDataAccessService ?? throw new ArgumentNullException(nameof(loadPatientRiskIndicatorDataAccessService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// The id sequence is not checked here: null or empty input goes to the data-access load as
        /// is, and whatever that load returns or throws decides the outcome.
        /// </summary>
        public DtoBusinessResultEntities<PatientRiskIndicator> LoadByRiskIndicatorIds(IEnumerable<Guid> riskIndicatorIds)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // Start comes before the load and Commit after it, so the read happens inside the
                // store's unit of work; the commit happens before the result object is built.
                databaseStoreService.Start();

                var serializationResult = _loadPatientRiskIndicatorDataAccessService.LoadPatientRiskIndicatorsByRiskIndicatorIds(riskIndicatorIds);

                databaseStoreService.Commit();

                // The loaded rows are wrapped as they come, with no filtering or reordering.
                var businessResult = new DtoBusinessResultEntities<PatientRiskIndicator>(true, serializationResult);
                
                return businessResult;
            }
            catch (DataStoreException ex)
            {
                // Store failures are logged and mapped to the by-risk-indicator-ids message id
                // instead of propagating.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by risk indicator ids.");

                return new DtoBusinessResultEntities<PatientRiskIndicator>(false, messageId: RiskIndicatorManagementMessageIds.LoadByRiskIndicatorIdsLoadFailure);
            }
            catch (Exception ex)
            {
                // Other exceptions still roll back the store before being logged and rethrown
                // unchanged.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by risk indicator ids.");
                throw;
            }
        }

        /// <summary>
        /// Async form of LoadByRiskIndicatorIds; only the load is awaited with the caller's token,
        /// while Start, Commit and Rollback stay synchronous.
        /// </summary>
        public async Task<DtoBusinessResultEntities<PatientRiskIndicator>> LoadByRiskIndicatorIdsAsync(IEnumerable<Guid> riskIndicatorIds, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.Start();

                var serializationResult = await _loadPatientRiskIndicatorDataAccessService.LoadPatientRiskIndicatorsByRiskIndicatorIdsAsync(riskIndicatorIds, cancellationToken);

                databaseStoreService.Commit();

                var businessResult = new DtoBusinessResultEntities<PatientRiskIndicator>(true, serializationResult);

                return businessResult;
            }
            catch (DataStoreException ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by risk indicator ids (async).");

                return new DtoBusinessResultEntities<PatientRiskIndicator>(false, messageId: RiskIndicatorManagementMessageIds.LoadByRiskIndicatorIdsLoadFailure);
            }
            catch (Exception ex)
            {
                // A cancellation raised as an exception ends here: the store is rolled back, the
                // exception is logged and rethrown.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by risk indicator ids (async).");
                throw;
            }
        }

        /// <summary>
        /// Same flow as LoadByRiskIndicatorIds but keyed by patient ids, with its own failure
        /// message id; patientIds is also passed through unchecked.
        /// </summary>
        public DtoBusinessResultEntities<PatientRiskIndicator> LoadByPatientIds(IEnumerable<Guid> patientIds)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.Start();

                var serializationResult = _loadPatientRiskIndicatorDataAccessService.LoadPatientRiskIndicatorsByPatientIds(patientIds);

                databaseStoreService.Commit();

                var businessResult = new DtoBusinessResultEntities<PatientRiskIndicator>(true, serializationResult);
                
                return businessResult;
            }
            catch (DataStoreException ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by patient ids.");

                // The failure result uses the by-patient-ids message id, which differs from the
                // one used by the risk-indicator lookups.
                return new DtoBusinessResultEntities<PatientRiskIndicator>(false, messageId: RiskIndicatorManagementMessageIds.LoadByPatientIdsLoadFailure);
            }
            catch (Exception ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by patient ids.");
                throw;
            }
        }

        /// <summary>
        /// Async form of LoadByPatientIds; the token reaches only the data-access load.
        /// </summary>
        public async Task<DtoBusinessResultEntities<PatientRiskIndicator>> LoadByPatientIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.Start();

                var serializationResult = await _loadPatientRiskIndicatorDataAccessService.LoadPatientRiskIndicatorsByPatientIdsAsync(patientIds, cancellationToken);

                databaseStoreService.Commit();

                var businessResult = new DtoBusinessResultEntities<PatientRiskIndicator>(true, serializationResult);

                return businessResult;
            }
            catch (DataStoreException ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by patient ids (async).");

                return new DtoBusinessResultEntities<PatientRiskIndicator>(false, messageId: RiskIndicatorManagementMessageIds.LoadByPatientIdsLoadFailure);
            }
            catch (Exception ex)
            {
                // Non-store exceptions, including cancellation, roll back, are logged and are
                // rethrown.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading patient risk indicator list by patient ids (async).");
                throw;
            }
        }
    }
}
