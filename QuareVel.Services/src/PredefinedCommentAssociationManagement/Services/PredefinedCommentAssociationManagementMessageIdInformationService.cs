/*
 * Turns the message ids that the predefined comment association services return into resource
 * text, under the category id exposed by MessageCategoryId. Each known id maps to its own resource
 * string. Any other id falls back to the caller's default message or to a generic undefined text.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.Infrastructure;
using System;

namespace QuareVel.PredefinedCommentAssociationManagement.Services;

class PredefinedCommentAssociationManagementMessageIdInformationService : IProvideMessageIdInformationService
{
    #region properties

    /// <summary>
    /// Gets message category id.
    /// </summary>
    /// <value>The message category id.</value>
    public Guid MessageCategoryId => PredefinedCommentAssociationManagementMessageIds.CategoryId;

    #endregion

    #region methods

    /// <summary>
    /// Gets message text.
    /// </summary>
    /// <param name="messageId">Message id.</param>
    /// <param name="defaultMessage">Default message.</param>
    /// <returns>Message text.</returns>
    public string GetMessageTextOrDefault(Guid? messageId, string? defaultMessage = null)
    {
        // A Guid cannot be a constant pattern, so each case compares through a when guard. A null
        // messageId matches no guard and takes the last arm. An empty defaultMessage is returned
        // as it is, because ?? replaces only null. Without a default, the two undefined resource
        // strings are joined with no separator.
        var message = messageId switch
        {
            var id when id == PredefinedCommentAssociationManagementMessageIds.ConcurrencyFailure => MessageIdsStringResources.PredefinedCommentAssociationManagementMessageIdInformationService_MessageId_ConcurrencyFailure,
            var id when id == PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationDataStoreAddFailure => MessageIdsStringResources.PredefinedCommentAssociationManagementMessageIdInformationService_MessageId_PredefinedCommentAssociationDataStoreAddFailure,
            var id when id == PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationDataStoreDeleteFailure => MessageIdsStringResources.PredefinedCommentAssociationManagementMessageIdInformationService_MessageId_PredefinedCommentAssociationDataStoreDeleteFailure,
            var id when id == PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationLoadMissingIdsDataStoreFailure => MessageIdsStringResources.PredefinedCommentAssociationManagementMessageIdInformationService_MessageId_PredefinedCommentAssociationLoadMissingIdsDataStoreFailure,
            var id when id == PredefinedCommentAssociationManagementMessageIds.PredefinedCommentAssociationLoadByReferenceIdsDataStoreFailure => MessageIdsStringResources.PredefinedCommentAssociationManagementMessageIdInformationService_MessageId_PredefinedCommentAssociationLoadByReferencesIdsDataStoreFailure,
            _ => defaultMessage ?? $"{MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined}{MessageIdsStringResources.PredefinedCommentAssociationManagementMessageIdInformationService_MessageId_Undefined}"
        };
        return message;
    }

    #endregion
}
