/*
 * Finds which of a given set of patient and risk-indicator pairs are not yet stored. The input is
 * materialized once into an array, or reused as is when it already is one. The existence service
 * then reports which pairs already exist, inside a Start and Commit on the patient-and-tests
 * store. The pairs it does not report are returned, matched on patient id and risk indicator id
 * together. Empty input skips the store and returns success with an empty list. Data store errors
 * become a failure result, while other exceptions roll back, are logged and rethrown.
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
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.RiskIndicatorManagement.Services
{
    internal class LoadMissingPatientRiskIndicatorService : ILoadMissingPatientRiskIndicatorService
    {
        private readonly ILogger _logger;
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// Returns the subset of the supplied pairs that already exist; its result is the only
        /// thing the missing-pair filter compares against.
        /// </summary>
        private readonly IVerifyPatientRiskIndicatorExistenceService _verifyPatientRiskIndicatorExistenceService;

        public LoadMissingPatientRiskIndicatorService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IVerifyPatientRiskIndicatorExistenceService verifyPatientRiskIndicatorExistenceService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _verifyPatientRiskIndicatorExistenceService = verifyPatientRiskIndicatorExistenceService ?? throw new ArgumentNullException(nameof(verifyPatientRiskIndicatorExistenceService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public DtoBusinessResultEntities<PatientRiskIndicator> GetMissingPatientRiskIndicators(IEnumerable<PatientRiskIndicator> patientRiskIndicators)
        {
            if (patientRiskIndicators == null)
            {
                throw new ArgumentNullException(nameof(patientRiskIndicators));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            // Materializing once keeps the caller's sequence from being enumerated separately by
            // Any, by the existence query and by the filter.
            var riskIndicatorList = patientRiskIndicators as PatientRiskIndicator[] ?? patientRiskIndicators.ToArray();

            try
            {
                // Starts as an empty list, so for empty input the filter below compares against
                // nothing and the store is never started.
                IEnumerable<PatientRiskIndicator> existingRiskIndicators = new List<PatientRiskIndicator>();

                if (riskIndicatorList.Any())
                {
                    // The store is started only when there is something to look up.
                    databaseStoreService.Start();

                    existingRiskIndicators = _verifyPatientRiskIndicatorExistenceService.VerifyExistence(riskIndicatorList);

                    databaseStoreService.Commit();
                }

                // A pair counts as missing unless some non-null existing entry has the same
                // PatientId and RiskIndicatorId, and null inputs are dropped. Example: input
                // (P1,R1), (P1,R2), null with existing (P1,R1) yields only (P1,R2). Each input is
                // checked against every existing entry, so the cost grows with both counts.
                var missingRiskIndicators = riskIndicatorList.Where(pr => pr != null && !existingRiskIndicators.Any(er => er != null && er.PatientId == pr.PatientId && er.RiskIndicatorId == pr.RiskIndicatorId)).ToList();

                return new DtoBusinessResultEntities<PatientRiskIndicator>(true, missingRiskIndicators);
            }
            catch (DataStoreException ex)
            {
                // Unlike the delete service, data store failures here are logged before being
                // mapped to the load-failure message id.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Data store failure while loading missing patient risk indicators.");

                return new DtoBusinessResultEntities<PatientRiskIndicator>(false, messageId: RiskIndicatorManagementMessageIds.LoadMissingPatientRiskIndicatorLoadFailure);
            }
            catch (Exception ex)
            {
                // Any other exception rolls back the store, is logged and rethrown unchanged.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading missing patient risk indicators.");
                throw;
            }
        }

        /// <summary>
        /// Same steps as GetMissingPatientRiskIndicators, with the existence check awaited using
        /// the caller's token; Start and Commit stay synchronous.
        /// </summary>
        public async Task<DtoBusinessResultEntities<PatientRiskIndicator>> GetMissingPatientRiskIndicatorsAsync(IEnumerable<PatientRiskIndicator> patientRiskIndicators, CancellationToken cancellationToken)
        {
            if (patientRiskIndicators == null)
            {
                throw new ArgumentNullException(nameof(patientRiskIndicators));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
            var patientRisks = patientRiskIndicators as PatientRiskIndicator[] ?? patientRiskIndicators.ToArray();

            try
            {
                IEnumerable<PatientRiskIndicator> existingRiskIndicators = new List<PatientRiskIndicator>();

                if (patientRisks.Any())
                {
                    databaseStoreService.Start();

                    existingRiskIndicators = await _verifyPatientRiskIndicatorExistenceService.VerifyExistenceAsync(patientRisks, cancellationToken);

                    databaseStoreService.Commit();
                }

                var missingRiskIndicators = patientRisks.Where(pr => pr != null && !existingRiskIndicators.Any(er => er != null && er.PatientId == pr.PatientId && er.RiskIndicatorId == pr.RiskIndicatorId)).ToList();

                return new DtoBusinessResultEntities<PatientRiskIndicator>(true, missingRiskIndicators);
            }
            catch (DataStoreException ex)
            {
                databaseStoreService.Rollback();

                _logger.Error(ex, "Data store failure while loading missing patient risk indicators (async).");

                return new DtoBusinessResultEntities<PatientRiskIndicator>(false, messageId: RiskIndicatorManagementMessageIds.LoadMissingPatientRiskIndicatorLoadFailure);
            }
            catch (Exception ex)
            {
                // A cancellation raised as an exception ends here: the store is rolled back, the
                // exception is logged and rethrown.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while loading missing patient risk indicators (async).");
                throw;
            }
        }
    }
}
