/*
 * Turns site management message ids, such as those returned by the save and delete services, into
 * display text built from string resources. It also reports the category id these messages belong
 * to. Most known ids map to two resource lines joined by Environment.NewLine. Any other id gets
 * the caller's default text or, without one, a generic undefined text.
 */
using System;
using QuareVel.Infrastructure;
using QuareVel.SiteManagement.Model;

namespace QuareVel.SiteManagement.Services
{
    class SiteManagementMessageIdInformationService : IProvideMessageIdInformationService
    {
        #region Properties

        /// <summary>
        /// Tells callers which message category this service answers for.
        /// </summary>
        public Guid MessageCategoryId => SiteManagementMessageIds.CategoryId;

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Each case uses a when guard because Guid values cannot be constants and so cannot be
        /// case labels; the guards are tested top to bottom and the first match wins.
        /// </summary>
        public string GetMessageTextOrDefault(Guid? messageId, string defaultMessage = null)
        {
            var resultMessage = string.Empty;
            switch (messageId)
            {
                // Concurrency is the only case built from a single resource line.
                case var value when value == SiteManagementMessageIds.ConcurrencyFailure:
                    resultMessage =
                        MessageIdsStringResources.SiteManagement_MessageId_ConcurrencyFailure;
                    break;

                case var value when value == SiteManagementMessageIds.SiteSaveFailedSiteCodeDuplicated:
                    resultMessage =
                        MessageIdsStringResources.SiteManagement_MessageId_SiteSaveFailedSiteCodeDuplicated_Line1 + Environment.NewLine +
                        MessageIdsStringResources.SiteManagement_MessageId_SiteSaveFailedSiteCodeDuplicated_Line2;
                    break;

                case var value when value == SiteManagementMessageIds.DeleteSiteFailedSiteInUseByFacility:
                    resultMessage =
                        MessageIdsStringResources.SiteManagement_MessageId_DeleteSiteFailedInUseByFacility_Line1 + Environment.NewLine +
                        MessageIdsStringResources.SiteManagement_MessageId_DeleteSiteFailedInUseByFacility_Line2;
                    break;

                case var value when value == SiteManagementMessageIds.DeleteSiteFailedSiteInUseByUser:
                    resultMessage =
                        MessageIdsStringResources.SiteManagement_MessageId_DeleteSiteFailedInUseByUser_Line1 + Environment.NewLine +
                        MessageIdsStringResources.SiteManagement_MessageId_DeleteSiteFailedInUseByUser_Line2;
                    break;

                case var value when value == SiteManagementMessageIds.DeleteSiteFailedSiteInUseByInstrument:
                    resultMessage =
                        MessageIdsStringResources.SiteManagement_MessageId_DeleteSiteFailedInUseByInstrument_Line1 + Environment.NewLine +
                        MessageIdsStringResources.SiteManagement_MessageId_DeleteSiteFailedInUseByInstrument_Line2;
                    break;

                case var value when value == SiteManagementMessageIds.GeneralDatabaseFailure:
                    resultMessage =
                        MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine +
                        MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
                    break;

                // This id reuses the general database failure text, so both ids show the same
                // message.
                case var value when value == SiteManagementMessageIds.DataStoreFailureSaveSystemConfiguration:
                    resultMessage =
                        MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line1 + Environment.NewLine +
                        MessageIdsStringResources.MessageIdInformationService_MessageId_GeneralDatabaseFailure_Line2;
                    break;

                default:
                    // Because ?? binds more loosely than +, the two undefined resources are joined
                    // only when defaultMessage is null; an empty defaultMessage is returned as it
                    // is.
                    resultMessage = defaultMessage ??
                                     MessageIdsStringResources.MessageIdInformationService_MessageId_Undefined +
                                     MessageIdsStringResources.SiteAndFacilityManagementMessageIdInformationService_Undefined;
                    break;
            }


            return resultMessage;
        }

        #endregion Public Methods
    }
}
