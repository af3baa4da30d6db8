/*
 * Maps profile-management message IDs to display text taken from string resources. It covers the
 * IDs that the delete service returns as the second element of its results, and falls back to a
 * caller default or a generic text for any other ID.
 */
using QuareVel.Infrastructure;
using QuareVel.ProfileManagement.Model;
using System;

namespace QuareVel.ProfileManagement.Services;

/// <summary>
/// Provides service functions to provide human readable information message texts for given message IDs.
/// </summary>
internal class ProfileManagementMessageIdInformationService : IProvideMessageIdInformationService
{
    #region Properties

    /// <inheritdoc cref="IProvideMessageIdInformationService.MessageCategoryId" />
    public Guid MessageCategoryId => ProfileManagementMessageIds.CategoryId;

    #endregion

    #region Methods

    /// <inheritdoc />
    public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
    {
        // Guid? compared with Guid uses lifted equality, so a null messageId matches none of these
        // IDs and falls through to the default.
        if (messageId == ProfileManagementMessageIds.DeleteProfileFailedProfileInUseByUser)
        {
            // The two resource lines are joined with the platform's newline, so the text always
            // spans two lines.
            return $"{MessageIdsStringResources.ProfileManagementMessageIdInformationService_MessageId_DeleteProfileFailedProfileInUseByUser_Line1}{Environment.NewLine}{MessageIdsStringResources.ProfileManagementMessageIdInformationService_MessageId_DeleteProfileFailedProfileInUseByUser_Line2}";
        }
        if (messageId == ProfileManagementMessageIds.DeleteProfileFailedProfileIsDefaultProfile)
        {
            return MessageIdsStringResources.ProfileManagementMessageIdInformationService_MessageId_DeleteProfileFailedProfileIsDefaultProfile;
        }
        if (messageId == ProfileManagementMessageIds.GeneralDatabaseFailure)
        {
            return $"{MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1}{Environment.NewLine}{MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2}";
        }
        if (messageId == ProfileManagementMessageIds.ConcurrencyFailure)
        {
            return MessageIdsStringResources.ProfileManagementMessageIdInformationService_MessageId_ConcurrencyFailure;
        }

        // defaultMessage is used only when no ID matched; when it is null the result is two
        // undefined-message resources joined with no separator.
        return defaultMessage ?? $"{MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined}{MessageIdsStringResources.ProfileManagementMessageIdInformationService_MessageId_Undefined}";
    }

    #endregion
}
