/*
 * Turns the items of a messaging service into message-centre entities, one per item, through a
 * lazy LINQ projection that runs only when the result is enumerated. Each item is split into a
 * category and a (description, timestamp) pair. Two parallel switch expressions on the category
 * pick an icon, turned into bytes by ImageConverter, and a localized heading; both fall back to
 * null for a category they do not list. The heading and the description are joined into the
 * display text, and the timestamp is passed through unchanged. The class keeps no fields, so calls
 * share no state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.DataExchange.Audble.Model.MessageHub;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Audble;

/// <summary>
/// Maps each data-exchange message category to a message-centre entry with an icon, a localized
/// heading and the original description.
/// </summary>
internal class AudbleDataExchangeMessageCategoryConverterService: IConvertMessageCategoryService<AudbleDataExchangeMessageCategory, MessageHubMessageEntity>
{
    /// <summary>
    /// The result is lazy, so icons and texts are built each time the sequence is enumerated, not
    /// when this method returns.
    /// </summary>
    public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<AudbleDataExchangeMessageCategory> containerContent)
    {
        // Nothing in this lambda runs until the returned sequence is enumerated, so any exception
        // from an icon conversion shows up at that point rather than here. Example:
        // Skipped_UnsupportedTestRecord with description "X" gets the skip icon, and its text is
        // the skipped-record heading, a line break, then "X". A category missing from both
        // switches gets a null image and a null Category. Its text is null plus an empty string
        // plus "X", which is just "X". The two switches must be kept in step, or an entry can get
        // a heading with no icon, or an icon with no heading.
        IEnumerable<MessageHubMessageEntity> enumerable = containerContent.Select
        (
            item =>
            {
                // A new converter is made per item; each icon is turned into a fresh byte array,
                // so entries never share an image buffer.
                ImageConverter imageConverter = new();
                (AudbleDataExchangeMessageCategory category, (string description, DateTime timestamp)) = item;
                // Icon by severity: error icon for failures, skip icon for skipped records,
                // settings icon for configuration problems. A category not listed here gets no
                // image (null).
                byte[]? image = category switch
                {
                    AudbleDataExchangeMessageCategory.Error_GeneralFailureWhileExportingData => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Error_FailureWhileLoadingExportData => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Skipped_PatientConversionFailure => (byte[]?)imageConverter.ConvertTo(IconResources.skip_48, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Skipped_TestRecordConversionFailure => (byte[]?)imageConverter.ConvertTo(IconResources.skip_48, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Skipped_UnsupportedTestRecord => (byte[]?)imageConverter.ConvertTo(IconResources.skip_48, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Info_NoPatientTestDataToExport => (byte[]?)imageConverter.ConvertTo(IconResources.info_48, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Error_FailureWhileWritingExportData => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Error_FailureWhileMarkingExportedRecords => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.PreConditionError_TaskConfigurationMissing => (byte[]?)imageConverter.ConvertTo(IconResources.Settings2, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.PreConditionError_OutputFolderNotExist => (byte[]?)imageConverter.ConvertTo(IconResources.Settings2, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.PreConditionError_OutputFolderInvalid => (byte[]?)imageConverter.ConvertTo(IconResources.Settings2, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.PreConditionError_SelectionInvalid => (byte[]?)imageConverter.ConvertTo(IconResources.Settings2, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.PreConditionError_LoadIndicator => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.PreConditionError_MissingIndicatorDefinition => (byte[]?)imageConverter.ConvertTo(IconResources.error, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Skipped_PatientRiskFactorConversionFailure => (byte[]?)imageConverter.ConvertTo(IconResources.skip_48, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.Ok_WithoutInfoNoPatientTestDataToExport => (byte[]?)imageConverter.ConvertTo(IconResources.ok_48, typeof(byte[])),
                    AudbleDataExchangeMessageCategory.WithoutInfo_NoPatientTestDataToExport => (byte[]?)imageConverter.ConvertTo(IconResources.info_48, typeof(byte[])),
                    _ => null
                };
                // Localized heading for the category; an unlisted category gets null, which also
                // becomes the entry's Category.
                string? categoryText = category switch
                {
                    AudbleDataExchangeMessageCategory.Error_GeneralFailureWhileExportingData => StringResources.AudbleDataExchangeMessageCategory_GeneralFailureWhileExportingData,
                    AudbleDataExchangeMessageCategory.Error_FailureWhileLoadingExportData => StringResources.AudbleDataExchangeMessageCategory_FailureWhileLoadingExportData,
                    AudbleDataExchangeMessageCategory.Skipped_PatientConversionFailure => StringResources.AudbleDataExchangeMessageCategory_SkippedPatientWithPatientConversionFailure,
                    AudbleDataExchangeMessageCategory.Skipped_TestRecordConversionFailure => StringResources.AudbleDataExchangeMessageCategory_SkippedTestRecordWithConversionFailure,
                    AudbleDataExchangeMessageCategory.Skipped_UnsupportedTestRecord => StringResources.AudbleDataExchangeMessageCategory_SkippedTestRecordWithUnsupportedTestObject,
                    AudbleDataExchangeMessageCategory.Info_NoPatientTestDataToExport => StringResources.AudbleDataExchangeMessageCategory_NoPatientTestDataToExport,
                    AudbleDataExchangeMessageCategory.Error_FailureWhileWritingExportData => StringResources.AudbleDataExchangeMessageCategory_FailureWhileWritingExportData,
                    AudbleDataExchangeMessageCategory.Error_FailureWhileMarkingExportedRecords => StringResources.AudbleDataExchangeMessageCategory_FailureWhileMarkingExportedRecords,
                    AudbleDataExchangeMessageCategory.PreConditionError_TaskConfigurationMissing => StringResources.AudbleDataExchangeMessageCategory_ConfigurationMissing,
                    AudbleDataExchangeMessageCategory.PreConditionError_OutputFolderNotExist => StringResources.AudbleDataExchangeMessageCategory_OutputFolderNotExist,
                    AudbleDataExchangeMessageCategory.PreConditionError_OutputFolderInvalid => StringResources.AudbleDataExchangeMessageCategory_OutputFolderNameInvalid,
                    AudbleDataExchangeMessageCategory.PreConditionError_SelectionInvalid => StringResources.AudbleDataExchangeMessageCategory_ExportDataSelectionInvalid,
                    AudbleDataExchangeMessageCategory.PreConditionError_LoadIndicator => StringResources.AudbleDataExchangeMessageCategory_RiskIndicatorLoadFailure,
                    AudbleDataExchangeMessageCategory.PreConditionError_MissingIndicatorDefinition => StringResources.AudbleDataExchangeMessageCategory_RiskIndicatorDefinitionMissing,
                    AudbleDataExchangeMessageCategory.Skipped_PatientRiskFactorConversionFailure => StringResources.AudbleDataExchangeMessageCategory_SkippedPatientRiskFactorWithConversionFailure,
                    AudbleDataExchangeMessageCategory.Ok_WithoutInfoNoPatientTestDataToExport => StringResources.AudbleDataExchangeMessageCategory_PatientWithTestExported,
                    AudbleDataExchangeMessageCategory.WithoutInfo_NoPatientTestDataToExport => StringResources.AudbleDataExchangeMessageCategory_PatientWithoutTestExported,
                    _ => null
                };
                // Text is the heading, a line break, then the description. When the heading is
                // null or blank the line break is dropped, so the text is just the description.
                return new MessageHubMessageEntity
                {
                    Category = categoryText,
                    Image = image,
                    Text = categoryText + (string.IsNullOrWhiteSpace(categoryText) ? string.Empty : Environment.NewLine) + description,
                    Timestamp = timestamp
                };
            }
        );
        // Returned without materializing; callers that enumerate twice get two sets of entities.
        return enumerable;
    }
}
