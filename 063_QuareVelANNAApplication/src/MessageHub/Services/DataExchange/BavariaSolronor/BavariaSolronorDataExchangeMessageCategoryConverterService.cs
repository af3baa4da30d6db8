using System.Drawing;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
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
        // The projection is deferred. Icons and texts are built again each time the result is
        // enumerated, and a change in the container between enumerations shows up in the output.
        var result = containerContent.Select(item =>
        {
            // A new converter is made for each item so that the lambda has no shared state.
            ImageConverter c = new ImageConverter();

            (var messageHubMessageCategory, (var text, var timestamp)) = item;

            // Get image.
            byte[]? image = messageHubMessageCategory switch
            {
                BavariaSolronorDataExchangeMessageCategory.Hint_NoProgrammableFields => (byte[]?)c.ConvertTo(IconResources.Settings2, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_GeneralFailureWhileExportingData => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileLoadingExportData => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Info_NoPatientTestDataToExport => (byte[]?)c.ConvertTo(IconResources.skip_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileCreatingXmlData => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileWritingExportFile => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileCreatingExportFileChecksum => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileMarkingExportedRecords => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_OutputFolderNotExist => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_OutputFolderNameInvalid => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Error_ExportDataSelectionInvalid => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientRejectedTracking => (byte[]?)c.ConvertTo(IconResources.safe_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientRejectedScreening => (byte[]?)c.ConvertTo(IconResources.error, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientExported => (byte[]?)c.ConvertTo(IconResources.ok_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientMissedScreening => (byte[]?)c.ConvertTo(IconResources.warning_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientWaitingForScreening => (byte[]?)c.ConvertTo(IconResources.hourglass_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientExportedWithIssues => (byte[]?)c.ConvertTo(IconResources.warning_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientDemographicsChangeNotPossible => (byte[]?)c.ConvertTo(IconResources.warning_48, typeof(byte[])),
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientDiagnosticTestsNotPossibleToSend => (byte[]?)c.ConvertTo(IconResources.info_48, typeof(byte[])),
                _ => null
            };

            // Hint_NoProgrammableFields has an icon but no entry here, so its category is null and
            // the message shows only the raw text. Any category missing from both switches gets
            // neither an image nor a category.
            string? description = messageHubMessageCategory switch
            {
                BavariaSolronorDataExchangeMessageCategory.Error_GeneralFailureWhileExportingData => StringResources.BavariaSolronorDataExchangeMessageCategory_GeneralFailureWhileExportingData,
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileLoadingExportData => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWhileLoadingExportData,
                BavariaSolronorDataExchangeMessageCategory.Info_NoPatientTestDataToExport => StringResources.BavariaSolronorDataExchangeMessageCategory_NoPatientTestDataToExport,
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileCreatingXmlData => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWhileCreatingXmlData,
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileWritingExportFile => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWritingExportFile,
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileCreatingExportFileChecksum => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureCreatingExportFileChecksum,
                BavariaSolronorDataExchangeMessageCategory.Error_FailureWhileMarkingExportedRecords => StringResources.BavariaSolronorDataExchangeMessageCategory_FailureWhileMarkingExportedRecords,
                BavariaSolronorDataExchangeMessageCategory.Error_OutputFolderNotExist => StringResources.BavariaSolronorDataExchangeMessageCategory_OutputFolderNotExist,
                BavariaSolronorDataExchangeMessageCategory.Error_OutputFolderNameInvalid => StringResources.BavariaSolronorDataExchangeMessageCategory_OutputFolderNameInvalid,
                BavariaSolronorDataExchangeMessageCategory.Error_ExportDataSelectionInvalid => StringResources.BavariaSolronorDataExchangeMessageCategory_ExportDataSelectionInvalid,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientRejectedTracking => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientRejectedTracking,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientRejectedScreening => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientRejectedScreening,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientExported => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientExported,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientMissedScreening => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientMissedScreening,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientWaitingForScreening => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientWaitingForScreening,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientExportedWithIssues => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientExportedWithIssues,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientDemographicsChangeNotPossible => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientDemographicsChangeNotPossible,
                BavariaSolronorDataExchangeMessageCategory.Warning_PatientDiagnosticTestsNotPossibleToSend => StringResources.BavariaSolronorDataExchangeMessageCategory_PatientDiagnosticTestsNotPossibleToSend,
                _ => null
            };

            // The description is used both as the category and as the first line of the text. A
            // line break is added only when a description exists, so an unknown category does not
            // start with an empty line. Example: description "Patient exported" and text "ID 7"
            // give "Patient exported", a new line, then "ID 7".
            MessageHubMessageEntity message = new MessageHubMessageEntity()
            {
                Category = description,
                Image = image,
                Text = $"{description}" + (!string.IsNullOrWhiteSpace(description) ? Environment.NewLine : string.Empty) + $"{text}",
                Timestamp = timestamp
            };

            return message;
        });

        return result;
    }
}
