using System;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services
{
    /// <summary>
    /// Handles only the nursery type category, reusing the general database text and the patient
    /// management concurrency text.
    /// </summary>
    internal class PatientManagementNurseryTypeMessageIdInformationService : IProvideMessageIdInformationService
    {
        /// <summary>
        /// This property provides the message category identifier of the managed messages identifiers.
        /// </summary>
        /// <returns>Message category identifier of the managed messages identifiers.</returns>
        public Guid MessageCategoryId => PatientManagementNurseryTypeMessageIds.CategoryId;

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
            switch (messageId)
            {
                case var _ when messageId == PatientManagementNurseryTypeMessageIds.GeneralDatabaseFailure:
                    result = MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 +
                             Environment.NewLine + MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
                    break;
                case var _ when messageId == PatientManagementNurseryTypeMessageIds.ConcurrencyFailure:
                    result = MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_ConcurrencyFailure;
                    break;
                default:
                    // A non-null default message wins over the concatenated undefined texts, even
                    // if it is empty.
                    result = defaultMessage ?? MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined + 
                             MessageIdsStringResources.PatientManagementMessageIdInformationService_MessageId_Undefined;
                    break;
            } // switch

            return result;
        }
    }
}
