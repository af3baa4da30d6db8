/*
 * Turns each Bavaria SOLRONOR messaging entry into a message hub entity. Two independent switch
 * expressions on the entry's category choose an icon and a localized heading. The heading becomes
 * both the entity's Category and the first line of its Text, with the entry's own text below it
 * and its timestamp copied over. A category matched by neither switch gets no image and no
 * heading, leaving just the raw text. Work is deferred: the returned sequence converts entries
 * only as it is enumerated.
 */
using System.Drawing;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.DataExchange.BavariaSolronor.Model.MessageHub;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.BavariaSolronor;

/// <summary>
/// Represents a service for converting Bavaria SOLRONOR data exchange events.
/// </summary>
internal class BavariaSolronorDataExchangeMessageCategoryConverterService : IConvertMessageCategoryService<BavariaSolronorDataExchangeMessageCategory, MessageHubMessageEntity>
{
    /// <summary>
    /// Gets all made entries in the text channel container for conrete operation.
    /// </summary>
    /// <param name="containerContent">Container that contains all entries for the practitioner messaging channel.</param>
    /// <returns>Message hub text entries for Bavaria SOLRONOR data exchange.</returns>
    public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<BavariaSolronorDataExchangeMessageCategory> containerContent)
    {
        // Each item is deconstructed into its category and a nested (text, timestamp) pair. The
        // result holds exactly one entity per item, in the source order.
        var result = containerContent.Select(item =>
        {
            // A converter is created inside the lambda, so every item re-encodes its icon into a
            // byte array of its own. No image array is shared between entities.
            ImageConverter imageConverter = new ImageConverter();

            (var messageHubMessageCategory, (var text, var timestamp)) = item;

            // Get image.
            byte[]? image = messageHubMessageCategory switch
            {
                BavariaSolronorDataExchangeMessageCategory.ConfigurationMissing => (byte[]?)imageConverter.ConvertTo(IconResources.Settings2, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.GeneralFailureWhileExportingData => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.FailureWhileLoadingExportData => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.NoPatientTestDataToExport => (byte[]?)imageConverter.ConvertTo(IconResources.skip_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.FailureWhileCreatingXmlData => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.FailureWritingExportFile => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.FailureCreatingExportFileChecksum => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.FailureWhileMarkingExportedRecords => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.OutputFolderNotExist => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.OutputFolderNameInvalid => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.ExportDataSelectionInvalid => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientRejectedTracking => (byte[]?)imageConverter.ConvertTo(IconResources.safe_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientRejectedScreening => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientExported => (byte[]?)imageConverter.ConvertTo(IconResources.ok_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening => (byte[]?)imageConverter.ConvertTo(IconResources.warning_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening => (byte[]?)imageConverter.ConvertTo(IconResources.hourglass_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientExportedWithIssues => (byte[]?)imageConverter.ConvertTo(IconResources.warning_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientDemographicsChangeNotPossible => (byte[]?)imageConverter.ConvertTo(IconResources.warning_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.PatientDiagnosticTestsNotPossibleToSend => (byte[]?)imageConverter.ConvertTo(IconResources.info_48, typeof(byte[])),
                _ => null
            };

            // ConfigurationMissing has an icon but no entry here, so its category is null and
            // the message shows only the raw text. Any category missing from both switches gets
            // neither an image nor a category.
            string? description = messageHubMessageCategory switch
            {
                BavariaSolronorDataExchangeMessageCategory.GeneralFailureWhileExportingData => StringResources.BavariaSolronorDataExchangeMessageCategory_GeneralFailureWhileExportingData,
                BavariaSolronorDataExchangeMessageCategory.FailureWhileLoadingExportData => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWhileLoadingExportData,
                BavariaSolronorDataExchangeMessageCategory.NoPatientTestDataToExport => StringResources.BavariaSolronorDataExchangeMessageCategory_NoPatientTestDataToExport,
                BavariaSolronorDataExchangeMessageCategory.FailureWhileCreatingXmlData => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWhileCreatingXmlData,
                BavariaSolronorDataExchangeMessageCategory.FailureWritingExportFile => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWritingExportFile,
                BavariaSolronorDataExchangeMessageCategory.FailureCreatingExportFileChecksum => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureCreatingExportFileChecksum,
                BavariaSolronorDataExchangeMessageCategory.FailureWhileMarkingExportedRecords => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWhileMarkingExportedRecords,
                BavariaSolronorDataExchangeMessageCategory.OutputFolderNotExist => StringResources.BavariaSolronorDataExchangeMessageCategory_OutputFolderNotExist,
                BavariaSolronorDataExchangeMessageCategory.OutputFolderNameInvalid => StringResources.BavariaSolronorDataExchangeMessageCategory_OutputFolderNameInvalid,
                BavariaSolronorDataExchangeMessageCategory.ExportDataSelectionInvalid => StringResources.BavariaSolronorDataExchangeMessageCategory_ExportDataSelectionInvalid,
                BavariaSolronorDataExchangeMessageCategory.PatientRejectedTracking => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientRejectedTracking,
                BavariaSolronorDataExchangeMessageCategory.PatientRejectedScreening => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientRejectedScreening,
                BavariaSolronorDataExchangeMessageCategory.PatientExported => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientExported,
                BavariaSolronorDataExchangeMessageCategory.PatientMissedScreening => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientMissedScreening,
                BavariaSolronorDataExchangeMessageCategory.PatientWaitingForScreening => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientWaitingForScreening,
                BavariaSolronorDataExchangeMessageCategory.PatientExportedWithIssues => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientExportedWithIssues,
                BavariaSolronorDataExchangeMessageCategory.PatientDemographicsChangeNotPossible => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientDemographicsChangeNotPossible,
                BavariaSolronorDataExchangeMessageCategory.PatientDiagnosticTestsNotPossibleToSend => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientDiagnosticTestsNotPossibleToSend,
                _ => null
            };

            // Text puts the heading and the entry text on separate lines only when a heading
            // exists. For heading "H" and text "T" it is "H" + NewLine + "T". For a null heading,
            // $"{description}" yields an empty string and no line break is added, so Text is just
            // "T".
            MessageHubMessageEntity message = new MessageHubMessageEntity()
            {
                Category = description,
                Image = image,
                Text = $"{description}" + (!string.IsNullOrWhiteSpace(description) ? Environment.NewLine : string.Empty) + $"{text}",
                Timestamp = timestamp
            };

            return message;
        });

        // Select is deferred, so nothing above runs when Get returns. Each enumeration of the
        // result runs the conversions again and yields new entity instances.
        return result;
    }
}
