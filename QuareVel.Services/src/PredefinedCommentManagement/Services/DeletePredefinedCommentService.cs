/*
 * Deletes a predefined comment inside transactions opened on both the patient-and-tests store and
 * the configuration store, in synchronous and asynchronous forms that follow the same steps. Each
 * delete first checks that no patient and no audiology test still refers to the comment. It then
 * removes the comment's localised resource set and finally the comment record, and commits both
 * stores only after every step succeeds. Results come back as a success flag with an optional
 * message id that explains a refusal or a store failure. Any other exception rolls back both
 * stores, is logged and is rethrown.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;

namespace QuareVel.PredefinedCommentManagement.Services;

internal class DeletePredefinedCommentService : IDeletePredefinedCommentService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadPredefinedCommentListDataAccessService _loadPredefinedCommentListDataAccess;
    private readonly IDeletePredefinedCommentDataAccessService _deletePredefinedCommentDataAccessService;
    private readonly IDeleteResourceSetService _deleteResourceSetService;
    private readonly IVerifyPredefinedCommentUsedByPatientDataAccessService _verifyPredefinedCommentUsedByPatientDataAccessService;
    private readonly IVerifyPredefinedCommentUsedByAudiologyTestDataAccessService _verifyPredefinedCommentUsedByAudiologyTestDataAccessService;

    /// <summary>
    /// All dependencies are mandatory, and each null argument throws ArgumentNullException naming
    /// it. The log factory is used only here, to create the logger.
    /// </summary>
    public DeletePredefinedCommentService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadPredefinedCommentListDataAccessService loadPredefinedCommentListDataAccess,
        IDeletePredefinedCommentDataAccessService deletePredefinedCommentDataAccessService, IDeleteResourceSetService deleteResourceSetService,
        IVerifyPredefinedCommentUsedByPatientDataAccessService verifyPredefinedCommentUsedByPatientDataAccessService,
        IVerifyPredefinedCommentUsedByAudiologyTestDataAccessService verifyPredefinedCommentUsedByAudiologyTestDataAccessService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadPredefinedCommentListDataAccess = loadPredefinedCommentListDataAccess ?? throw new ArgumentNullException(nameof(loadPredefinedCommentListDataAccess));
        _deletePredefinedCommentDataAccessService = deletePredefinedCommentDataAccessService ?? throw new ArgumentNullException(nameof(deletePredefinedCommentDataAccessService));
        _deleteResourceSetService = deleteResourceSetService ?? throw new ArgumentNullException(nameof(deleteResourceSetService));
        _verifyPredefinedCommentUsedByPatientDataAccessService = verifyPredefinedCommentUsedByPatientDataAccessService ?? throw new ArgumentNullException(nameof(verifyPredefinedCommentUsedByPatientDataAccessService));
        _verifyPredefinedCommentUsedByAudiologyTestDataAccessService = verifyPredefinedCommentUsedByAudiologyTestDataAccessService ?? throw new ArgumentNullException(nameof(verifyPredefinedCommentUsedByAudiologyTestDataAccessService));
        
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns (true, null) when the comment is deleted and (false, reason) when a reference check
    /// refuses deletion. Returns (false, GeneralDatabaseFailure) when a DataStoreException occurs.
    /// In both failure cases both stores are rolled back.
    /// </summary>
    public (bool, Guid?) DeleteComment(Guid predefinedCommentId)
    {
        // The empty Guid is rejected as an argument error rather than reported through the result
        // tuple, and this happens before any transaction is opened.
        if (predefinedCommentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(predefinedCommentId));
        }

        // Both stores are fetched from the factory by registration name. The deletion spans both,
        // so each gets its own transaction, and the two are committed or rolled back side by side.
        var patientDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var configurationDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        
        try
        {
            patientDatabaseStoreService.StartTransaction();
            configurationDatabaseStoreService.StartTransaction();
            
            // The reference checks run after the transactions start and before anything is
            // deleted. A refusal rolls both stores back and returns the check's reason id
            // unchanged.
            var verificationDataStoreResult = VerifyDeletePredefinedCommentPrerequisitesInDataStore(predefinedCommentId);
            if (verificationDataStoreResult.Success == false)
            {
                patientDatabaseStoreService.Rollback();
                configurationDatabaseStoreService.Rollback();
                return verificationDataStoreResult;
            }

            // The comment is loaded only to learn its CommentLanguageId. FirstOrDefault yields
            // null when the id matches nothing; the null-conditional check then skips resource
            // deletion, while the record delete below still runs.
            var predefinedCommentToDelete = _loadPredefinedCommentListDataAccess.LoadPredefinedComments([predefinedCommentId]).FirstOrDefault();
            if (!string.IsNullOrEmpty(predefinedCommentToDelete?.CommentLanguageId))
            {
                // Resources are deleted for all cultures in one call, before the comment record
                // itself.
                _deleteResourceSetService.DeleteResourceSetAllCultures(predefinedCommentToDelete.CommentLanguageId);
            }

            _deletePredefinedCommentDataAccessService.DeleteComment(predefinedCommentId);

            // Commits happen only after every step above has returned without throwing, with the
            // patient store first and then the configuration store.
            patientDatabaseStoreService.Commit();
            configurationDatabaseStoreService.Commit();
            return (true, null);
        }
        catch (DataStoreException)
        {
            // A DataStoreException is turned into a result rather than propagated. Both stores
            // roll back and the general database failure id is returned, without logging.
            patientDatabaseStoreService.Rollback();
            configurationDatabaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            // Any other exception rolls back both stores, is logged with the comment id, and is
            // rethrown by the bare throw with its original stack trace.
            patientDatabaseStoreService.Rollback();
            configurationDatabaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting predefined comment with ID: {predefinedCommentId}.");
            throw;
        }
    }

    /// <summary>
    /// Same steps and results as DeleteComment, but each data access call is awaited with the
    /// cancellation token. Transactions still start, commit and roll back synchronously.
    /// </summary>
    public async Task<(bool, Guid?)> DeleteCommentAsync(Guid predefinedCommentId, CancellationToken cancellationToken)
    {
        if (predefinedCommentId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(predefinedCommentId));
        }
        
        var patientDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStorePatientAndTests);
        var configurationDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            patientDatabaseStoreService.StartTransaction();
            configurationDatabaseStoreService.StartTransaction();
            
            var verificationDataStoreResult = await VerifyDeletePredefinedCommentPrerequisitesInDataStoreAsync(predefinedCommentId, cancellationToken);
            if (verificationDataStoreResult.Success == false)
            {
                patientDatabaseStoreService.Rollback();
                configurationDatabaseStoreService.Rollback();
                return verificationDataStoreResult;
            }

            // As in the synchronous path, a missing comment gives null here, so only the record
            // delete is attempted.
            var predefinedCommentToDelete = (await _loadPredefinedCommentListDataAccess.LoadPredefinedCommentsAsync([predefinedCommentId], cancellationToken)).FirstOrDefault();
            if (!string.IsNullOrEmpty(predefinedCommentToDelete?.CommentLanguageId))
            {
                await _deleteResourceSetService.DeleteResourceSetAllCulturesAsync(predefinedCommentToDelete.CommentLanguageId, cancellationToken);
            }
            
            await _deletePredefinedCommentDataAccessService.DeleteCommentAsync(predefinedCommentId, cancellationToken);

            patientDatabaseStoreService.Commit();
            configurationDatabaseStoreService.Commit();
            return (true, null);
        }
        catch (DataStoreException)
        {
            patientDatabaseStoreService.Rollback();
            configurationDatabaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            patientDatabaseStoreService.Rollback();
            configurationDatabaseStoreService.Rollback();
            _logger.Error(ex, $"Failure while deleting predefined comment with ID: {predefinedCommentId} async.");
            throw;
        }
    }

    /// <summary>
    /// Checks patients before audiology tests and stops at the first hit, so a comment used by both
    /// reports only the patient reason id. A result of (true, null) means deletion may proceed. The
    /// parameter is the comment's id.
    /// </summary>
    public (bool Success, Guid? Reason) VerifyDeletePredefinedCommentPrerequisitesInDataStore(Guid predefinedComment)
    {
        var predefinedCommentInUseByPatient = _verifyPredefinedCommentUsedByPatientDataAccessService.IsPredefinedCommentUsedByAnyPatient(predefinedComment);
        if (predefinedCommentInUseByPatient)
        {
            return (false, PredefinedCommentManagementMessageIds.DeletePredefinedCommentFailedPredefinedCommentInUseByPatientId);
        }
        
        var predefinedCommentInUseByAudiologyTest = _verifyPredefinedCommentUsedByAudiologyTestDataAccessService.IsPredefinedCommentUsedByAnyAudiologyTest(predefinedComment);
        if (predefinedCommentInUseByAudiologyTest)
        {
            return (false, PredefinedCommentManagementMessageIds.DeletePredefinedCommentFailedPredefinedCommentInUseByAudiologyTestInformationTestId);
        }

        return (true, null);
    }

    /// <summary>
    /// Async twin of the check above, with the same order and short-circuit: the audiology test
    /// query is not issued when a patient reference is found.
    /// </summary>
    public async Task<(bool Success, Guid? Reason)> VerifyDeletePredefinedCommentPrerequisitesInDataStoreAsync(Guid predefinedComment, CancellationToken cancellationToken)
    {
        var predefinedCommentInUseByPatient = await _verifyPredefinedCommentUsedByPatientDataAccessService.IsPredefinedCommentUsedByAnyPatientAsync(predefinedComment, cancellationToken);
        if (predefinedCommentInUseByPatient)
        {
            return (false, PredefinedCommentManagementMessageIds.DeletePredefinedCommentFailedPredefinedCommentInUseByPatientId);
        }
        
        var predefinedCommentInUseByAudiologyTest = await _verifyPredefinedCommentUsedByAudiologyTestDataAccessService.IsPredefinedCommentUsedByAnyAudiologyTestAsync(predefinedComment, cancellationToken);
        if (predefinedCommentInUseByAudiologyTest)
        {
            return (false, PredefinedCommentManagementMessageIds.DeletePredefinedCommentFailedPredefinedCommentInUseByAudiologyTestInformationTestId);
        }

        return (true, null);
    }
}
