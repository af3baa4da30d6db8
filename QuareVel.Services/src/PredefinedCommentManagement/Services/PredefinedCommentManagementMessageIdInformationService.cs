/*
 * Maps the message ids of the predefined comment management context to display text built from
 * string resources. These include the data store failure id that the by-id loaders return. The
 * category id ties these ids to this context, and an unknown id falls back to a caller default or
 * a generic undefined text.
 */
using QuareVel.Infrastructure;
using System;
using static QuareVel.CommentManagement.Model.PredefinedCommentManagementMessageIds;

namespace QuareVel.PredefinedCommentManagement.Services
{
    /// <summary>
    /// Provides information about message ids assigned to the predefined comment management context.
    /// </summary>
    public class PredefinedCommentManagementMessageIdInformationService : IProvideMessageIdInformationService
    {
        /// <summary>
        /// Exposes the context's category id constant, imported through the static using.
        /// </summary>
        public Guid MessageCategoryId => CategoryId;

        public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
        {
            // Tests each known id in order and takes the first match, and some messages join two
            // resource lines with Environment.NewLine. A null messageId equals none of them and
            // reaches the fallback. Because the fallback uses ??, an empty defaultMessage is
            // returned as is; only a null one yields the generic undefined text followed by this
            // context's own.
            string messageText =
                messageId == ConcurrencyFailure ? MessageIdsStringResources.PredefinedCommentManagementMessageIdInformationService_MessageId_ConcurrencyFailure :
                messageId == GeneralDatabaseFailure ? MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2 :
                messageId == DeletePredefinedCommentFailedPredefinedCommentInUseByPatientId ? MessageIdsStringResources.PredefinedCommentManagementMessageIdInformationService_MessageId_DeletePredefinedCommentFailedInUseByPatientId_Line1 + Environment.NewLine + MessageIdsStringResources.PredefinedCommentManagementMessageIdInformationService_MessageId_DeletePredefinedCommentFailedInUseByPatientId_Line2 :
                messageId == DeletePredefinedCommentFailedPredefinedCommentInUseByAudiologyTestInformationTestId ? MessageIdsStringResources.PredefinedCommentManagementMessageIdInformationService_MessageId_DeletePredefinedCommentFailedInUseByAudiologyTestInformationTestId_Line1 + Environment.NewLine + MessageIdsStringResources.PredefinedCommentManagementMessageIdInformationService_MessageId_DeletePredefinedCommentFailedInUseByAudiologyTestInformationTestId_Line2 :
                messageId == PredefinedCommentLoadByIdsDataStoreFailure ? MessageIdsStringResources.PredefinedCommentManagementMessageIdInformationService_MessageId_PredefinedCommentLoadByIdsDataStoreFailure :
                defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + MessageIdsStringResources.PredefinedCommentManagementMessageIdInformationService_MessageId_Undefined;


            return messageText;
        }
    }
}
