using System;
using QuareVel.Infrastructure;

namespace QuareVel.PatientManagement.Services;

internal class PatientManagementMessageIdInformationService : IProvideMessageIdInformationService
{
    /// <summary>
    /// This property provides the message category identifier of the managed messages identifiers.
    /// </summary>
    /// <returns>Message category identifier of the managed messages identifiers.</returns>
    public Guid MessageCategoryId => PatientManagementMessageIds.CategoryId;

    /// <summary>
    /// This method returns the message text of the given message identifier. If the message identifier is unknown for
    /// this information provider, the default message will be returned.
    /// </summary>
    /// <param name="messageId">The message identifier whose message text shall be returned.</param>
    /// <param name="defaultMessage">The default message if the message identifier is not handled by this service.</param>
    /// <returns>The message text of the given message identifier.</returns>
    public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
    {
        string result;

        // The cases use when guards because the compared ids are not constants; the first matching
        // guard decides the text.
        switch (messageId)
        {
            case var _ when messageId == PatientManagementMessageIds.ConcurrencyFailure:
                result = MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_ConcurrencyFailure;
                break;
            case var _ when messageId == PatientManagementMessageIds.DataStoreLoadFailure:
                result = MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_DataStoreLoadFailure;
                break;
            case var _ when messageId == PatientManagementMessageIds.DataStoreSaveFailure:
                result = MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_DataStoreSaveFailure;
                break;
            case var _ when messageId == PatientManagementMessageIds.FailureWhileEvaluatingPatientScreeningInformation:
                result = MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_FailureWhileEvaluatingPatientScreeningInformation;
                break;
            // The rebuild failure intentionally reuses the evaluating text, so both identifiers
            // show the same message.
            case var _ when messageId == PatientManagementMessageIds.FailureWhileRebuildingPatientScreeningInformation:
                result = MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_FailureWhileEvaluatingPatientScreeningInformation;
                break;
            case var _ when messageId == PatientManagementMessageIds.FailureWhileTrackingExportedPatientIds:
                result = MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_FailureWhileTrackingExportedPatientIds;
                break;
            // Two identifiers share the two-line general database text, joined by
            // Environment.NewLine.
            case var _ when messageId == PatientManagementMessageIds.GeneralDatabaseFailure:
            case var _ when messageId == PatientManagementMessageIds.DataStoreFailureSaveSystemConfiguration:
                result = MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine +
                         MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
                break;
            default:
                // The ?? applies to the whole concatenation: a given default message is returned
                // unchanged, otherwise the two undefined texts are joined.
                result = defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined +
                         MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_Undefined;
                break;
        } // switch

        return result;
    }
}
