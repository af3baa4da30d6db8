/*
 * Turns facility management message ids into display text from MessageIdsStringResources. Three of
 * the four known ids join two resource lines with Environment.NewLine, and the concurrency failure
 * uses a single line. Ids it does not know fall back to a caller-supplied default or to generic
 * undefined text.
 */
namespace QuareVel.FacilityManagement.Services;

using System;
using Infrastructure;
using Model;

internal class FacilityManagementMessageIdInformationService : IProvideMessageIdInformationService
{
    public Guid MessageCategoryId => FacilityManagementMessageIds.CategoryId;

    public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
    {
        // Every branch below assigns messageText, so this starting value is never returned.
        var messageText = string.Empty;

        // A null messageId never equals any of these Guid values and so falls through to the final
        // else.
        if (messageId == FacilityManagementMessageIds.ConcurrencyFailure)
        {
            messageText = MessageIdsStringResources.FacilityManagement_MessageId_ConcurrencyFailure;
        }
        else if (messageId == FacilityManagementMessageIds.FacilitySaveFailedFacilityCodeDuplicated)
        {
            messageText = MessageIdsStringResources.FacilityManagment_MessageId_FacilitySaveFailedFacilityCodeDuplicate_Line1 +
                          Environment.NewLine +
                          MessageIdsStringResources.FacilityManagment_MessageId_FacilitySaveFailedFacilityCodeDuplicate_Line2;
        }
        else if (messageId == FacilityManagementMessageIds.DeleteFacilityFailedFacilityInUseByUser)
        {
            messageText = MessageIdsStringResources.FacilityManagment_MessageId_DeleteFacilityFailedFacilityInUseByUser_Line1 +
                          Environment.NewLine +
                          MessageIdsStringResources.FacilityManagment_MessageId_DeleteFacilityFailedFacilityInUseByUser_Line2;
        }
        else if (messageId == FacilityManagementMessageIds.GeneralDatabaseFailure)
        {
            messageText = MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 +
                          Environment.NewLine +
                          MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
        }

        else
        {
            // With no defaultMessage, the two undefined resource strings are joined directly, with
            // no separator between them.
            messageText = defaultMessage ?? $"{MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined}{MessageIdsStringResources.SiteAndFacilityManagementMessageIdInformationService_Undefined}";
        }

        return messageText;
    }
}
