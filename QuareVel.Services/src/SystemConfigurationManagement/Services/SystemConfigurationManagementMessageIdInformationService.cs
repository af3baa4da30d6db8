/*
 * Turns message ids from the system configuration category into display text from string
 * resources. Both database failure ids share one two-line text, and any other id, including null,
 * falls back to the given default or to a built-in undefined-message text.
 */
using System;
using QuareVel.Infrastructure;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.SystemConfigurationManagement.Services;

public class SystemConfigurationManagementMessageIdInformationService : IProvideMessageIdInformationService
{
    #region Interface IProvideMessageIdInformationService

    public Guid MessageCategoryId => SystemConfigurationManagementMessageIds.CategoryId;

    public string? GetMessageTextOrDefault(Guid? messageId, string? defaultMessage = null)
    {
        string? text;
        switch (messageId)
        {
            // Guid values are not compile-time constants, so the cases compare through when
            // guards; a null messageId matches neither guard.
            case var _ when messageId == SystemConfigurationManagementMessageIds.GeneralDatabaseFailure:
            case var _ when messageId == SystemConfigurationManagementMessageIds.DataStoreFailureSaveSystemConfiguration:
                // The two resource lines are joined with the platform's newline sequence.
                text = MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 +
                          Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
                break;

            default:
                // The caller's default wins whenever it is non-null, even when it is empty; only a
                // null default produces the concatenated resource text.
                text = defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + MessageIdsStringResources.SiteAndFacilityManagementMessageIdInformationService_Undefined;
                break;
        }
        return text;
    }

    #endregion Interface IProvideMessageIdInformationService

}
