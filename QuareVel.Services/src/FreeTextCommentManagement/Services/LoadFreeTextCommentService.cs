/*
 * Loads free text comments from the patient-and-tests data store, either all of them or those
 * matching a set of reference IDs, in sync and async forms. Each method gets a store from the
 * factory, calls Start, runs the data access query, commits, and wraps the entities in a
 * successful business result. A DataStoreException is rolled back, logged and turned into a failed
 * result carrying a load message ID. Any other exception is rolled back, logged and rethrown, so
 * callers see store failures as a false result and other failures as exceptions.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Dto;

namespace QuareVel.FreeTextCommentManagement.Services;

internal class LoadFreeTextCommentService : ILoadFreeTextCommentListService
{
    /// <summary>
    /// Created from the log factory under the shared logger name. Both catch paths write to it,
    /// unlike the delete service, which logs only on rethrow.
    /// </summary>
    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly ILoadFreeTextCommentListDataAccessService _loadFreeTextCommentDataAccessService;

    public LoadFreeTextCommentService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadFreeTextCommentListDataAccessService loadFreeTextCommentDataAccessService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _loadFreeTextCommentDataAccessService = loadFreeTextCommentDataAccessService ?? throw new ArgumentNullException(nameof(loadFreeTextCommentDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Calls Start rather than StartTransaction before reading and Commit afterwards; Rollback is
    /// still called on either failure path.
    /// </summary>
    public DtoBusinessResultEntities<FreeTextComment> Load()
    {
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            IEnumerable<FreeTextComment>  entities = _loadFreeTextCommentDataAccessService.LoadFreeTextComments();

            databaseStoreService.Commit();

            // The success result holds the enumeration as the data access layer returned it, while
            // the failure result below is built with the message ID in place of entities.
            return new DtoBusinessResultEntities<FreeTextComment>(true, entities);
        }
        catch (DataStoreException dataStoreException)
        {
            databaseStoreService.Rollback();

            _logger.Error(dataStoreException, "Data store failure while loading freetext comments.");

            return new DtoBusinessResultEntities<FreeTextComment>(false, FreeTextCommentManagementMessageIds.FreeTextCommentLoadDataStoreFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, "Failure while loading freetext comments.");
            
            // After Rollback and logging, the original exception is rethrown with its stack trace
            // unchanged.
            throw;
        }
    }

    /// <summary>
    /// Async version of Load. The token reaches only the data access call, so a cancellation raised
    /// there takes the general catch unless it is wrapped in a DataStoreException.
    /// </summary>
    public async Task<DtoBusinessResultEntities<FreeTextComment>> LoadAsync(CancellationToken cancellationToken)
    {
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            IEnumerable<FreeTextComment> entities = await _loadFreeTextCommentDataAccessService.LoadFreeTextCommentsAsync(cancellationToken);

            databaseStoreService.Commit();

            return new DtoBusinessResultEntities<FreeTextComment>(true, entities);
        }
        catch (DataStoreException dataStoreException)
        {
            databaseStoreService.Rollback();

            _logger.Error(dataStoreException, "Data store failure while loading freetext comments (async).");

            return new DtoBusinessResultEntities<FreeTextComment>(false, FreeTextCommentManagementMessageIds.FreeTextCommentLoadDataStoreFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, "Failure while loading freetext comments (async).");

            throw;
        }
    }

    /// <summary>
    /// Loads the comments that match the given reference IDs. On a data store failure it returns
    /// the by-reference-IDs message ID rather than the plain load message ID, so callers can tell
    /// the two failures apart.
    /// </summary>
    public DtoBusinessResultEntities<FreeTextComment> LoadByReferenceIds(IEnumerable<Guid> referenceIds)
    {
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            IEnumerable<FreeTextComment> entities = _loadFreeTextCommentDataAccessService.LoadFreeTextCommentsByReferenceIds(referenceIds);

            // ToList runs before Commit, so any deferred query executes while the store is still
            // started and inside the try. A DataStoreException raised during enumeration is then
            // caught here instead of surfacing later in the caller.
            List<FreeTextComment> freeTextComments = entities.ToList();
            
            databaseStoreService.Commit();

            return new DtoBusinessResultEntities<FreeTextComment>(true, freeTextComments);
        }
        catch (DataStoreException dataStoreException)
        {
            databaseStoreService.Rollback();

            _logger.Error(dataStoreException, "Data store failure while loading freetext comments by reference ids.");

            return new DtoBusinessResultEntities<FreeTextComment>(false, FreeTextCommentManagementMessageIds.FreeTextCommentLoadByReferenceIdsDataStoreFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, "Failure while loading freetext comments by reference ids.");

            throw;
        }
    }

    /// <summary>
    /// Async form of LoadByReferenceIds. The awaited enumeration is again copied to a list before
    /// Commit, for the same reason.
    /// </summary>
    public async Task<DtoBusinessResultEntities<FreeTextComment>> LoadByReferenceIdsAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken)
    {
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.Start();

            IEnumerable<FreeTextComment> entities = await _loadFreeTextCommentDataAccessService.LoadFreeTextCommentsByReferenceIdsAsync(referenceIds, cancellationToken);

            List<FreeTextComment> freeTextComments = entities.ToList();
            
            databaseStoreService.Commit();

            return new DtoBusinessResultEntities<FreeTextComment>(true, freeTextComments);
        }
        catch (DataStoreException dataStoreException)
        {
            databaseStoreService.Rollback();

            // Same failure path as the sync version, logged with an async suffix so the two
            // entries can be told apart in the log.
            _logger.Error(dataStoreException, "Data store failure while loading freetext comments by reference ids (async).");

            return new DtoBusinessResultEntities<FreeTextComment>(false, FreeTextCommentManagementMessageIds.FreeTextCommentLoadByReferenceIdsDataStoreFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, "Failure while loading freetext comments by reference ids (async).");

            throw;
        }
    }
}
