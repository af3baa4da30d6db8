/*
 * Deletes free text comments, either by their own ID or by a reference ID, in sync and async
 * forms, and wraps the data access call in a data store transaction taken from the store factory
 * on each call. Every method follows the same order: reject an empty GUID, start a transaction,
 * delete, then commit. A DataStoreException is rolled back and turned into a false result that
 * carries the delete-failure message ID. Any other exception is rolled back, logged and rethrown.
 */
using QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.CommentManagement.Model;

namespace QuareVel.FreeTextCommentManagement.Services;

internal class DeleteFreeTextCommentService : IDeleteFreeTextCommentService
{
    /// <summary>
    /// Named logger created in the constructor; only the rethrow paths write to it, and data store
    /// failures are returned without a log entry.
    /// </summary>
    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly IDeleteFreeTextCommentDataAccessService _deleteFreeTextCommentDataAccessService;

    public DeleteFreeTextCommentService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IDeleteFreeTextCommentDataAccessService deleteFreeTextCommentDataAccessService)
    {
        // The log factory is checked by hand rather than with ?? because it is only used to create
        // the logger and is not kept as a field.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }
        
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

        _deleteFreeTextCommentDataAccessService = deleteFreeTextCommentDataAccessService ?? throw new ArgumentNullException(nameof(deleteFreeTextCommentDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// On failure the second tuple element holds the delete-failure message ID despite its name,
    /// and on success it is null. An empty GUID is rejected before any store is touched.
    /// </summary>
    public (bool isItemDeleted, Guid? freeTextCommentId) Delete(Guid freeTextCommentId)
    {
        if (freeTextCommentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTextCommentId));
        }
        
        // The store is looked up on each call under the patient-and-tests key, and this one
        // instance is used for start, commit and rollback below.
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            _deleteFreeTextCommentDataAccessService.Delete(freeTextCommentId);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            // The DataStoreException catch must stay above the general one, because C# rejects a
            // catch for a base type placed before a catch for a derived type.
            databaseStoreService.Rollback();

            return (false, FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreDeleteFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while deleting patient free text comments with ID: {freeTextCommentId}.");

            // throw; rethrows the original exception with its stack trace intact, after the
            // rollback and the log entry.
            throw;
        }
    }

    /// <summary>
    /// Async twin of Delete. The token goes only to the data access call, so a cancellation
    /// exception raised there, unless wrapped in a DataStoreException, ends in the rollback, log
    /// and rethrow path.
    /// </summary>
    public async Task<(bool isItemDeleted, Guid? freeTextCommentId)> DeleteAsync(Guid freeTextCommentId, CancellationToken cancellationToken)
    {
        if (freeTextCommentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(freeTextCommentId));
        }
        
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            await _deleteFreeTextCommentDataAccessService.DeleteAsync(freeTextCommentId, cancellationToken);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreDeleteFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while deleting patient free text comments with ID: {freeTextCommentId} (async).");

            throw;
        }
    }

    /// <summary>
    /// Same flow as Delete, but it passes the reference ID to the data access layer's
    /// DeleteByReferenceId. On failure the second element again holds the delete-failure message
    /// ID, not a reference ID.
    /// </summary>
    public (bool isItemDeleted, Guid? referenceId) DeleteByReferenceId(Guid referenceId)
    {
        if (referenceId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(referenceId));
        }
        
        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            _deleteFreeTextCommentDataAccessService.DeleteByReferenceId(referenceId);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreDeleteFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while deleting patient free text comments by reference ID with reference ID: {referenceId}.");

            throw;
        }
    }

    /// <summary>
    /// Async form of DeleteByReferenceId, with the same empty-GUID check, transaction order and
    /// failure handling as DeleteAsync.
    /// </summary>
    public async Task<(bool isItemDeleted, Guid? referenceId)> DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken)
    {
        if (referenceId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(referenceId));
        }

        IProvideDataStoreService databaseStoreService
            = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);

        try
        {
            databaseStoreService.StartTransaction();

            await _deleteFreeTextCommentDataAccessService.DeleteByReferenceIdAsync(referenceId, cancellationToken);

            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();

            return (false, FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreDeleteFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();

            _logger.Error(e, $"Failure while deleting patient free text comments by reference ID with reference ID: {referenceId} (async).");

            throw;
        }
    }
}
