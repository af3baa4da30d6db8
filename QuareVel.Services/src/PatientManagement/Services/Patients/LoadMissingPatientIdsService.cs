/*
 * Reports which of a given set of patient GUIDs have no stored record, in a synchronous and an
 * asynchronous form that follow the same steps. Each call gets the data store service registered
 * under the patient-and-tests key and starts it only when there are IDs to check. It then asks the
 * existence data access service which IDs are present and subtracts those from the input. A data
 * store failure is rolled back, logged and returned as a failed result with a message ID; any
 * other exception is rolled back, logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients;
using QuareVel.Dto;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.Patients;

namespace QuareVel.PatientManagement.Services.Patients;

internal class LoadMissingPatientIdsService : ILoadMissingPatientIdsService
{
    #region Private Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IVerifyPatientExistenceDataAccessService _verifyPatientExistenceExistenceDataAccessService;

    #endregion

    #region Constructor

    public LoadMissingPatientIdsService(
        QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IVerifyPatientExistenceDataAccessService verifyPatientExistenceExistenceDataAccessService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _verifyPatientExistenceExistenceDataAccessService = verifyPatientExistenceExistenceDataAccessService ?? throw new ArgumentNullException(nameof(verifyPatientExistenceExistenceDataAccessService));

        // The logger is created last, after every dependency has passed its null check, using the
        // shared logger name.
        _logger = logFactoryService.Create(QuareVel.Constants.LoggerName);
    }

    #endregion

    #region ILoadMissingPatientIdsService Members

    public DtoBusinessResultValues<Guid> GetMissingPatientIds(IEnumerable<Guid> patientIds)
    {
        if (patientIds is null)
        {
            throw new ArgumentNullException(nameof(patientIds));
        }

        // Reuses the caller's array when one is passed, so the input is enumerated only once; any
        // other sequence is copied into a new array.
        var patientIdArray = patientIds as Guid[] ?? patientIds.ToArray();

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // Starts as an empty sequence so that, for empty input, the subtraction below runs
            // without touching the data store and yields an empty success result.
            var existingPatientIds = new List<Guid>() as IEnumerable<Guid>;

            if (patientIdArray.Any())
            {
                // Start comes before the existence query and Commit after it; an exception from
                // either skips Commit and reaches a catch that calls Rollback.
                databaseStoreService.Start();

                existingPatientIds = _verifyPatientExistenceExistenceDataAccessService.VerifyExistenceByPatientId(patientIdArray);

                databaseStoreService.Commit();
            }

            // Except returns distinct values in first-seen order, so duplicates in the input
            // appear once: input [A, B, A, C] with existing [B] gives [A, C].
            var missingPatientIds = patientIdArray.Except(existingPatientIds).ToList();

            return new(true, missingPatientIds);
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Data store failure while loading missing patient ID list.");

            // The DataStoreException is logged here but not rethrown; callers see only the failed
            // flag and this message ID.
            return new(false, PatientManagementMessageIds.DataStoreLoadFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading missing patient ID list.");
            throw;
        }
    }

    public async Task<DtoBusinessResultValues<Guid>> GetMissingPatientIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken)
    {
        if (patientIds is null)
        {
            throw new ArgumentNullException(nameof(patientIds));
        }

        var patientIdArray = patientIds as Guid[] ?? patientIds.ToArray();

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            var existingPatientIds = new List<Guid>() as IEnumerable<Guid>;

            if (patientIdArray.Any())
            {
                databaseStoreService.Start();

                // A cancellation exception thrown by this await is not a DataStoreException, so it
                // takes the rollback, log and rethrow path.
                existingPatientIds = await _verifyPatientExistenceExistenceDataAccessService.VerifyExistenceByPatientIdAsync(patientIdArray, cancellationToken);

                databaseStoreService.Commit();
            }

            // Unlike the synchronous method, no ToList follows, so this Except is lazy and runs
            // each time the sequence held by the result is enumerated.
            var missingPatientIds = patientIdArray.Except(existingPatientIds);

            return new(true, missingPatientIds);
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Data store failure while loading missing patient ID list.");

            return new(false, PatientManagementMessageIds.DataStoreLoadFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading missing patient ID list.");
            throw;
        }
    }

    #endregion
}
