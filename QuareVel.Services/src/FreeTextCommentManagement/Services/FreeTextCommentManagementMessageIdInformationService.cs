/*
 * Maps a message ID from the free text comment category to its resource string, through the
 * IProvideMessageIdInformationService contract; MessageCategoryId names the category this instance
 * answers for.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.Infrastructure;

namespace QuareVel.FreeTextCommentManagement.Services;

internal class FreeTextCommentManagementMessageIdInformationService : IProvideMessageIdInformationService
{
    public Guid MessageCategoryId => FreeTextCommentManagementMessageIds.CategoryId;

    /// <summary>
    /// The checks run in sequence and the first matching ID wins. A null messageId never equals any
    /// of the constants, so it falls through like an unknown ID.
    /// </summary>
    public string GetMessageTextOrDefault(Guid? messageId, string? defaultMessage = null)
    {
        if (messageId == FreeTextCommentManagementMessageIds.ConcurrencyFailure)
        {
            return MessageIdsStringResources.FreeTextCommentManagementMessageIdInformationService_MessageId_ConcurrencyFailure;
        }
        if (messageId == FreeTextCommentManagementMessageIds.FreeTextCommentLoadDataStoreFailure)
        {
            return MessageIdsStringResources.FreeTextCommentManagementMessageIdInformationService_MessageId_FreeTextCommentLoadDataStoreFailure;
        }
        if (messageId == FreeTextCommentManagementMessageIds.FreeTextCommentLoadByReferenceIdsDataStoreFailure)
        {
            return MessageIdsStringResources.FreeTextCommentManagementMessageIdInformationService_MessageId_FreeTextCommentLoadByReferenceIdsDataStoreFailure;
        }
        if (messageId == FreeTextCommentManagementMessageIds.FreeTextCommentLoadMissingIdsDataStoreFailure)
        {
            return MessageIdsStringResources.FreeTextCommentManagementMessageIdInformationService_MessageId_FreeTextCommentLoadMissingIdsDataStoreFailure;
        }
        if (messageId == FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreAddFailure)
        {
            return MessageIdsStringResources.FreeTextCommentManagementMessageIdInformationService_MessageId_FreeTextCommentDataStoreAddFailure;
        }
        if (messageId == FreeTextCommentManagementMessageIds.FreeTextCommentDataStoreDeleteFailure)
        {
            return MessageIdsStringResources.FreeTextCommentManagementMessageIdInformationService_MessageId_FreeTextCommentDataStoreDeleteFailure;
        }

        // An unmatched ID returns the caller's default when one is given. Otherwise it returns the
        // generic undefined text followed directly by this category's undefined text, with no
        // separator added.
        return defaultMessage ?? (MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined
            + MessageIdsStringResources.FreeTextCommentManagementMessageIdInformationService_MessageId_Undefined);
    }
}
