using System;

using QuareVel.ContactManagement.Model;
using QuareVel.Infrastructure;

namespace QuareVel.ContactManagement.Services
{
    /// <summary>
    /// Provides information about message ids for the contact management subsystem.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    internal class ContactManagementMessageIdInformationService : IProvideMessageIdInformationService
    {
        #region Properties

        /// <summary>
        /// Gets the id of the message category that this service provides information for.
        /// </summary>
        public Guid MessageCategoryId
        {
            get
            {
                return ContactManagementMessageIds.CategoryId;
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

            // A null messageId never matches a Guid, so it reaches the default branch.
            if (messageId == ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactTypeByRelationTypeDataStoreFailure)
            {
                result = MessageIdsStringResources.ContactManagement_MessageId_ContactLoadByRelationTypeLoadContactTypeByRelationTypeDataStoreFailureRelationTypeDataStoreFailure;
            }
            else if (messageId == ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactTypeByRelationTypeUnsuccessful)
            {
                result = MessageIdsStringResources.ContactManagement_MessageId_ContactLoadByRelationTypeLoadContactTypeByRelationTypeUnsuccessful;
            }
            else if (messageId == ContactManagementMessageIds.ContactLoadByRelationTypeLoadContactByIdsDataStoreFailure)
            {
                result = MessageIdsStringResources.ContactManagement_MessageId_ContactLoadByRelationTypeLoadContactByIdsDataStoreFailure;
            }
            else
            {
                // Because plus binds tighter than the null-coalescing operator, any non-null
                // defaultMessage, including an empty string, replaces the whole concatenated
                // undefined text.
                result = defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined
                    + MessageIdsStringResources.ContactManagement_MessageId_Undefined;
            }

            return result;
        }

        #endregion
    }
}
