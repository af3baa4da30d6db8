/*
 * Brings each patient's stored screening results up to date with the outcomes computed from their
 * audiology tests, and writes back only the records whose values differ, all inside one data store
 * transaction. Evaluate and EvaluateAsync follow the same path. They check the arguments, start a
 * transaction, and load the configuration and the existing screening records. They then ask the
 * evaluation data access services for best or last overall results per test type, plus combined
 * results when sequence types are given. OverwriteChanged copies the differing ear results onto
 * the loaded records and reports which patients changed. Each changed record is then saved with a
 * bounded retry on concurrency failure, and the transaction is committed or rolled back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Contains the business logic to evaluate patient screening information.
    /// </summary>
    internal class PatientScreeningInformationEvaluationService : IEvaluatePatientScreeningInformationService
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// A factory to provide the data store.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        
        /// <summary>
        /// The configuration service for the <see cref="PatientManagementConfiguration"/>.
        /// </summary>
        private readonly ILoadConfigurationService<PatientManagementConfiguration> _patientManagementConfigurationLoadService;
        
        /// <summary>
        /// The data access service for the <see cref="PatientScreeningInformation"/>.
        /// </summary>
        private readonly ILoadPatientScreeningInformationDataAccessService _patientScreeningInformationLoadService;
        
        /// <summary>
        /// The service to save a <see cref="PatientScreeningInformation"/>.
        /// </summary>
        private readonly ISavePatientScreeningInformationService _patientScreeningInformationSaveService;

        /// <summary>
        /// Knows how to evaluate overall screening results.
        /// </summary>
        private readonly IEvaluateScreeningOverallResultDataAccessService _evaluateOverallScreeningPatientInformationDataAccessService;
        
        /// <summary>
        /// Knows how to evaluate overall combined tests results.
        /// </summary>
        private readonly IEvaluateCombinedScreeningOverallResultDataAccessService _evaluateOverallTestSequenceDataAccessService;

        /// <summary>
        /// Creates a new instance of type <see cref="PatientScreeningInformationEvaluationService"/>.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The factory for the data store service.</param>
        /// <param name="patientManagementConfigurationLoadService">The configuration service for a <see cref="PatientManagementConfiguration"/>.</param>
        /// <param name="patientScreeningInformationLoadService">The service to load a <see cref="PatientScreeningInformation"/>.</param>
        /// <param name="patientScreeningInformationSaveService">The service to save a <see cref="PatientScreeningInformation"/>.</param>
        /// <param name="evaluateOverallScreeningPatientInformationDataAccessService">The service to evaluate the overall screening results.</param>
        /// <param name="evaluateOverallTestSequenceDataAccessService">The service to evaluate the overall combined results.</param>
        public PatientScreeningInformationEvaluationService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            ILoadConfigurationService<PatientManagementConfiguration> patientManagementConfigurationLoadService,
            ILoadPatientScreeningInformationDataAccessService patientScreeningInformationLoadService,
            ISavePatientScreeningInformationService patientScreeningInformationSaveService,
            IEvaluateScreeningOverallResultDataAccessService evaluateOverallScreeningPatientInformationDataAccessService,
            IEvaluateCombinedScreeningOverallResultDataAccessService evaluateOverallTestSequenceDataAccessService)
        {
            // The log factory is checked by hand rather than with the null-coalescing throw
            // because it is not stored; it is only used once, to create the logger after every
            // other dependency has been checked.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            // Every stored dependency is required. A null throws ArgumentNullException naming that
            // parameter, so no instance exists with a missing collaborator.
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _patientManagementConfigurationLoadService = patientManagementConfigurationLoadService ?? throw new ArgumentNullException(nameof(patientManagementConfigurationLoadService));
            _patientScreeningInformationLoadService = patientScreeningInformationLoadService ?? throw new ArgumentNullException(nameof(patientScreeningInformationLoadService));
            _patientScreeningInformationSaveService = patientScreeningInformationSaveService ?? throw new ArgumentNullException(nameof(patientScreeningInformationSaveService));
            _evaluateOverallScreeningPatientInformationDataAccessService =
                evaluateOverallScreeningPatientInformationDataAccessService ?? throw new ArgumentNullException(nameof(evaluateOverallScreeningPatientInformationDataAccessService));
            _evaluateOverallTestSequenceDataAccessService = evaluateOverallTestSequenceDataAccessService ?? throw new ArgumentNullException(nameof(evaluateOverallTestSequenceDataAccessService));
            
            // The logger is created only after all checks pass. It is used solely by the general
            // exception handlers of the two evaluate methods.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Evaluates the given <see cref="PatientScreeningInformation"/>.
        /// </summary>
        /// <param name="patientIds">The ids of the patients to evaluate</param>
        /// <param name="testTypes">The test types to use for the evaluation.</param>
        /// <param name="testSequenceTypes">The test sequence types to use for the evaluation</param>
        /// <returns>A DTO business entity with the result of the operation.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Is thrown when the arguments are null.</exception>
        /// <exception cref="DataStoreException">Is thrown when an error occurs while interacting with the data store.</exception>
        /// <exception cref="Exception">Is thrown when an unexpected error occurs.</exception>
        public DtoBusinessEntity Evaluate(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, IEnumerable<TestSequenceType> testSequenceTypes)
        {
            // A null argument throws ArgumentOutOfRangeException, as the documentation states, and
            // this happens before any data store is touched. Empty sequences are accepted: an
            // empty sequence type list simply skips the combined evaluation.
            if (patientIds == null)
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }
            if (testTypes == null)
            {
                throw new ArgumentOutOfRangeException(nameof(testTypes));
            }
            if (testSequenceTypes == null)
            {
                throw new ArgumentOutOfRangeException(nameof(testSequenceTypes));
            }

            // The data store is fetched before the try block so that both catch blocks can roll
            // back on it. A failure inside Get itself is therefore not handled by these catch
            // blocks.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // One transaction spans the loads, the evaluations and every patient's save.
                // Commit happens only after all patients are processed, so any exception after
                // this point undoes every update made in this call.
                databaseStoreService.StartTransaction();

                // The inputs are materialised once, reusing the caller's array when one was
                // passed, so each sequence is enumerated only once and the same arrays are reused
                // by the re-evaluations inside the retry loop.
                var patientIdList = patientIds as Guid[] ?? patientIds.ToArray();
                var testTypeList = testTypes as TestType[] ?? testTypes.ToArray();
                var testSequenceTypeList = testSequenceTypes as TestSequenceType[] ?? testSequenceTypes.ToArray();
                
                // The configuration is read once per call. Its aggregation mode and options then
                // govern the first evaluation and every retry.
                var patientManagementConfiguration = _patientManagementConfigurationLoadService.Load();
                // ToList keeps the loaded record instances. OverwriteChanged mutates these same
                // instances, and they are what gets saved below.
                var existingPatientScreeningInformationList = _patientScreeningInformationLoadService.Load(patientIdList).ToList();

                // BestTestResultWins selects EvaluateBestResult with the best-result option. Any
                // other aggregation value falls to EvaluateLastResult with the last-result option.
                var dtoOverallScreeningTests = patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins
                    ? _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateBestResult(patientIdList, testTypeList, patientManagementConfiguration.BestAudiologyTestResultAggregationOption).ToList()
                    : _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateLastResult(patientIdList, testTypeList, patientManagementConfiguration.LastAudiologyTestResultAggregationOption).ToList();

                // The list starts empty so that, without sequence types, OverwriteChanged sees no
                // combined results and the AEPS fields stay as loaded.
                var dtoOverallCombinedScreeningTests = new List<DtoCombinedAudiologyTestResult>();
                // Combined results are requested only when at least one test sequence type was
                // given; they use the same best-or-last choice as the overall results.
                if (testSequenceTypeList.Any())
                {
                    dtoOverallCombinedScreeningTests = patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins
                        ? _evaluateOverallTestSequenceDataAccessService.EvaluateBestResult(patientIdList, testSequenceTypeList, patientManagementConfiguration.BestAudiologyTestResultAggregationOption).ToList()
                        : _evaluateOverallTestSequenceDataAccessService.EvaluateLastResult(patientIdList, testSequenceTypeList, patientManagementConfiguration.LastAudiologyTestResultAggregationOption).ToList();
                }

                // This updates the matching loaded records in place and returns the set of patient
                // ids whose record actually changed. Patients whose stored values already match
                // are never saved.
                var changedPatientIds = OverwriteChanged(
                    existingPatientScreeningInformationList,
                    dtoOverallScreeningTests,
                    dtoOverallCombinedScreeningTests);

                // Each changed patient is saved on its own, in the set's enumeration order. A
                // failure for one patient does not stop the others unless it throws.
                foreach (Guid patientId in changedPatientIds)
                {
                    // The record is looked up again by id among the loaded instances, which
                    // already carry the new values. Null entries are tolerated, and if ids repeat,
                    // the first match wins.
                    var existingPatientScreeningInformation = existingPatientScreeningInformationList.FirstOrDefault(psi => psi?.Id == patientId);

                    // OverwriteChanged only adds ids that matched a loaded record, so this lookup
                    // succeeds for every id it returns.
                    if (existingPatientScreeningInformation != null)
                    {
                        // Pass 0 saves the record already updated above. Each later pass reloads
                        // the record, re-applies results and saves again. With a limit of 10,
                        // passes 0 to 9 can each save. Pass 10 reloads, sees 10 >= 10 and stops
                        // without saving, so at most 10 save attempts are made per patient.
                        var maxUpdateOperations = 10;
                        var updateOperation = 0;
                        bool continueUpdateProcedure = true;

                        do
                        {
                            // Only retry passes enter here. They replace the record that failed to
                            // save with a freshly loaded one from the store.
                            if (updateOperation > 0)
                            {
                                // existing patient screening information is missing from the second run; leave the update procedure
                                
                                existingPatientScreeningInformation = _patientScreeningInformationLoadService.Load(new List<Guid> {patientId}).FirstOrDefault();
                                // The loop ends if the record can no longer be loaded or the pass
                                // limit is reached. On the last pass the reload still happens, but
                                // its result is not used for a save.
                                if (existingPatientScreeningInformation == null || updateOperation >= maxUpdateOperations)
                                {
                                    continueUpdateProcedure = false;
                                }
                                
                                // Re-evaluation runs for the whole patient id list, but
                                // OverwriteChanged is given only the reloaded record, so results
                                // for other patients find no match and are skipped. Combined
                                // results are not re-evaluated; the ones from before the loop are
                                // reused. The returned change set is ignored, so the save below
                                // runs even when the reloaded record already holds these values.
                                if (continueUpdateProcedure)
                                {
                                    // we have to repeat the evaluation to get a patient screening information that is actually on top of the respective patient's patient screening information
                                
                                    dtoOverallScreeningTests = patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins
                                        ? _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateBestResult(patientIdList, testTypeList, patientManagementConfiguration.BestAudiologyTestResultAggregationOption).ToList()
                                        : _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateLastResult(patientIdList, testTypeList, patientManagementConfiguration.LastAudiologyTestResultAggregationOption)
                                            .ToList();
                                
                                    OverwriteChanged(
                                        new List<QuareVel.PatientManagement.Model.PatientScreeningInformation> {existingPatientScreeningInformation},
                                        dtoOverallScreeningTests,
                                        dtoOverallCombinedScreeningTests);
                                }
                            }
                            
                            // The save runs on the first pass, and on retry passes only if the
                            // record was reloaded and the limit was not reached.
                            if (continueUpdateProcedure)
                            {
                                // update was not successful due to a concurrency failure -> repeat the procedure
                                
                                var saveResult = _patientScreeningInformationSaveService.UpdatePatientScreeningInformation(existingPatientScreeningInformation);
                                // Item1 signals success and ends the loop. On failure, only the
                                // ConcurrencyFailure message id in Item2 keeps the loop going. Any
                                // other failure ends it without an exception, so the method can
                                // still commit and report success.
                                if (saveResult.Item1)
                                {
                                    continueUpdateProcedure = false;
                                }
                                else if (saveResult.Item2 != PatientManagementMessageIds.ConcurrencyFailure)
                                {
                                    // failure due to reasons unrelated to a concurrency conflict; terminate the update procedure 
                                
                                    continueUpdateProcedure = false;
                                }
                            }

                            // The counter advances on every pass, including the one that succeeds
                            // or stops. It is compared against the limit only at the start of the
                            // next pass.
                            updateOperation++;
                            
                        } while (continueUpdateProcedure);
                    }
                }

                // Commit covers all successful saves made above. Patients whose save failed
                // without an exception are simply left with their stored values.
                databaseStoreService.Commit();

                // Success is reported once the loop completes without throwing, regardless of
                // individual saves that ended with a non-concurrency failure.
                return new DtoBusinessEntity(true);
            }
            catch (DataStoreException)
            {
                // A data store error is not rethrown or logged. The transaction is rolled back and
                // the caller receives a failed result with the evaluation failure message id.
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
            }
            catch (Exception ex)
            {
                // Any other exception, including one raised while committing, rolls back the
                // transaction, is logged, and is rethrown with its original stack trace by the
                // bare throw.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while evaluating patient screening information.");

                throw;
            }
        }
        
        /// <summary>
        /// Evaluates the given <see cref="PatientScreeningInformation"/>.
        /// </summary>
        /// <param name="patientIds">The ids of the patients to evaluate</param>
        /// <param name="testTypes">The test types to use for the evaluation.</param>
        /// <param name="testSequenceTypes">The test sequence types to use for the evaluation</param>
        /// <param name="cancellationToken">The cancellationToken. (optional)</param>
        /// <returns>A DTO business entity with the result of the operation.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Is thrown when the arguments are null.</exception>
        /// <exception cref="DataStoreException">Is thrown when an error occurs while interacting with the data store.</exception>
        /// <exception cref="Exception">Is thrown when an unexpected error occurs.</exception>
        public async Task<DtoBusinessEntity> EvaluateAsync(IEnumerable<Guid> patientIds, IEnumerable<TestType> testTypes, IEnumerable<TestSequenceType> testSequenceTypes, CancellationToken cancellationToken)
        {
            // The same validation as Evaluate applies: null throws ArgumentOutOfRangeException
            // before the data store is requested, and empty sequences are allowed.
            if (patientIds == null)
            {
                throw new ArgumentOutOfRangeException(nameof(patientIds));
            }
            if (testTypes == null)
            {
                throw new ArgumentOutOfRangeException(nameof(testTypes));
            }
            if (testSequenceTypes == null)
            {
                throw new ArgumentOutOfRangeException(nameof(testSequenceTypes));
            }

            // As in Evaluate, the store is obtained outside the try so both handlers can roll it
            // back.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

            try
            {
                // A single transaction again covers every load, evaluation and save made across
                // the awaits that follow.
                databaseStoreService.StartTransaction();

                // The inputs are materialised once so that the retry loop's re-evaluations reuse
                // the same arrays.
                var patientIdList = patientIds as Guid[] ?? patientIds.ToArray();
                var testTypeList = testTypes as TestType[] ?? testTypes.ToArray();
                var testSequenceTypeList = testSequenceTypes as TestSequenceType[] ?? testSequenceTypes.ToArray();
                
                // Configuration loading stays synchronous here; only the data access and save
                // calls are awaited.
                var patientManagementConfiguration = _patientManagementConfigurationLoadService.Load();
                // The token is passed to every awaited call. If one of them throws
                // OperationCanceledException, it lands in the general handler, which rolls back,
                // logs and rethrows.
                var existingPatientScreeningInformationList = (await _patientScreeningInformationLoadService.LoadAsync(patientIdList, cancellationToken)).ToList();

                // BestTestResultWins uses the best-result evaluation; any other aggregation value
                // uses the last-result evaluation, as in Evaluate.
                var dtoOverallScreeningTests = patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins
                ? (await _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateBestResultAsync(patientIdList, testTypeList, patientManagementConfiguration.BestAudiologyTestResultAggregationOption, cancellationToken)).ToList()
                : (await _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateLastResultAsync(patientIdList, testTypeList, patientManagementConfiguration.LastAudiologyTestResultAggregationOption, cancellationToken)).ToList();

                var dtoOverallCombinedScreeningTests = new List<DtoCombinedAudiologyTestResult>();
                if (testSequenceTypeList.Any())
                {
                    // Unlike Evaluate, the combined results are fetched for the last-result mode
                    // only when the value is exactly LastTestResultWins. Any other aggregation
                    // value leaves the combined list empty, so the AEPS fields are not updated.
                    if (patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins)
                    {
                        dtoOverallCombinedScreeningTests = (await _evaluateOverallTestSequenceDataAccessService.EvaluateBestResultAsync(patientIdList, testSequenceTypeList, patientManagementConfiguration.BestAudiologyTestResultAggregationOption, cancellationToken)).ToList();
                    }
                    else if (patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.LastTestResultWins)
                    {
                        dtoOverallCombinedScreeningTests = (await _evaluateOverallTestSequenceDataAccessService.EvaluateLastResultAsync(patientIdList, testSequenceTypeList, patientManagementConfiguration.LastAudiologyTestResultAggregationOption, cancellationToken)).ToList();
                    }
                }

                // This mutates the loaded records in place and yields the ids whose stored values
                // differ from the evaluated ones.
                var changedPatientIds = OverwriteChanged(
                    existingPatientScreeningInformationList,
                    dtoOverallScreeningTests,
                    dtoOverallCombinedScreeningTests);

                // Changed patients are saved one at a time, each with its own bounded retry loop.
                foreach (Guid patientId in changedPatientIds)
                {
                    // The lookup returns the already-updated loaded instance for this patient;
                    // null entries are skipped by the null-conditional comparison.
                    var existingPatientScreeningInformation = existingPatientScreeningInformationList.FirstOrDefault(psi => psi?.Id == patientId);

                    if (existingPatientScreeningInformation != null)
                    {
                        // The same limit applies as in Evaluate: passes 0 to 9 may save, and pass
                        // 10 only reloads and then stops, giving at most 10 save attempts.
                        var maxUpdateOperations = 10;
                        var updateOperation = 0;
                        bool continueUpdateProcedure = true;

                        do
                        {
                            // Retry passes reload the single record with the token before trying
                            // again.
                            if (updateOperation > 0)
                            {
                                // existing patient screening information is missing from the second run; leave the update procedure
                                
                                existingPatientScreeningInformation = (await _patientScreeningInformationLoadService.LoadAsync(new List<Guid> {patientId}, cancellationToken)).FirstOrDefault();
                                // The loop stops when the reload yields nothing or the pass count
                                // has reached the limit.
                                if (existingPatientScreeningInformation == null || updateOperation >= maxUpdateOperations)
                                {
                                    continueUpdateProcedure = false;
                                }
                                
                                // All patients are re-evaluated, but only results matching the one
                                // reloaded record are applied. The combined results from before
                                // the loop are reused, and the change set returned here is
                                // discarded.
                                if (continueUpdateProcedure)
                                {
                                    // we have to repeat the evaluation to get a patient screening information that is actually on top of the respective patient's patient screening information
                                
                                    dtoOverallScreeningTests = patientManagementConfiguration.OverallScreeningTestResultAggregation == OverallScreeningTestResultAggregation.BestTestResultWins
                                        ? (await _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateBestResultAsync(patientIdList, testTypeList, patientManagementConfiguration.BestAudiologyTestResultAggregationOption, cancellationToken)).ToList()
                                        : (await _evaluateOverallScreeningPatientInformationDataAccessService.EvaluateLastResultAsync(patientIdList, testTypeList, patientManagementConfiguration.LastAudiologyTestResultAggregationOption, cancellationToken))
                                        .ToList();
                                
                                    OverwriteChanged(
                                        new List<QuareVel.PatientManagement.Model.PatientScreeningInformation> {existingPatientScreeningInformation},
                                        dtoOverallScreeningTests,
                                        dtoOverallCombinedScreeningTests);
                                }
                            }
                            
                            // The save is attempted on pass 0, and afterwards only while the loop
                            // is still active.
                            if (continueUpdateProcedure)
                            {
                                // update was not successful due to a concurrency failure -> repeat the procedure
                                
                                var saveResult = await _patientScreeningInformationSaveService.UpdatePatientScreeningInformationAsync(existingPatientScreeningInformation, cancellationToken);
                                // Success ends the loop. A non-concurrency failure also ends it,
                                // without an exception, so this patient's record stays unsaved
                                // while the method continues.
                                if (saveResult.Item1)
                                {
                                    continueUpdateProcedure = false;
                                }
                                else if (saveResult.Item2 != PatientManagementMessageIds.ConcurrencyFailure)
                                {
                                    // failure due to reasons unrelated to a concurrency conflict; terminate the update procedure 
                                
                                    continueUpdateProcedure = false;
                                }
                            }

                            // The counter increments on every pass and is checked against the
                            // limit at the start of the next retry.
                            updateOperation++;
                            
                        } while (continueUpdateProcedure);
                    }
                }

                // Commit makes all successful saves durable together, once every changed patient
                // has been processed.
                databaseStoreService.Commit();

                // Success is returned even if some patients' saves ended with a non-concurrency
                // failure.
                return new DtoBusinessEntity(true);
            }
            catch (DataStoreException)
            {
                // A data store error is converted into a failed result after rollback, without
                // logging or rethrowing.
                databaseStoreService.Rollback();

                return new DtoBusinessEntity(false, PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation);
            }
            catch (Exception ex)
            {
                // Other exceptions, including cancellation raised by awaited calls, roll back the
                // transaction, are logged and are rethrown unchanged.
                databaseStoreService.Rollback();

                _logger.Error(ex, "Failure while evaluating patient screening information.");

                throw;
            }
        }

        /// <summary>
        /// Gets a list of hydrated <see cref="PatientScreeningInformation"/> that have changed test values and need to be saved to the database.
        /// </summary>
        /// <param name="existingPatientScreeningInformationList">The list of exisiting <see cref="PatientScreeningInformation"/> for the different patients in consideration.</param>
        /// <param name="dtoPatientScreeningOverviews">The list of <see cref="DtoOverallAudiologyTestTypeResult"/>.</param>
        /// <param name="dtoCombinedScreeningOverviews">The list of <see cref="DtoCombinedAudiologyTestResult"/>.</param>
        private HashSet<Guid> OverwriteChanged(
            List<QuareVel.PatientManagement.Model.PatientScreeningInformation> existingPatientScreeningInformationList,
            List<DtoOverallAudiologyTestTypeResult> dtoPatientScreeningOverviews,
            List<DtoCombinedAudiologyTestResult> dtoCombinedScreeningOverviews)
        {
            // A set is used so that a patient appears once even when several of its test types, or
            // its combined result, changed.
            var changedPatientIds = new HashSet<Guid>();

            // Each overall result is matched to a loaded record by PatientId. Results for patients
            // without a loaded record are ignored, which is what limits the retry path to a single
            // patient.
            foreach (var overallScreeningResult in dtoPatientScreeningOverviews)
            {
                // Null entries in the evaluated results are skipped rather than dereferenced.
                if (overallScreeningResult == null) continue;

                // Null records are tolerated by the null-conditional comparison. With duplicate
                // ids, only the first record is updated.
                var existing = existingPatientScreeningInformationList.FirstOrDefault(r => r?.Id == overallScreeningResult.PatientId);

                if (existing != null)
                {
                    var hasChanges = false;

                    // Only the four listed test types have matching field pairs. A result of any
                    // other test type changes nothing and does not mark the patient.
                    switch (overallScreeningResult.TestType)
                    {
                        case TestType.AbrScreening:
                            // Both ears are copied together when either ear differs. For example,
                            // if the left ear matches but the right differs, both fields are
                            // assigned; the left keeps its value and the patient is marked as
                            // changed.
                            if (existing.LeftEarAbrScreeningResult != overallScreeningResult.LeftEarTestResult ||
                                existing.RightEarAbrScreeningResult != overallScreeningResult.RightEarTestResult)
                            {
                                existing.LeftEarAbrScreeningResult = overallScreeningResult.LeftEarTestResult;
                                existing.RightEarAbrScreeningResult = overallScreeningResult.RightEarTestResult;
                                
                                hasChanges = true;
                            }
                            break;
                        case TestType.TeoaeScreening:
                            // The TEOAE fields follow the same rule: one differing ear causes both
                            // to be overwritten and the patient to be flagged.
                            if (existing.LeftEarTeoaeScreeningResult != overallScreeningResult.LeftEarTestResult ||
                                existing.RightEarTeoaeScreeningResult != overallScreeningResult.RightEarTestResult)
                            {
                                existing.LeftEarTeoaeScreeningResult = overallScreeningResult.LeftEarTestResult;
                                existing.RightEarTeoaeScreeningResult = overallScreeningResult.RightEarTestResult;
                                
                                hasChanges = true;
                            }
                            break;
                        case TestType.DpoaeScreening:
                            // The DPOAE pair is compared and copied the same way, so an unchanged
                            // pair leaves hasChanges false for this result.
                            if (existing.LeftEarDpoaeScreeningResult != overallScreeningResult.LeftEarTestResult ||
                                existing.RightEarDpoaeScreeningResult != overallScreeningResult.RightEarTestResult)
                            {
                                existing.LeftEarDpoaeScreeningResult = overallScreeningResult.LeftEarTestResult;
                                existing.RightEarDpoaeScreeningResult = overallScreeningResult.RightEarTestResult;
                                
                                hasChanges = true;
                            }
                            break;
                        case TestType.Assr:
                            // The ASSR pair follows the same rule as the other test types.
                            if (existing.LeftEarAssrScreeningResult != overallScreeningResult.LeftEarTestResult ||
                                existing.RightEarAssrScreeningResult != overallScreeningResult.RightEarTestResult)
                            {
                                existing.LeftEarAssrScreeningResult = overallScreeningResult.LeftEarTestResult;
                                existing.RightEarAssrScreeningResult = overallScreeningResult.RightEarTestResult;
                                
                                hasChanges = true;
                            }
                            break;
                    }

                    // The patient is added only when a value actually differed, so results equal
                    // to the stored ones never cause a save.
                    if (hasChanges)
                    {
                        changedPatientIds.Add(overallScreeningResult.PatientId);
                    }
                }
            }

            // Combined results are applied to the same loaded records and feed the same change
            // set, so a patient changed by both lists still appears once.
            foreach (var combinedScreeningResult in dtoCombinedScreeningOverviews)
            {
                // Null combined results are skipped, as with the overall results.
                if (combinedScreeningResult == null) continue;

                var existing = existingPatientScreeningInformationList.FirstOrDefault(r => r?.Id == combinedScreeningResult.PatientId);

                if (existing != null)
                {
                    var hasChanges = false;

                    // The DTO's sequence type is cast to the enum without any range check. Only
                    // Aeps is handled below; any other value leaves the record untouched.
                    var testSequenceType = (TestSequenceType) combinedScreeningResult.TestSequenceType;

                    if (testSequenceType == TestSequenceType.Aeps)
                    {
                        // The AEPS left and right combined results are copied together when either
                        // one differs from the stored value.
                        if (existing.LeftEarAepsScreeningResult != combinedScreeningResult.LeftEarCombinedTestResult ||
                            existing.RightEarAepsScreeningResult != combinedScreeningResult.RightEarCombinedTestResult)
                        {
                            existing.LeftEarAepsScreeningResult = combinedScreeningResult.LeftEarCombinedTestResult;
                            existing.RightEarAepsScreeningResult = combinedScreeningResult.RightEarCombinedTestResult;
                            
                            hasChanges = true;
                        }
                    }

                    // A patient is flagged from the combined results only if the AEPS values
                    // changed.
                    if (hasChanges)
                    {
                        changedPatientIds.Add(combinedScreeningResult.PatientId);
                    }
                }
            }

            // Callers rely on two outputs: the returned ids, and the in-place changes to the
            // records they passed in, which are the instances that get saved.
            return changedPatientIds;
        }
    }
}
