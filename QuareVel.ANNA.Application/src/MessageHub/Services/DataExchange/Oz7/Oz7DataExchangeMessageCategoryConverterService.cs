/*
 * Turns the Oz7 data exchange messages held by a messaging service into message hub entries, one
 * entry per message. Each item is split into its category and a pair of message text and
 * timestamp. The category picks an icon, stored as bytes, and a caption, which is also kept as the
 * entry's category and put before the message text. The two lookups are separate: StartExportInfo,
 * ConfigurationMissing and ExportedPatientAndTestsToFileInfo get an icon but no caption, so their
 * text is the message alone. Every category that has a caption also has an icon. The timestamp is
 * passed through unchanged.
 */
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
                      // The converter turns each bitmap resource below into a byte array. The as
                      // cast yields null when the conversion returns some other type, so even a
                      // listed category can end up with no icon. The item is then deconstructed
                      // into its category and a nested pair, in the order message text then
                      // timestamp.
                      var imageConverter = new ImageConverter();
                      (var category, (string messageText, DateTime timestamp)) = item;

                      // Categories not listed here get a null image, so the entry is shown without
                      // an icon.
                      var image = category switch
                      {
                          Oz7DataExchangeMessageCategory.StartExportInfo => imageConverter.ConvertTo(ANNAUIResources.IconResources.Data_Exchange_Play, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.ConfigurationMissing => imageConverter.ConvertTo(ANNAUIResources.IconResources.Settings2, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.GeneralFailureWhileExportingData => imageConverter.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.FailureWhileLoadingExportData => imageConverter.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.NoPatientTestDataToExport => imageConverter.ConvertTo(ANNAUIResources.IconResources.skip_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.SkippedTestRecordWithConversionFailure => imageConverter.ConvertTo(ANNAUIResources.IconResources.skip_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.SkippedTestRecordWithWriteToTargetFailure => imageConverter.ConvertTo(ANNAUIResources.IconResources.skip_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.ExportedPatientAndTestsToFileInfo => imageConverter.ConvertTo(ANNAUIResources.IconResources.info_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.OutputFolderNotExist => imageConverter.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.ExportDataSelectionInvalid => imageConverter.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.OutputFolderNameInvalid => imageConverter.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.ExportedTestSuccessfully => imageConverter.ConvertTo(ANNAUIResources.IconResources.ok_48, typeof(byte[])) as byte[],
                          Oz7DataExchangeMessageCategory.FailureWhileMarkingExportedRecords => imageConverter.ConvertTo(ANNAUIResources.IconResources.error, typeof(byte[])) as byte[],
                          _ => null,
                      };

                      // Categories not listed here, such as MatchPatient200, CustomizeMessage900
                      // and Save201, get a null caption. Their text is then the message alone.
                      var categoryText = category switch
                      {
                          Oz7DataExchangeMessageCategory.GeneralFailureWhileExportingData => "General failure while exporting data.",
                          Oz7DataExchangeMessageCategory.FailureWhileLoadingExportData => StringResources.Oz7DataExchangeMessageCategory_FailureWhileLoadingExportData,
                          Oz7DataExchangeMessageCategory.NoPatientTestDataToExport => StringResources.Oz7DataExchangeMessageCategory_NoPatientTestDataToExport,
                          Oz7DataExchangeMessageCategory.SkippedTestRecordWithConversionFailure => StringResources.Oz7DataExchangeMessageCategory_SkippedTestRecordWithConversionFailure,
                          Oz7DataExchangeMessageCategory.SkippedTestRecordWithWriteToTargetFailure => StringResources.Oz7DataExchangeMessageCategory_SkippedTestRecordWithWriteToTargetFailure,
                          Oz7DataExchangeMessageCategory.OutputFolderNotExist => StringResources.Oz7DataExchangeMessageCategory_OutputFolderNotExist,
                          Oz7DataExchangeMessageCategory.ExportDataSelectionInvalid => StringResources.Oz7DataExchangeMessageCategory_ExportDataSelectionInvalid,
                          Oz7DataExchangeMessageCategory.OutputFolderNameInvalid => StringResources.Oz7DataExchangeMessageCategory_OutputFolderNameInvalid,
                          Oz7DataExchangeMessageCategory.ExportedTestSuccessfully => StringResources.Oz7DataExchangeMessageCategory_ExportedTestSuccessfully,
                          Oz7DataExchangeMessageCategory.FailureWhileMarkingExportedRecords => StringResources.Oz7DataExchangeMessageCategory_FailureWhileMarkingExportedRecords,
                          _ => null,
                      };

                      // The caption and message are joined with a line break only when the caption
                      // has visible characters. For example, caption "A" and message "B" give "A",
                      // a newline, then "B". A null caption gives just "B".
                      return new MessageHubMessageEntity
                      {
                          Category = categoryText,
                          Image = image,
                          Text = categoryText + (!string.IsNullOrWhiteSpace(categoryText) ? Environment.NewLine : string.Empty) + messageText,
                          Timestamp = timestamp,
                      };
                  });
        }
        #endregion Public Methods
    }
}
