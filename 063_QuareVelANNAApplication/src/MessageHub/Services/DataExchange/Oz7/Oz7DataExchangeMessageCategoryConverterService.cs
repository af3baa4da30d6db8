using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using QuareVel.DataExchange.Oz7.Model.MessageHub;
using QuareVel.Messaging.Contracts.Services;
using ANNAUIResources = QuareVel.ANNA.UserInterface.Resources;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Oz7
{
    /// <summary>
    /// The oz7 data exchange message category converter service.
    /// </summary>
    /// <seealso cref="QuareVel.Messaging.Contracts.Services.IConvertMessageCategoryService{Oz7DataExchangeMessageCategory, MessageHubMessageEntity}" />
    internal class Oz7DataExchangeMessageCategoryConverterService : IConvertMessageCategoryService<Oz7DataExchangeMessageCategory, MessageHubMessageEntity>
    {
        #region Public Methods

        /// <summary>
        /// Gets the specified container content.
        /// </summary>
        /// <param name="containerContent">Content of the container.</param>
        /// <returns></returns>
        public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<Oz7DataExchangeMessageCategory> containerContent)
        {
            // The Select is deferred. Icons are converted every time the result is enumerated, and
            // a new converter is made for each message.
            return containerContent.Select(item =>
                  {
                      var translationService = new ImageConverter();
                      (var category, (string messageText, DateTime timestamp)) = item;

                      // Categories not listed here get a null image, so the entry is shown without
                      // an icon.
                      var image = category switch
                      {
                          Oz7DataExchangeMessageCategory.MatchPatient200 => translationService.ConvertTo(ANNAUIResources.IconResources.Data_Exchange_Play, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.CustomizeMessage900 => translationService.ConvertTo(ANNAUIResources.IconResources.Settings2, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.MessageSegmentNotFound400 => translationService.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.CreateMessageError401 => translationService.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.NoDataToExport404 => translationService.ConvertTo(ANNAUIResources.IconResources.skip_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.MessageSegmentSkippedWithFailure403 => translationService.ConvertTo(ANNAUIResources.IconResources.skip_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.SaveMessageLocalFailure402 => translationService.ConvertTo(ANNAUIResources.IconResources.skip_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.Save201 => translationService.ConvertTo(ANNAUIResources.IconResources.info_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.SettingsNotValid901 => translationService.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.SelectionInvalid902 => translationService.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.OutputFolderNameInvalid910 => translationService.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.ExportFinishedSuccessfully210 => translationService.ConvertTo(ANNAUIResources.IconResources.ok_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.MarkExportedFailure405 => translationService.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          _ => null,
                      };

                      // Categories not listed here, such as MatchPatient200, CustomizeMessage900
                      // and Save201, get a null caption. Their text is then the message alone.
                      var category2Image = category switch
                      {
                          Oz7DataExchangeMessageCategory.MessageSegmentNotFound400 => "General failure while exporting data.",
                          Oz7DataExchangeMessageCategory.CreateMessageError401 => StringResources.Oz7DataExchangeMessageCategory_FailureWhileLoadingExportData,
                          Oz7DataExchangeMessageCategory.NoDataToExport404 => StringResources.Oz7DataExchangeMessageCategory_NoPatientTestDataToExport,
                          Oz7DataExchangeMessageCategory.MessageSegmentSkippedWithFailure403 => StringResources.Oz7DataExchangeMessageCategory_SkippedTestRecordWithConversionFailure,
                          Oz7DataExchangeMessageCategory.SaveMessageLocalFailure402 => StringResources.Oz7DataExchangeMessageCategory_SkippedTestRecordWithWriteToTargetFailure,
                          Oz7DataExchangeMessageCategory.SettingsNotValid901 => StringResources.Oz7DataExchangeMessageCategory_OutputFolderNotExist,
                          Oz7DataExchangeMessageCategory.SelectionInvalid902 => StringResources.Oz7DataExchangeMessageCategory_OutputFolderNameInvalid,
                          Oz7DataExchangeMessageCategory.OutputFolderNameInvalid910 => StringResources.Oz7DataExchangeMessageCategory_ExportDataSelectionInvalid,
                          Oz7DataExchangeMessageCategory.ExportFinishedSuccessfully210 => StringResources.Oz7DataExchangeMessageCategory_ExportedTestSuccessfully,
                          Oz7DataExchangeMessageCategory.MarkExportedFailure405 => StringResources.Oz7DataExchangeMessageCategory_FailureWhileMarkingExportedRecords,
                          _ => null,
                      };

                      // The caption and message are joined with a line break only when the caption
                      // has visible characters. For example, caption "A" and message "B" give "A",
                      // a newline, then "B". A null caption gives just "B".
                      return new MessageHubMessageEntity
                      {
                          Category = category2Image,
                          Image = image,
                          Text = category2Image + (!string.IsNullOrWhiteSpace(category2Image) ? Environment.NewLine : string.Empty) + messageText,
                          Timestamp = timestamp,
                      };
                  });
        }
        #endregion Public Methods
    }
}
