/*
 * Maps user-management message identifiers to display texts drawn from the
 * MessageIdsStringResources class, and reports the fixed category those identifiers belong to.
 * GetMessageTextOrDefault compares the nullable id with each known identifier in turn and returns
 * the first matching resource text. An id that matches none of them falls through to the end,
 * where the caller's defaultMessage is returned, or, when that is null, a general
 * undefined-message text joined with the user-management undefined text. The class holds no state,
 * so instances can be shared freely.
 */
using System;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Implements the service which is used for extracting message information based on an provided message identifier.
    /// </summary>
    /// <seealso cref="QuareVel.Infrastructure.IProvideMessageIdInformationService" />
    public class UserManagementMessageIdInformationService : Infrastructure.IProvideMessageIdInformationService
    {
        #region IProvideMessageIdInformationService

        /// <summary>
        /// Gets the message category identifier.
        /// </summary>
        /// <value>
        /// The message category identifier.
        /// </value>
        public Guid MessageCategoryId
        {
            get
            {
                // The getter returns the same identifier every time, so every instance reports the
                // same category.
                return UserManagementMessageIds.CategoryId;
            }
        }

        /// <summary>
        /// Gets the message text based on the provided message id.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="defaultMessage">The default message.</param>
        /// <returns>The matching message text or default message if there is no matching message found.</returns>
        public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
        {
            // With the lifted Guid? equality, a null messageId is unequal to any non-null
            // identifier, so a null id skips every branch and ends at the default message.
            if (messageId == UserManagementMessageIds.DuplicateLoginName)
            {
                return MessageIdsStringResources.UserManagement_MessageId_DuplicateLoginName;
            }

            // The simple-rule and complex-rule password failures have separate identifiers and map
            // to separate texts.
            if (messageId == UserManagementMessageIds.PasswordComplexityFailureSimpleRule)
            {
                return MessageIdsStringResources.UserManagement_MessageId_PasswordComplexityFailureSimpleRule;
            }

            if (messageId == UserManagementMessageIds.PasswordComplexityFailureComplexRule)
            {
                return MessageIdsStringResources.UserManagement_MessageId_PasswordComplexityFailureComplexRule;
            }

            if (messageId == UserManagementMessageIds.AutoLoginUserDeactivation)
            {
                return MessageIdsStringResources.UserManagement_MessageId_AutoLoginUserDeactivation;
            }

            if (messageId == UserManagementMessageIds.AutoLoginUserDeletion)
            {
                return MessageIdsStringResources.UserManagement_MessageId_AutoLoginUserDeletion;
            }

            if (messageId == UserManagementMessageIds.UserProfileIsUndefined)
            {
                return MessageIdsStringResources.UserManagement_MessageId_UserProfileIsUndefined;
            }

            if (messageId == UserManagementMessageIds.UserProfileNotExisting)
            {
                return MessageIdsStringResources.UserManagement_MessageId_UserProfileNotExisting;
            }

            if (messageId == UserManagementMessageIds.ConcurrencyFailure)
            {
                return MessageIdsStringResources.UserManagement_MessageId_ConcurrencyFailure;
            }

            // The load, save and delete data store failures each have their own identifier and
            // text. They are separate from the system-configuration save failure checked further
            // down.
            if (messageId == UserManagementMessageIds.DataStoreLoadFailure)
            {
                return MessageIdsStringResources.UserManagement_MessageId_DataStoreLoadFailure;
            }

            if (messageId == UserManagementMessageIds.DataStoreSaveFailure)
            {
                return MessageIdsStringResources.UserManagement_MessageId_DataStoreSaveFailure;
            }

            if (messageId == UserManagementMessageIds.DataStoreDeleteFailure)
            {
                return MessageIdsStringResources.UserManagement_MessageId_DataStoreDeleteFailure;
            }

            // This branch is matched only by its own identifier. It is not matched by the general
            // delete failure above.
            if (messageId == UserManagementMessageIds.DeleteRequestRejectedProtectedSystemAccount)
            {
                return MessageIdsStringResources.UserManagement_MessageId_DeleteRequestRejectedProtectedSystemAccount;
            }

            // This identifier reuses the general database-failure wording rather than a
            // user-management text. It is the only branch that builds its result from two resource
            // lines.
            if (messageId == UserManagementMessageIds.DataStoreFailureSaveSystemConfiguration)
            {
                // The two lines are joined with Environment.NewLine, so the separator follows the
                // platform the code runs on.
                return MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
            }

            // Use default message
            return defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + MessageIdsStringResources.UserManagement_MessageId_Undefined;
        }
        #endregion
    }
}
