/*
 * Recomputes combined per-ear results for sequence groups of patient audiology tests and saves
 * only the results that changed. Set and SetAsync run the same steps inside one data store unit.
 * They flatten the group ids, load the stored tests for those groups, get fresh results from the
 * resolved evaluator, filter them through GetChangedAudiologyTests, and pass what remains to the
 * save service. GetChangedAudiologyTests also writes the new values onto the loaded test entities.
 * The store commits when the success flag stays true and rolls back when either catch block clears
 * it.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PatientManagement.Services.PatientAudiologyTest;

/// <summary>
/// Implements methods to evaluate the test result for AEPS test types.
/// </summary>
internal class EvaluateAepsTestResultService : IEvaluateCombinedTestTypeTestResultService
{
    #region Fields

    /// <summary>
    /// Created from the log factory in the constructor and written to only by the catch blocks of
    /// Set and SetAsync.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Not injected directly but resolved through the type resolver in the constructor; it produces
    /// the evaluated combined results.
    /// </summary>
    private readonly IEvaluateCombinedTestTypeTestResultDataAccessService _evaluateCombinedTestResultService;
    /// <summary>
    /// Supplies the patient-and-tests data store whose Start, Commit and Rollback bracket each Set
    /// call.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    
    private readonly ILoadPatientAudiologyTestService _loadAudiologyTestService;
    /// <summary>
    /// Receives only the evaluation results that differ from the stored values.
    /// </summary>
    private readonly AudiologyTestManagement.Contracts.Services.AudiologyTest.ISaveSequencedAudiologyTestsTestResultService _saveSequencedAudiologyTestsTestResultService;


    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="EvaluateAepsTestResultService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory to use.</param>
    /// <param name="typeResolverService">Type resolver service.</param>
    /// <param name="dataStoreFactoryService">Provides the data store factory.</param>
    /// <param name="loadAudiologyTestService">Provides patient audiology test methods.</param>
    /// <param name="saveSequencedAudiologyTestsTestResultService">Service to save sequenced audiology test results.</param>
    /// <exception cref="ArgumentNullException">
    /// Null not allowed for logFactoryService.
    /// or
    /// Null not allowed for typeResolverService.
    /// </exception>
    public EvaluateAepsTestResultService(ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientAudiologyTestService loadAudiologyTestService,
        AudiologyTestManagement.Contracts.Services.AudiologyTest.ISaveSequencedAudiologyTestsTestResultService saveSequencedAudiologyTestsTestResultService)
    {
        // The log factory and type resolver are used only inside the constructor, so they are
        // checked but not kept.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        if (typeResolverService is null) throw new ArgumentNullException(nameof(typeResolverService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadAudiologyTestService = loadAudiologyTestService ?? throw new ArgumentNullException(nameof(loadAudiologyTestService));
        _saveSequencedAudiologyTestsTestResultService = saveSequencedAudiologyTestsTestResultService ?? throw new ArgumentNullException(nameof(saveSequencedAudiologyTestsTestResultService));

        _logger = logFactoryService.Create(Constants.LoggerName);
        // The evaluator is looked up by a composite key instead of being passed in, and both Set
        // paths use whatever the resolver returns for that key.
        _evaluateCombinedTestResultService = typeResolverService.Resolve<IEvaluateCombinedTestTypeTestResultDataAccessService>((34952, Signatures.FactoryDefaultSettings));
    }

    #endregion

    #region IEvaluateCombinedTestTypeTestResultService

    /// <summary>
    /// Only the second item of each pair is used here, as sequence group ids; the full pairs go to
    /// the evaluator. Returns true when nothing needed saving or the save succeeded, and false with
    /// a message id on a data store failure. Any other exception is rethrown after the rollback.
    /// </summary>
    public DtoBusinessEntity Set(IEnumerable<(Guid CombinedTestPatientAudiologyTestAudiologyTestInformationId, IEnumerable<Guid> RelevantPatientAudiologyTestAudiologyTestInformationIds)> patientSequenceTest)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        // Cleared by either catch block, so the finally block rolls back instead of committing.
        var isOperationSuccessfully = true;

        try
        {
            databaseStoreService.Start();

            // Reuses the input when it is already an array, otherwise materializes it once so it
            // is not enumerated twice; tuple element names do not affect the cast. Example: the
            // pairs (p1, {A, B}) and (p2, {C}) give sequenceGroupIds {A, B, C}.
            var patientWithSequenceGroupIds = patientSequenceTest as (Guid PatientId, IEnumerable<Guid> PatientSequenceGroupIds)[] ?? patientSequenceTest.ToArray();
            var sequenceGroupIds = patientWithSequenceGroupIds.SelectMany(x => x.PatientSequenceGroupIds).ToArray();

            // get the current sequence audiology test results for all patients
            var existingTests = _loadAudiologyTestService.LoadBySequenceId(sequenceGroupIds);
            // Returns false without running the evaluation; the flag is unchanged, so the finally
            // block commits.
            if (!existingTests.IsOperationSuccessful) return new DtoBusinessEntity(false);

            var existingTestsEntities = existingTests.Entities;

            // evaluate tests
            var testResults = _evaluateCombinedTestResultService.Evaluate(patientWithSequenceGroupIds).ToArray();
            // With no evaluation results there is nothing to compare; the finally block still
            // commits because the flag stays true.
            if (!testResults.Any()) return new DtoBusinessEntity(true);

            // filter actually changed tests
            var changedAudiologyTests = GetChangedAudiologyTests(testResults, existingTestsEntities);
            // The null-conditional check guards the call, although GetChangedAudiologyTests
            // returns a list on every path that does not throw.
            if (changedAudiologyTests?.Any() == true)
            {
                _saveSequencedAudiologyTestsTestResultService.SaveTestResults(changedAudiologyTests);
            }
        }
        catch (DataStoreException dse)
        {
            _logger.Error(dse, "Exception while evaluating combined test results for patients.");
            isOperationSuccessfully = false;
            // Data store failures become a failure result instead of an exception; the finally
            // block runs after this return and rolls back.
            return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while setting combined test results for patients.");
            isOperationSuccessfully = false;
            // Any other failure is rethrown after the rollback, including the
            // ArgumentNullException from GetChangedAudiologyTests when the loaded entities are
            // null.
            throw;
        }
        finally
        {
            // Runs on every exit from the try block, including the early returns, so the store is
            // always either committed or rolled back.
            if (isOperationSuccessfully) { databaseStoreService.Commit(); } else { databaseStoreService.Rollback(); }
        }

        return new DtoBusinessEntity(true);
    }

    /// <summary>
    /// Follows the same steps as Set, but awaits the load, the evaluation and the save with the
    /// cancellation token. An exception raised by cancellation falls into the general catch, so it
    /// is logged, rolled back and rethrown.
    /// </summary>
    public async Task<DtoBusinessEntity> SetAsync(IEnumerable<(Guid CombinedTestPatientAudiologyTestAudiologyTestInformationId, IEnumerable<Guid> RelevantPatientAudiologyTestAudiologyTestInformationIds)> patientSequenceTest, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        var isOperationSuccessfully = true;

        try
        {
            databaseStoreService.Start();

            var patientWithSequenceGroupIds = patientSequenceTest as (Guid PatientId, IEnumerable<Guid> PatientSequenceGroupIds)[] ?? patientSequenceTest.ToArray();
            var sequenceGroupIds = patientWithSequenceGroupIds.SelectMany(x => x.PatientSequenceGroupIds).ToArray();

            // get the current sequence audiology test results for all patients
            var existingTests = await _loadAudiologyTestService.LoadBySequenceIdAsync(sequenceGroupIds, cancellationToken);
            if (!existingTests.IsOperationSuccessful) return new DtoBusinessEntity(false);

            var existingTestsEntities = existingTests.Entities;

            // evaluate tests
            var testResults = (await _evaluateCombinedTestResultService.EvaluateAsync(patientWithSequenceGroupIds, cancellationToken)).ToArray();
            if (!testResults.Any()) return new DtoBusinessEntity(true);

            // filter actually changed tests
            var changedAudiologyTests = GetChangedAudiologyTests(testResults, existingTestsEntities);
            if (changedAudiologyTests?.Any() == true)
            {
                await _saveSequencedAudiologyTestsTestResultService.SaveTestResultsAsync(changedAudiologyTests, cancellationToken);
            }
        }
        catch (DataStoreException dse)
        {
            _logger.Error(dse, "Exception while evaluating combined test results for patients.");
            isOperationSuccessfully = false;
            return new DtoBusinessEntity(false, PatientManagementMessageIds.DataStoreSaveFailure);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while setting combined test results for patients.");
            isOperationSuccessfully = false;
            throw;
        }
        finally
        {
            if (isOperationSuccessfully) { databaseStoreService.Commit(); } else { databaseStoreService.Rollback(); }
        }

        return new DtoBusinessEntity(true);
    }

    #endregion

    #region Private Helpers

    /// <summary>
    /// Prepares the updated test data for persistence.
    /// </summary>
    /// <param name="evaluationResults">The evaluation results to update.</param>
    /// <param name="existingTests">The existing tests.</param>
    /// <returns>The list of tests to store.</returns>
    private List<DtoCombinedAudiologyTestResult> GetChangedAudiologyTests(IEnumerable<DtoCombinedAudiologyTestResult> evaluationResults, IEnumerable<AudiologyTestInformation> existingTests)
    {
        // Only the existing tests are checked here; a null evaluationResults throws from ToArray
        // instead.
        if (existingTests is null) throw new ArgumentNullException(nameof(existingTests));

        var result = new List<DtoCombinedAudiologyTestResult>();

        var testResults = evaluationResults as DtoCombinedAudiologyTestResult[] ?? evaluationResults.ToArray();
        if (!testResults.Any()) return result;

        // Materialized once because it is scanned again for every evaluation result.
        var testInformationArray = existingTests.ToArray();

        foreach (var evaluationResult in testResults)
        {
            // Null evaluation results are skipped and never saved.
            if (evaluationResult == null) continue;

            // Null stored entries never match the group id, so they drop out here.
            var tests = testInformationArray.Where(et => et?.SequenceGroupId == evaluationResult.SequenceGroupId).ToList();

            foreach (var e in tests)
            {
                // Next, a stored test whose left and right values both equal the evaluation,
                // compared as int?, needs no update, and the loop moves on to the next test in the
                // group.
                if (e is null) continue;

                // check for changed test results
                if (e.LeftEarTestSequenceResult == (int?)evaluationResult.LeftEarCombinedTestResult &&
                    e.RightEarTestSequenceResult == (int?)evaluationResult.RightEarCombinedTestResult) continue;

                // only store unique
                if (result.Any(dto => dto?.SequenceGroupId == evaluationResult.SequenceGroupId)) continue;

                // Reached only when the values differ and no result for this group has been added
                // yet, so a second evaluation for the same group is dropped. The values are cast
                // back to the stored short? form, changing the loaded entity in place.
                e.LeftEarTestSequenceResult = (short?)evaluationResult.LeftEarCombinedTestResult;
                e.RightEarTestSequenceResult = (short?)evaluationResult.RightEarCombinedTestResult;

                result.Add(evaluationResult);

                // Stops after the first differing stored test, so one evaluation result updates at
                // most one stored entity.
                break;
            }
        }

        return result;
    }

    #endregion
}
