/*
 * Turns message ids of the risk indicator management category into readable text for display. The
 * nullable id is compared in turn against the known ids of RiskIndicatorManagementMessageIds, and
 * the first match returns its resource text. Two-line messages are joined with
 * Environment.NewLine. A null or unmatched id returns the caller's default, or, when no default is
 * passed, a built-in "undefined" text.
 */
using QuareVel.Infrastructure;
using System;
using QuareVel.RiskIndicatorManagement.Model;

/// <summary>
/// Message id information service namespace.
/// </summary>
namespace QuareVel.RiskIndicatorManagement.Services
{
    /// <summary>
    /// RiskIndicatorManagement message id information service.
    /// </summary>
    /// <seealso cref="QuareVel.Infrastructure.IProvideMessageIdInformationService" />
    internal class RiskIndicatorManagementMessageIdInformationService : IProvideMessageIdInformationService
    {
        #region IProvideMessageIdInformationService Members

        /// <summary>
        /// Gets the message category identifier.
        /// </summary>
        /// <value>
        /// The message category identifier.
        /// </value>
        public Guid MessageCategoryId
        {
            // Exposes the category id that the message ids handled below belong to.
            get { return RiskIndicatorManagementMessageIds.CategoryId; }
        }

        /// <summary>
        /// Gets the message text or default for the requested message identifier.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="defaultMessage">The default message.</param>
        /// <returns>
        /// The message text.
        /// </returns>
        public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
        {
            // deleting a risk indicator failed, cause it's in use by a patient;
            if (messageId == RiskIndicatorManagementMessageIds.DeleteRiskIndicatorFailedRiskIndicatorInUseByPatientId)
            {
                // The two resource lines are joined with the platform's newline, so the message
                // shows as two lines.
                return $@"{MessageIdsStringResources.RiskIndicatorManagementMessageIdInformationService_RiskIndicatorManagement_MessageId_DeleteRiskIndicatorFailedInUseByPatientId_Line1}{Environment.NewLine}{MessageIdsStringResources.RiskIndicatorManagementMessageIdInformationService_RiskIndicatorManagement_MessageId_DeleteRiskIndicatorFailedInUseByPatientId_Line2}";
            }

            // Uses the general database-failure lines shared by other message id services, not
            // texts specific to this category.
            if (messageId == RiskIndicatorManagementMessageIds.GeneralDatabaseFailure)
            {
                return $@"{MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1}{Environment.NewLine}{MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2}";
            }

            if (messageId == RiskIndicatorManagementMessageIds.ConcurrencyFailure)
            {
                // Single-line texts like this one are returned straight from the resources,
                // without formatting.
                return MessageIdsStringResources.RiskIndicatorManagementMessageIdInformationService_RiskIndicatorManagement_MessageId_ConcurrencyFailure;
            }

            if (messageId == RiskIndicatorManagementMessageIds.LoadMissingPatientRiskIndicatorLoadFailure)
            {
                return MessageIdsStringResources.RiskIndicatorManagementMessageIdInformationService_RiskIndicatorManagement_MessageId_LoadMissingPatientRIskIndicatorLoadFailure;
            }

            if (messageId == RiskIndicatorManagementMessageIds.LoadByRiskIndicatorIdsLoadFailure)
            {
                return MessageIdsStringResources.RiskIndicatorManagementMessageIdInformationService_RiskIndicatorManagement_MessageId_LoadByRiskIndicatorIdsLoadFailure;
            }

            if (messageId == RiskIndicatorManagementMessageIds.LoadByPatientIdsLoadFailure)
            {
                return MessageIdsStringResources.RiskIndicatorManagementMessageIdInformationService_RiskIndicatorManagement_MessageId_LoadByPatientIdsLoadFailure;
            }

            // A null messageId never equals any of the ids above, so it always ends here. Only a
            // null defaultMessage selects the built-in text, which joins the general undefined
            // prefix with this category's undefined text.
            return defaultMessage ?? $"{MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined}{MessageIdsStringResources.RiskIndicatorManagementMessageIdInformationService_Undefined}";
        }

        #endregion IProvideMessageIdInformationService Members
    }
}
