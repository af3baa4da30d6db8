/*
 * Given a set of audiology test ids, returns those the data store does not contain. The input is
 * made into an array once. The store is opened and asked which ids exist only when that array is
 * not empty. The found ids are then subtracted from the input. A DataStoreException is rolled
 * back, logged and turned into a failed result with a message id; any other exception is rolled
 * back, logged and rethrown. The sync and async methods differ only in awaiting the data access
 * call.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AudiologyTestManagement.Services.AudiologyTest;

/// <inheritdoc cref="ILoadMissingAudiologyTestIdsService" />
internal class LoadMissingAudiologyTestIdsService : ILoadMissingAudiologyTestIdsService
{
    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IVerifyAudiologyTestExistenceDataAccessService
        _verifyAudiologyTestExistenceExistenceDataAccessService;

    public LoadMissingAudiologyTestIdsService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IVerifyAudiologyTestExistenceDataAccessService verifyAudiologyTestExistenceExistenceDataAccessService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ??
                                   throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _verifyAudiologyTestExistenceExistenceDataAccessService = verifyAudiologyTestExistenceExistenceDataAccessService ??
                                  throw new ArgumentNullException(nameof(verifyAudiologyTestExistenceExistenceDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public DtoBusinessResultValues<Guid> GetMissingAudiologyTestIds(IEnumerable<Guid> audiologyTestIds)
    {
        if (audiologyTestIds is null)
        {
            throw new ArgumentNullException(nameof(audiologyTestIds));
        }

        // An existing Guid[] is reused; any other sequence is enumerated exactly once here,
        // because the array is used twice, for the query and for Except.
        var audiologyTestIdArray = audiologyTestIds as Guid[] ?? audiologyTestIds.ToArray();

        var dataStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(
            DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            // Starts empty so that Except still works when the store is not queried.
            var foundTestIds = new List<Guid>();

            // An empty input never opens the store and returns success with an empty list of
            // missing ids.
            if (audiologyTestIdArray.Any())
            {
                dataStore.Start();

                foundTestIds = _verifyAudiologyTestExistenceExistenceDataAccessService.VerifyExistenceByAudiologyTestId(audiologyTestIdArray).ToList();

                dataStore.Commit();
            }

            // Except is a set difference that keeps the first occurrence of each id in input
            // order. Example: input [A, B, A, C] with found [B] gives [A, C], so duplicate ids in
            // the input are reported once.
            var missingAudiologyTestIds = audiologyTestIdArray.Except(foundTestIds).ToList();

            return new DtoBusinessResultValues<Guid>(true, missingAudiologyTestIds);
        }
        catch (DataStoreException ex)
        {
            dataStore.Rollback();
            _logger.Error(ex, "Data store failure while loading missing audiology tests.");

            // The failed result carries the message id instead of a list of ids.
            return new DtoBusinessResultValues<Guid>(false,
                AudiologyTestInformationManagementMessageIds.AudiologyTestLoadMissingIdsDataStoreFailure);
        }
        catch (Exception ex)
        {
            dataStore.Rollback();
            _logger.Error(ex, "Failure while loading missing audiolgoy tests.");

            // A bare throw keeps the original stack trace after rollback and logging.
            throw;
        }
    }

    /// <inheritdoc />
    public async Task<DtoBusinessResultValues<Guid>> GetMissingAudiologyTestIdsAsync(
        IEnumerable<Guid> audiologyTestIds,
        CancellationToken cancellationToken)
    {
        if (audiologyTestIds is null)
        {
            throw new ArgumentNullException(nameof(audiologyTestIds));
        }

        var audiologyTestIdArray = audiologyTestIds as Guid[] ?? audiologyTestIds.ToArray();

        var databaseStoreService =
            _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStorePatientAndTests);

        try
        {
            var foundTestIds = new List<Guid>();
            // Same empty-input rule as the synchronous method: no ids means no store access and an
            // empty, successful result.
            if (audiologyTestIdArray.Any())
            {
                databaseStoreService.Start();

                // The token is passed only to the existence query; the Start and Commit calls
                // around it do not take it.
                foundTestIds = (await _verifyAudiologyTestExistenceExistenceDataAccessService.VerifyExistenceByAudiologyTestIdAsync(audiologyTestIdArray, cancellationToken)).ToList();

                databaseStoreService.Commit();
            }

            // Same set difference as in GetMissingAudiologyTestIds, so duplicates collapse here
            // too.
            var missingAudiologyTestIds = audiologyTestIdArray.Except(foundTestIds).ToList();

            return new DtoBusinessResultValues<Guid>(true, missingAudiologyTestIds);
        }
        catch (DataStoreException ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Data store failure while loading missing audiology tests (async).");

            return new DtoBusinessResultValues<Guid>(false,
                AudiologyTestInformationManagementMessageIds.AudiologyTestLoadMissingIdsDataStoreFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            _logger.Error(ex, "Failure while loading missing audiolgoy tests (async).");

            throw;
        }
    }
}
