/*
 * Adds or updates a predefined comment together with its translated texts, all under one
 * transaction on the configurations data store. The comment itself is written first through the
 * add or change data access service; then each non-empty entry of the culture-to-text dictionary
 * is saved as a resource in the "CommentList" set, keyed by the comment's CommentLanguageId. An
 * update first deletes that resource name for all cultures, so the texts passed in replace the old
 * ones instead of adding to them. Each method returns (true, null) after Commit, or (false,
 * message id) after a rollback caused by a failing resource call or a data store exception; other
 * exceptions are rolled back, logged and rethrown.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.ResourceManagement.Model;

#endregion

namespace QuareVel.PredefinedCommentManagement.Services;

/// <summary>
/// Service used to save predefined comment
/// </summary>
internal class SavePredefinedCommentService : ISavePredefinedCommentService
{
    #region constructor

    /// <summary>
    /// Constructor - Creates an instance of <see cref="SavePredefinedCommentService" />.
    /// </summary>
    /// <param name="logFactoryService">The log factory</param>
    /// <param name="dataStoreFactoryService">The data store factory</param>
    /// <param name="addPredefinedCommentDataAccessService">The add predefined comment from data access layer</param>
    /// <param name="changePredefinedCommentDataAccessService">The change predefined comment from data access layer</param>
    /// <param name="saveResourceSetService">The save resource set</param>
    /// <param name="deleteResourceSetService">The delete resource set</param>
    public SavePredefinedCommentService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IAddPredefinedCommentDataAccessService addPredefinedCommentDataAccessService,
        IChangePredefinedCommentDataAccessService changePredefinedCommentDataAccessService,
        ISaveResourceSetService saveResourceSetService,
        IDeleteResourceSetService deleteResourceSetService)
    {
        // The log factory is only used to build the logger, so it is checked here but not kept.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        this._dataStoreFactoryService = dataStoreFactoryService ??
                                        throw new ArgumentNullException(nameof(dataStoreFactoryService));
        this._addPredefinedCommentDataAccessService = addPredefinedCommentDataAccessService ??
                                                      throw new ArgumentNullException(
                                                          nameof(addPredefinedCommentDataAccessService));
        this._changePredefinedCommentDataAccessService = changePredefinedCommentDataAccessService ??
                                                         throw new ArgumentNullException(
                                                             nameof(changePredefinedCommentDataAccessService));
        this._saveResourceSetService = saveResourceSetService ??
                                       throw new ArgumentNullException(nameof(saveResourceSetService));
        this._deleteResourceSetService = deleteResourceSetService ??
                                         throw new ArgumentNullException(nameof(deleteResourceSetService));

        this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region membervariables

    /// <summary>
    /// These fields are set once in the constructor and only read afterwards; the two resource set
    /// services handle the translated texts, while the two data access services handle the comment
    /// record.
    /// </summary>
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddPredefinedCommentDataAccessService _addPredefinedCommentDataAccessService;
    private readonly IChangePredefinedCommentDataAccessService _changePredefinedCommentDataAccessService;
    private readonly ISaveResourceSetService _saveResourceSetService;
    private readonly IDeleteResourceSetService _deleteResourceSetService;

    #endregion
    
    #region interface implementations

    #region ISavePredefinedCommentService

    /// <summary>
    /// AddPredefinedComment
    /// </summary>
    /// <param name="comment">The comment</param>
    /// <param name="commentTexts">The comment texts</param>
    public (bool, Guid?) AddPredefinedComment(PredefinedComment comment, Dictionary<string, string> commentTexts)
    {
        // Both arguments are required here; a null dictionary throws before any store is resolved.
        if (comment == null)
        {
            throw new ArgumentNullException(nameof(comment));
        }

        if (commentTexts == null)
        {
            throw new ArgumentNullException(nameof(commentTexts));
        }

        // Unlike the association services, comments are written to the store registered under
        // DataStoreConfigurations.
        var databaseStoreService =
            this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStoreConfigurations);
        try
        {
            // The comment write and every resource save below fall between this call and Commit,
            // so an early return or exception can roll back the whole add.
            databaseStoreService.StartTransaction(auditTrailSession: null);

            // Save comment
            this._addPredefinedCommentDataAccessService.AddComment(comment);

            // Save in comment list and string id as local cache
            foreach (var commentText in commentTexts)
            {
                // Empty or null texts are skipped, not saved. For example, with commentTexts {
                // "en": "Sample text", "de": "" } only one resource is added, for culture "en";
                // "de" gets no entry.
                if (string.IsNullOrEmpty(commentText.Value))
                {
                    continue;
                }

                // Each dictionary key becomes the culture and each value the text, while the
                // resource name is always the comment's CommentLanguageId, so all translations of
                // one comment share one name within the "CommentList" set.
                var resourceTranslation = new ResourceTranslation
                {
                    ResourceSetName = "CommentList",
                    Culture = commentText.Key,
                    ResourceName = comment.CommentLanguageId,
                    ResourceText = commentText.Value
                };
                var (success, messageId) =
                    this._saveResourceSetService.AddResourceSet(resourceTranslation: resourceTranslation);
                // The first failing culture stops the loop: the transaction is rolled back and
                // that call's message id is passed back unchanged, so later cultures are not
                // tried.
                if (success == false)
                {
                    databaseStoreService.Rollback();
                    return (success, messageId);
                }
            }

            // Reached only when the comment and every non-empty text were saved without a failure
            // result.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            // A data store failure anywhere in the sequence yields the general database failure
            // message id after rollback, without a log entry.
            databaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            // Any other exception is rolled back before logging, then rethrown as is.
            databaseStoreService.Rollback();
            this._logger.Error(exception: ex, message: "Failure while adding predefined comment.");
            throw;
        }
    }

    /// <summary>
    /// AddPredefinedCommentAsync
    /// </summary>
    /// <param name="comment">The comment</param>
    /// <param name="commentTexts">The comment texts</param>
    /// <param name="cancellationToken">The cancellation token</param>
    public async Task<(bool, Guid?)> AddPredefinedCommentAsync(PredefinedComment comment, Dictionary<string, string> commentTexts, CancellationToken cancellationToken)
    {
        // Only the comment is checked; the dictionary is first used by the foreach below.
        if (comment == null)
        {
            throw new ArgumentNullException(nameof(comment));
        }

        // Same configurations store and transaction steps as the blocking AddPredefinedComment.
        var databaseStoreService =
            this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStoreConfigurations);
        try
        {
            databaseStoreService.StartTransaction(auditTrailSession: null);

            // Save comment
            await this._addPredefinedCommentDataAccessService.AddCommentAsync(comment: comment, cancellationToken: cancellationToken);

            // Save in comment list and string id as local cache
            foreach (var commentText in commentTexts)
            {
                if (string.IsNullOrEmpty(commentText.Value))
                {
                    continue;
                }

                var resourceTranslation = new ResourceTranslation
                {
                    ResourceSetName = "CommentList",
                    Culture = commentText.Key,
                    ResourceName = comment.CommentLanguageId,
                    ResourceText = commentText.Value
                };
                // Each resource save is awaited before the next one starts, so texts are added one
                // culture at a time in dictionary order and a failure stops the rest.
                var (success, messageId) = await this._saveResourceSetService.AddResourceSetAsync(resourceTranslation: resourceTranslation, cancellationToken: cancellationToken);
                if (success == false)
                {
                    databaseStoreService.Rollback();
                    return (success, messageId);
                }
            }

            // Commit follows the last awaited save, so all awaited writes have finished by then.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            this._logger.Error(exception: ex, message: "Failure while adding predefined comment async.");
            throw;
        }
    }

    /// <summary>
    /// UpdatePredefinedComment
    /// </summary>
    /// <param name="comment">The comment</param>
    /// <param name="commentTexts">The comment texts</param>
    public (bool, Guid?) UpdatePredefinedComment(PredefinedComment comment, Dictionary<string, string> commentTexts)
    {
        // Only the comment is checked; the dictionary is first used by the foreach below.
        if (comment == null)
        {
            throw new ArgumentNullException(nameof(comment));
        }

        var databaseStoreService =
            this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStoreConfigurations);
        try
        {
            // The change, the delete of old texts and the re-adds below all fall within this
            // transaction, so a failure in any step rolls back the whole update.
            databaseStoreService.StartTransaction(auditTrailSession: null);

            // Save comment
            this._changePredefinedCommentDataAccessService.ChangeComment(comment);

            // Delete existing entry
            if (comment.CommentLanguageId != null)
            {
                // Every culture's text stored under this CommentLanguageId is removed before the
                // new texts are added; a failure result rolls back the comment change too. When
                // CommentLanguageId is null this step is skipped and the loop below runs straight
                // after the change.
                var (success, messageId) = this._deleteResourceSetService.DeleteResourceSetAllCultures(comment.CommentLanguageId);
                if (success == false)
                {
                    databaseStoreService.Rollback();
                    return (success, messageId);
                }
            }

            // Save in comment list and string id as local cache
            foreach (var commentText in commentTexts)
            {
                // Because all old texts were deleted above, a culture with an empty value or
                // missing from the dictionary ends up with no text. For example, old texts for
                // "en" and "de" with new input { "en": "New text" } leave only "en".
                if (string.IsNullOrEmpty(commentText.Value))
                {
                    continue;
                }

                var resourceTranslation = new ResourceTranslation
                {
                    ResourceSetName = "CommentList",
                    Culture = commentText.Key,
                    ResourceName = comment.CommentLanguageId,
                    ResourceText = commentText.Value
                };
                // Same per-culture save as in the add path; the first failure result stops the
                // loop and is returned after rollback.
                var (success, messageId) =
                    this._saveResourceSetService.AddResourceSet(resourceTranslation: resourceTranslation);
                if (success == false)
                {
                    databaseStoreService.Rollback();
                    return (success, messageId);
                }
            }

            // Reached only when the change, the delete and all re-adds succeeded.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            // A data store failure gives the general database failure message id after rollback.
            databaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException)
        {
            // A concurrency failure during the update is reported with its own message id, so
            // callers can tell it apart from a general database failure.
            databaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.ConcurrencyFailure);
        }
        catch (Exception ex)
        {
            // Unexpected exceptions are rolled back, logged and rethrown with their original stack
            // trace.
            databaseStoreService.Rollback();
            this._logger.Error(exception: ex, message: "Failure while updating predefined comment.");
            throw;
        }
    }

    /// <summary>
    /// UpdatePredefinedCommentAsync
    /// </summary>
    /// <param name="comment">The comment</param>
    /// <param name="commentTexts">The comment texts</param>
    /// <param name="cancellationToken">The cancellation token</param>
    public async Task<(bool, Guid?)> UpdatePredefinedCommentAsync(PredefinedComment comment,
        Dictionary<string, string> commentTexts,
        CancellationToken cancellationToken)
    {
        // Only the comment is validated; the dictionary is used without a check further down.
        if (comment == null)
        {
            throw new ArgumentNullException(nameof(comment));
        }

        var databaseStoreService =
            this._dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices
                .DataStoreConfigurations);
        try
        {
            databaseStoreService.StartTransaction(auditTrailSession: null);

            // Save comment
            await this._changePredefinedCommentDataAccessService.ChangeCommentAsync(comment: comment, cancellationToken: cancellationToken);

            // Delete existing entry
            if (comment.CommentLanguageId != null)
            {
                // The awaited delete of all cultures must finish before the new texts are added,
                // otherwise an old text could remove or clash with a new one for the same culture.
                var (success, messageId) = await this._deleteResourceSetService.DeleteResourceSetAllCulturesAsync(comment.CommentLanguageId, cancellationToken: cancellationToken);
                if (success == false)
                {
                    databaseStoreService.Rollback();
                    return (success, messageId);
                }
            }

            // Save in comment list and string id as local cache
            foreach (var commentText in commentTexts)
            {
                if (string.IsNullOrEmpty(commentText.Value))
                {
                    continue;
                }

                var resourceTranslation = new ResourceTranslation
                {
                    ResourceSetName = "CommentList",
                    Culture = commentText.Key,
                    ResourceName = comment.CommentLanguageId,
                    ResourceText = commentText.Value
                };
                // Each save is awaited in turn; the cancellation token is passed to the resource
                // and data access calls, not to the transaction calls.
                var (success, messageId) = await this._saveResourceSetService.AddResourceSetAsync(resourceTranslation: resourceTranslation, cancellationToken: cancellationToken);
                if (success == false)
                {
                    databaseStoreService.Rollback();
                    return (success, messageId);
                }
            }

            // Commit runs after every awaited step has completed successfully.
            databaseStoreService.Commit();

            return (true, null);
        }
        catch (DataStoreException)
        {
            // Same mapping as the blocking update: rollback, then the general database failure
            // message id.
            databaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException)
        {
            // Concurrency conflicts are mapped to the concurrency failure message id after
            // rollback, the same as in UpdatePredefinedComment.
            databaseStoreService.Rollback();
            return (false, PredefinedCommentManagementMessageIds.ConcurrencyFailure);
        }
        catch (Exception ex)
        {
            databaseStoreService.Rollback();
            this._logger.Error(exception: ex, message: "Failure while updating predefined comment async.");
            throw;
        }
    }

    #endregion

    #endregion
}
