/*
 * Wraps the patient audiology test loads of two data access services in data store units of work.
 * Each method gets the patient-and-tests store from the factory, starts it, makes one data access
 * call, and commits on success. The loads by patient id and by test id roll back, log and rethrow
 * on any exception, and return the raw data otherwise. The loads by sequence id wrap the data in a
 * success result instead. A data store exception becomes a failure result with no entities, other
 * exceptions are rethrown, and a finally block commits or rolls back depending on a flag.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest.CombinedTestResults;
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto;
using QuareVel.DataStore.Contracts.Model;

namespace QuareVel.PatientManagement.Services.PatientAudiologyTest;

/// <summary>
/// Implements methods to load patient audiology tests.
/// </summary>
/// <seealso cref="ILoadPatientAudiologyTestService" />
internal class LoadPatientAudiologyTestService : ILoadPatientAudiologyTestService
{
    #region Fields

    /// <summary>
    /// Created from the log factory in the constructor; every catch block writes to it before
    /// returning or rethrowing.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Supplies the store that each method starts and then commits or rolls back; it is fetched on
    /// each call instead of being held as a field.
    /// </summary>
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Serves the loads by patient id and by test id.
    /// </summary>
    private readonly ILoadPatientAudiologyTestDataAccessService _loadPatientAudiologyTestDataAccessService;
    /// <summary>
    /// Serves only the loads by sequence id.
    /// </summary>
    private readonly ILoadSequencedAudiologyTestDataAccessService _loadAudiologyTestsByService;

    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="LoadPatientAudiologyTestService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory to use.</param>
    /// <param name="dataStoreFactoryService">The data store factory service.</param>
    /// <param name="loadPatientAudiologyTestDataAccessService">The access service to load patient audiology tests.</param>
    /// <param name="loadAudiologyTestsByService"> service to load sequence test groups.</param>
    public LoadPatientAudiologyTestService(ILogFactoryService logFactoryService, 
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPatientAudiologyTestDataAccessService loadPatientAudiologyTestDataAccessService,
        ILoadSequencedAudiologyTestDataAccessService loadAudiologyTestsByService)
    {
        // The log factory is used only to create the logger, so it is checked but not kept.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPatientAudiologyTestDataAccessService = loadPatientAudiologyTestDataAccessService ?? throw new ArgumentNullException(nameof(loadPatientAudiologyTestDataAccessService));
        _loadAudiologyTestsByService = loadAudiologyTestsByService ?? throw new ArgumentNullException(nameof(loadAudiologyTestsByService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Load patient data
    /// <summary>
    /// Loads the patient audiology tests by patient id.
    /// </summary>
    /// <param name="patientId">patient ID for which to load patient audiology tests.</param>
    /// <returns>
    /// the audiology test information by patient id.
    /// </returns>
    public IEnumerable<AudiologyTestInformation> LoadByPatientId(Guid patientId)
    {
        // Fetched from the factory on each call under the patient-and-tests registration.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            var result = _loadPatientAudiologyTestDataAccessService.LoadPatientAudiologyTestsByPatientId(patientId);

            // Runs only when the load returned without an exception; any throw skips it and
            // reaches the rollback.
            databaseStoreService.Commit();

            return result;
        }
        catch (Exception e)
        {
            // Rolls back before logging, then rethrows the original exception with its stack
            // trace, so no value is returned on failure.
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while loading patient audiology tests for patient ID \"{patientId}\".");
            throw;
        }
    }

    /// <summary>
    /// Loads the patient audiology tests by patient id.
    /// </summary>
    /// <param name="patientId">patient ID for which to load patient audiology tests.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// the audiology test information by patient id.
    /// </returns>
    public async Task<IEnumerable<AudiologyTestInformation>> LoadByPatientIdAsync(Guid patientId, CancellationToken cancellationToken)
    {
        // Same steps as LoadByPatientId with the data access call awaited; if cancellation throws,
        // it takes the rollback path.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            var result = await _loadPatientAudiologyTestDataAccessService.LoadPatientAudiologyTestsByPatientIdAsync(patientId, cancellationToken);

            databaseStoreService.Commit();

            return result;
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while loading patient audiology tests for patient ID \"{patientId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Loads the patient audiology tests by identifier.
    /// </summary>
    /// <param name="testId">The test identifier.</param>
    /// <returns>
    /// the audiology test for a given identifier
    /// </returns>
    public AudiologyTestInformation LoadByTestId(Guid testId)
    {
        // Same pattern as LoadByPatientId, for a single test looked up by its id.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            var result = _loadPatientAudiologyTestDataAccessService.LoadPatientAudiologyTestById(testId);

            databaseStoreService.Commit();
           
            return result;
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while loading patient audiology tests for test ID \"{testId}\".");
            throw;
        }
    }

    /// <summary>
    /// Asynchronous form of LoadByTestId: starts the store, awaits the load with the cancellation
    /// token, then commits and returns the test, or rolls back, logs and rethrows.
    /// </summary>
    public async Task<AudiologyTestInformation> LoadByTestIdAsync(Guid testId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            var result = await _loadPatientAudiologyTestDataAccessService.LoadPatientAudiologyTestByIdAsync(testId, cancellationToken);

            databaseStoreService.Commit();

            return result;
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while loading patient audiology tests for test ID \"{testId}\" (async).");
            throw;
        }
    }

    /// <summary>
    /// Loads a group of grouped sequenced audiology tests.
    /// </summary>
    /// <param name="sequenceIds">The sequence identifiers.</param>
    /// <returns>The audiology tests for the given sequence identifiers.</returns>
    public DtoBusinessResultEntities<AudiologyTestInformation> LoadBySequenceId(IEnumerable<Guid> sequenceIds)
    {
        // Unlike the loads above, a data store failure is reported through the result object
        // instead of being thrown.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        // Cleared in either catch block, so the finally block rolls back instead of committing.
        var isOperationSuccessfully = true;

        // Left unassigned here; every path out of the try block either assigns it or leaves the
        // method, so it is definitely assigned at the final return.
        IEnumerable<AudiologyTestInformation> result;
        
        try
        {
            databaseStoreService.Start();

            result = _loadAudiologyTestsByService.LoadBySequenceIds(sequenceIds);
        }
        catch (DataStoreException dse)
        {
            isOperationSuccessfully = false;
            _logger.Error(dse, "Data store failure while loading patient sequenced audiology tests.");

            // Returns a failure result without entities, and the finally block then rolls back
            // because the flag is false. The AEPS evaluation service checks IsOperationSuccessful
            // before it reads Entities.
            return new DtoBusinessResultEntities<AudiologyTestInformation>(false);
        }
        catch (Exception e)
        {
            isOperationSuccessfully = false;

            _logger.Error(e, "Failure while loading patient sequenced audiology tests.");
            // Any other exception is logged and rethrown after the rollback in the finally block.
            throw;
        }
        finally
        {
            // On success the commit happens here, before the loaded tests are wrapped in the
            // result below.
            if (isOperationSuccessfully) { databaseStoreService.Commit(); } else { databaseStoreService.Rollback(); }
        }

        // Wraps the loaded tests in a success result.
        return new DtoBusinessResultEntities<AudiologyTestInformation>(true, result);
    }

    /// <summary>
    /// Asynchronous form of LoadBySequenceId with the same result rules: a data store exception
    /// yields a failure result and a rollback, any other exception is rethrown after the rollback,
    /// and success commits and wraps the loaded tests.
    /// </summary>
    public async Task<DtoBusinessResultEntities<AudiologyTestInformation>> LoadBySequenceIdAsync(IEnumerable<Guid> sequenceIds, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        var isOperationSuccessfully = true;

        IEnumerable<AudiologyTestInformation> result;

        try
        {
            databaseStoreService.Start();

            // The await sits inside the try block, so exceptions from the asynchronous load reach
            // the same catch blocks as in the synchronous form.
            result = await _loadAudiologyTestsByService.LoadBySequenceIdsAsync(sequenceIds, cancellationToken);
        }
        catch (DataStoreException dse)
        {
            isOperationSuccessfully = false;
            _logger.Error(dse, "Data store failure while loading patient sequenced audiology tests (async).");

            return new DtoBusinessResultEntities<AudiologyTestInformation>(false);
        }
        catch (Exception e)
        {
            isOperationSuccessfully = false;

            _logger.Error(e, "Failure while loading patient sequenced audiology tests (async).");
            throw;
        }
        finally
        {
            if (isOperationSuccessfully) { databaseStoreService.Commit(); } else { databaseStoreService.Rollback(); }
        }

        return new DtoBusinessResultEntities<AudiologyTestInformation>(true, result);
    }

    #endregion
}
