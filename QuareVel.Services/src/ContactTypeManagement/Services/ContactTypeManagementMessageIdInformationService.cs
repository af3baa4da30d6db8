using System;

using QuareVel.ContactTypeManagement.Model;
using QuareVel.Infrastructure;

namespace QuareVel.ContactTypeManagement.Services
{
    /// <summary>
    /// Provides information about message ids for the contact type management subsystem.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    internal class ContactTypeManagementMessageIdInformationService : IProvideMessageIdInformationService
    {
        #region Properties

        /// <summary>
        /// Gets the id of the message category that this service provides information for.
        /// </summary>
        public Guid MessageCategoryId
        {
            get
            {
                return ContactTypeManagementMessageIds.CategoryId;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// <para>
        /// Gets the message text for the message with the specified id.
        /// </para>
        /// <para>
        /// <paramref name="defaultMessage" /> can be used to specify the message text that should be returned instead of a more 
        /// generic standard message in case the message text could not be found. By default the message for 
        /// the undefined message id is used. You can also use an empty string to get no standard message 
        /// instead.
        /// </para>
        /// </summary>
        /// <param name="messageId">The id of the message. Can be <c>null</c>.</param>
        /// <param name="defaultMessage">Optional. Can be used to specify a different default message.</param>
        /// <returns>
        /// The message text.
        /// </returns>
        public String GetMessageTextOrDefault(Guid? messageId, String defaultMessage = null)
        {
            string result;

            // Comparing a nullable Guid with a Guid is false when messageId is null, so a null id
            // always falls through to the default branch.
            if (messageId == ContactTypeManagementMessageIds.ContactTypeLoadDataStoreFailure)
            {
                result = MessageIdsStringResources.ContactTypeManagement_MessageId_ContactTypeLoadDataStoreFailure;
            }
            else if (messageId == ContactTypeManagementMessageIds.ContactTypeLoadByRelationTypeDataStoreFailure)
            {
                result = MessageIdsStringResources.ContactTypeManagement_MessageId_ContactTypeLoadByRelationTypeDataStoreFailure;
            }
            else if (messageId == ContactTypeManagementMessageIds.GeneralDatabaseFailure)
            {
                // The general database failure text is built from two resource lines joined by the
                // platform newline.
                result = MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1
                    + Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
            }
            else if (messageId == ContactTypeManagementMessageIds.ConcurrencyFailure)
            {
                result = MessageIdsStringResources.MessageIdInformationService_MessageId_ConcurrencyDatabaseFailure;
            }
            else
            {
                // The null-coalescing operator binds looser than the plus, so a given
                // defaultMessage, even an empty string, replaces both undefined texts; only a null
                // defaultMessage yields the concatenated undefined text.
                result = defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined
                            + MessageIdsStringResources.ContactTypeManagement_MessageId_Undefined;
            }

            return result;
        }

        #endregion
    }
}
