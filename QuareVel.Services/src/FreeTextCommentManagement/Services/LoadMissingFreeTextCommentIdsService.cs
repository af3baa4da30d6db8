/*
 * Finds which of the given free text comment IDs are absent from the data store by asking the data
 * access layer which ones exist and subtracting that set from the input. The input is turned into
 * an array once, and the store is started and committed only when the array is non-empty. The
 * difference is wrapped in a business result. Store failures become a failed result with the
 * missing-IDs message ID, while other exceptions are rolled back, logged and rethrown; the sync
 * and async forms share this flow.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.FreeTextCommentManagement.Services;

internal class LoadMissingFreeTextCommentIdsService : ILoadMissingFreeTextCommentIdsService
{
    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IVerifyFreeTextCommentExistenceDataAccessService _freeTextCommentExistenceDataAccessService;

    public LoadMissingFreeTextCommentIdsService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IVerifyFreeTextCommentExistenceDataAccessService freeTextCommentExistenceDataAccessService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _freeTextCommentExistenceDataAccessService = freeTextCommentExistenceDataAccessService ?? throw new ArgumentNullException(nameof(freeTextCommentExistenceDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// A null input throws, while an empty input returns a successful empty result without starting
    /// the store.
    /// </summary>
    public DtoBusinessResultValues<Guid> GetMissingFreeTextIds(IEnumerable<Guid> freeTextCommentIds)
    {
        if (freeTextCommentIds == null)
        {
            throw new ArgumentNullException(nameof(freeTextCommentIds));
        }
        
        // Convert references ids enumeration to array to narrow probable enumeration issues...
        Guid[] freeTextCommentIdArray = freeTextCommentIds as Guid[] ?? freeTextCommentIds.ToArray();
        
        // The store is fetched before the try for every input, so both catch blocks have an
        // instance to call Rollback on.
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            IEnumerable<Guid> existingFreeTextCommentIds = new List<Guid>(); // done to ensure some enumeration is there and not null.

            // Skipping the query for an empty array avoids a store call, and the empty list above
            // then makes Except yield nothing.
            if (freeTextCommentIdArray.Any())
            {
                databaseStoreService.Start();

                existingFreeTextCommentIds = _freeTextCommentExistenceDataAccessService.VerifyExistenceByFreeTextCommentId(freeTextCommentIdArray);
            
                databaseStoreService.Commit();
            }
            
            // Except is a set difference that also drops duplicates and keeps the input's
            // first-seen order. For example, input A, B, A, C with existing B gives A, C. Here the
            // query is passed to the result without ToList, unlike in the async version.
            IEnumerable<Guid> missingFreeTextCommentIds = freeTextCommentIdArray.Except(existingFreeTextCommentIds);

            return new DtoBusinessResultValues<Guid>(true, missingFreeTextCommentIds);
        }
        catch (DataStoreException dataStoreException)
        {
            databaseStoreService.Rollback();

            _logger.Error(dataStoreException, "Data store failure while loading missing free text comments IDs.");

            return new DtoBusinessResultValues<Guid>(false, FreeTextCommentManagementMessageIds.FreeTextCommentLoadMissingIdsDataStoreFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, "Failure while loading missing free text comment IDs.");

            throw;
        }
    }

    /// <summary>
    /// Async form of GetMissingFreeTextIds, with the same null check, array conversion and
    /// empty-input shortcut; the token reaches only the existence query.
    /// </summary>
    public async Task<DtoBusinessResultValues<Guid>> GetMissingFreeTextIdsAsync(IEnumerable<Guid> freeTextCommentIds, CancellationToken cancellationToken)
    {
        if (freeTextCommentIds == null)
        {
            throw new ArgumentNullException(nameof(freeTextCommentIds));
        }
        
        // Convert references ids enumeration to array to narrow probable enumeration issues...
        Guid[] freeTextCommentIdArray = freeTextCommentIds as Guid[] ?? freeTextCommentIds.ToArray();
        
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            IEnumerable<Guid> existingFreeTextCommentIds = new List<Guid>(); // done to ensure some enumeration is there and not null.

            if (freeTextCommentIdArray.Any())
            {
                databaseStoreService.Start();

                existingFreeTextCommentIds = await _freeTextCommentExistenceDataAccessService.VerifyExistenceByFreeTextCommentIdAsync(freeTextCommentIdArray, cancellationToken);
            
                databaseStoreService.Commit();
            }

            // ToList evaluates the difference here, inside the try, so a finished list is passed
            // to the result.
            List<Guid> missingFreeTextCommentIds = freeTextCommentIdArray.Except(existingFreeTextCommentIds).ToList();

            return new DtoBusinessResultValues<Guid>(true, missingFreeTextCommentIds);
        }
        catch (DataStoreException dataStoreException)
        {
            databaseStoreService.Rollback();

            _logger.Error(dataStoreException, "Data store failure while loading missing free text comments IDs (async).");

            // A data store failure yields the missing-IDs message ID, the same one the sync
            // version returns.
            return new DtoBusinessResultValues<Guid>(false, FreeTextCommentManagementMessageIds.FreeTextCommentLoadMissingIdsDataStoreFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, "Failure while loading missing free text comment IDs (async).");

            throw;
        }
    }
}
