using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.Statistics;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Service that implements logic for evaluating all patient screening information.
    /// </summary>
    internal class EvaluateAllPatientScreeningInformationService : IEvaluateAllPatientScreeningInformationService
    {
        /// <summary>
        /// Represents the <see cref="ILogger" />.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Represents the provide data store factory service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

        /// <summary>
        /// Represents the search patient data access service.
        /// </summary>
        private readonly ISearchPatientsService _searchPatientDataAccessService;

        /// <summary>
        /// Represents the patient screening information service.
        /// </summary>
        private readonly IEvaluatePatientScreeningInformationService _evaluatePatientScreeningInformationService;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="logFactoryService">The <see cref="ILogFactoryService" /> instance.</param>
        /// <param name="dataStoreFactoryService">The <see cref="IProvideDataStoreFactoryService" /> instance.</param>
        /// <param name="searchPatientDataAccessService">The <see cref="ISearchPatientsService" /> instance.</param>
        /// <param name="evaluatePatientScreeningInformationService">The <see cref="IEvaluatePatientScreeningInformationService" /> instance.</param>
        public EvaluateAllPatientScreeningInformationService(ILogFactoryService logFactoryService,IProvideDataStoreFactoryService dataStoreFactoryService, ISearchPatientsService searchPatientDataAccessService, IEvaluatePatientScreeningInformationService evaluatePatientScreeningInformationService)
        {
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _searchPatientDataAccessService = searchPatientDataAccessService ?? throw new ArgumentNullException(nameof(searchPatientDataAccessService));
            _evaluatePatientScreeningInformationService = evaluatePatientScreeningInformationService ?? throw new ArgumentNullException(nameof(evaluatePatientScreeningInformationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Evaluates patient screening information.
        /// </summary>
        /// <param name="dobStartDate">Date of Birth start date</param>
        /// <param name="dobEndDate">Date of Birth end date</param>
        /// <param name="missingDoBRule">Rule when date of birth is missing</param>
        /// <returns>
        /// <see cref="DtoBusinessEntity"/> where <see cref="DtoBusinessEntity.IsOperationSuccessful"/> is <see cref="bool"/>.TrueString
        /// when patient screening was evaluated successfully, otherwise <see cref="bool"/>.FalseString.
        /// </returns>
        public DtoBusinessEntity Evaluate(DateTime? dobStartDate, DateTime? dobEndDate, MissingDoBRuleType missingDoBRule)
        {
            // The store is resolved outside the try, so a failure here is not logged, not rolled
            // back and not converted into a failure result.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // The search and the evaluation share one transaction, so either all matching
                // patients are re-evaluated or none are.
                databaseStoreService.StartTransaction();

                // A null start or end date is passed through unchanged; how open ranges and
                // patients without a birth date are handled is left to the search and the
                // missing-date rule.
                var patientIdsByDoB = _searchPatientDataAccessService.SearchByDoB(dobStartDate, dobEndDate, missingDoBRule);

                if (!patientIdsByDoB.IsOperationSuccessful)
                {
                    databaseStoreService.Rollback();
                    return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileRebuildingPatientScreeningInformation);
                }

                // An empty result is not an error: the transaction is
                // committed with no changes and success is returned.
                if (patientIdsByDoB.IsOperationSuccessful && patientIdsByDoB.Values.Any())
                {
                    // These four test types are the ones passed for the most-recent strategy;
                    // other test types are left out of this call.
                    var allTestTypesWithMostRecentStrategy = new List<TestType>
                    {
                        TestType.AbrScreening,
                        TestType.DpoaeScreening,
                        TestType.TeoaeScreening,
                        TestType.Assr
                    };
                    // Only first-screening sequences are considered in this re-evaluation.
                    var allRelevantTestSequenceTypes = new List<TestSequenceType>
                    {
                        TestSequenceType.FirstScreening
                    };
                    _evaluatePatientScreeningInformationService.Evaluate(patientIdsByDoB.Values, allTestTypesWithMostRecentStrategy, allRelevantTestSequenceTypes);
                }

                // Commit is reached even when nothing was evaluated, so callers cannot tell an
                // empty range from a completed rebuild by the result alone.
                databaseStoreService.Commit();
                return new DtoBusinessEntity(true);
            }
            catch (Exception exception)
            {
                // Unlike the delete services, every exception here, including data store errors,
                // is logged and turned into a failure result; nothing is rethrown.
                _logger.Error(exception, "Failure while evaluating all patient screening information.");
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileRebuildingPatientScreeningInformation);
            }
        }

        /// <summary>
        /// Evaluates patient screening information.
        /// </summary>
        /// <param name="dobStartDate">Date of Birth start date</param>
        /// <param name="dobEndDate">Date of Birth end date</param>
        /// <param name="missingDoBRule">Rule when date of birth is missing</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// <see cref="DtoBusinessEntity"/> where <see cref="DtoBusinessEntity.IsOperationSuccessful"/> is <see cref="bool"/>.TrueString
        /// when patient screening was evaluated successfully, otherwise <see cref="bool"/>.FalseString.
        /// </returns>
        public async Task<DtoBusinessEntity> EvaluateAsync(DateTime? dobStartDate, DateTime? dobEndDate, MissingDoBRuleType missingDoBRule, CancellationToken cancellationToken)
        {
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                databaseStoreService.StartTransaction();

                // The token is passed to the search and the evaluation but not to StartTransaction
                // or Commit.
                var patientIdsByDoB = await _searchPatientDataAccessService.SearchByDoBAsync(dobStartDate, dobEndDate, missingDoBRule, cancellationToken);

                if (!patientIdsByDoB.IsOperationSuccessful)
                {
                    databaseStoreService.Rollback();
                    return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileRebuildingPatientScreeningInformation);
                }

                if (patientIdsByDoB.IsOperationSuccessful && patientIdsByDoB.Values.Any())
                {
                    var allTestTypesWithMostRecentStrategy = new List<TestType>
                    {
                        TestType.AbrScreening,
                        TestType.DpoaeScreening,
                        TestType.TeoaeScreening,
                        TestType.Assr
                    };
                    var allRelevantTestSequenceTypes = new List<TestSequenceType>
                    {
                        TestSequenceType.FirstScreening
                    };
                    await _evaluatePatientScreeningInformationService.EvaluateAsync(patientIdsByDoB.Values, allTestTypesWithMostRecentStrategy, allRelevantTestSequenceTypes, cancellationToken);
                }

                // An empty search still commits and reports success, as in the synchronous method.
                databaseStoreService.Commit();
                return new DtoBusinessEntity(true);
            }
            catch (Exception exception)
            {
                // Cancellation is caught here like any other exception: logged, rolled back and
                // reported as a rebuild failure rather than propagated.
                _logger.Error(exception, "Failure while evaluating all patient screening information.");
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileRebuildingPatientScreeningInformation);
            }
        }
    }
}
