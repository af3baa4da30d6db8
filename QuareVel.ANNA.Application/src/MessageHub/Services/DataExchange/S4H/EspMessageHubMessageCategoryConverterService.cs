/*
 * Turns the ESP data exchange messages held in a messaging container into message hub entries,
 * each pairing a translated category text and a status icon with the original message and
 * timestamp. Get is an iterator: it reads the container only as the caller pulls entries, and for
 * each entry it asks TranslateCategory for a text and image pair, which it joins with the message
 * text. The five icon byte arrays are held in Lazy values made at the start of each enumeration
 * and passed to every TranslateCategory call, so each icon is converted from its resource bitmap
 * only when the first message needing it arrives. Convert does that conversion through the single
 * ImageConverter the lazies share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.Messaging.Contracts.Services;
using tResources = QuareVel.ANNA.Application.Resources.StringResources;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.S4H
{
    /// <inheritdoc cref="IConvertMessageCategoryService{TCategory, TConvertedResult}" />
    internal class EspMessageHubMessageCategoryConverterService : IConvertMessageCategoryService<EspDataExchangeMessageCategory, Model.MessageHubMessageEntity>
    {
        /// <inheritdoc cref="IConvertMessageCategoryService{TCategory,TConvertedResult}.Get" />
        public IEnumerable<Model.MessageHubMessageEntity> Get(IMessagingService<EspDataExchangeMessageCategory> containerContent)
        {
            // it is an image converter for the message pane images
            ImageConverter imageConverter = new();

            // lazy loading of message pane images
            Lazy<byte[]?> okImage = new(() => { return Convert(QuareVel.ANNA.UserInterface.Resources.IconResources.ok_48, imageConverter); });
            // Images are built on demand and cached for this enumeration only; another enumeration
            // converts them again.
            Lazy<byte[]?> infoImage = new(() => { return Convert(QuareVel.ANNA.UserInterface.Resources.IconResources.info_48, imageConverter); });
            // The warning icon is read only by the Warning and RiskImportNoLanguage cases, so
            // other messages never convert it.
            Lazy<byte[]?> warnImage = new(() => { return Convert(QuareVel.ANNA.UserInterface.Resources.IconResources.warning_48, imageConverter); });
            // Read by the generic error group and by the specific failure events
            // ConfigImportFailed, ExportSendTestFailed, InstrumentLoadInventoryFailure,
            // UserLoadInventoryFailure and UserImportFailure.
            Lazy<byte[]?> errorImage = new(() => { return Convert(QuareVel.ANNA.UserInterface.Resources.IconResources.error, imageConverter); });
            // Read by the generic skipped group and by InstrumentDeleteSkipped,
            // UserSkippedEmptyId, UserSkippedDuplicate, UserDeactivated and
            // UserDeactivationFailure.
            Lazy<byte[]?> skipImage = new(() => { return Convert(QuareVel.ANNA.UserInterface.Resources.IconResources.skip_48, imageConverter); });

            // iterate once through all messages, translate and return a formatted collection
            foreach (var (category, (message, timestamp)) in containerContent)
            {
                // Unlike the XML converter, the category text is written into the entry text ahead
                // of the message.
                var tuple = TranslateCategory(category, okImage, infoImage, warnImage, errorImage, skipImage);

                // The line break goes in only when both parts have content, e.g. category
                // "Warning" and message "x" give "Warning", a newline, then "x"; an empty message
                // gives just "Warning".
                var separator = !string.IsNullOrWhiteSpace(tuple.category) && !string.IsNullOrWhiteSpace(message) ? Environment.NewLine : string.Empty;
                // Category holds the translated text alone while Text repeats it ahead of the
                // message; Image stays null for an unknown category or a missing bitmap.
                yield return new Model.MessageHubMessageEntity
                             {
                                 Category = tuple.category,
                                 Image = tuple.image,
                                 Text = tuple.category + separator + message,
                                 Timestamp = timestamp
                             };
            }
        }

        /// <summary>
        /// A null bitmap yields null, and so does a result that is not a byte array.
        /// </summary>
        private static byte[]? Convert(Bitmap? bitmap, ImageConverter converter) => (bitmap != null) ? (converter.ConvertTo(bitmap, typeof(byte[])) as byte[]) : null;

        /// <summary>
        /// Maps each ESP category to a text and an icon; generic groups share one text, while
        /// specific events get their own resource.
        /// </summary>
        private static (string category, byte[]? image)
            TranslateCategory(EspDataExchangeMessageCategory category,
                              Lazy<byte[]?> okImage,
                              Lazy<byte[]?> infoImage,
                              Lazy<byte[]?> warnImage,
                              Lazy<byte[]?> errorImage,
                              Lazy<byte[]?> skipImage)
        {
            // Every branch below, the default included, assigns both variables, so the return
            // compiles; a newly added case must set both of them too.
            byte[]? image;
            string text;
            // Empty case labels fall through to the next body, so a run of labels shares one text
            // and one icon.
            switch (category)
            {
                // Only Ok, the no-change results, ExportTestSuccessfully and
                // ConfigImportSuccessful read the ok icon.
                case EspDataExchangeMessageCategory.Ok:
                    text = tResources.MessageHub_DataExchange_OK;
                    image = okImage.Value;
                    break;
                case EspDataExchangeMessageCategory.Information:
                // Export test information is shown as a plain information message.
                case EspDataExchangeMessageCategory.ExportUpdatePatient:
                    text = tResources.MessageHub_DataExchange_Information;
                    image = infoImage.Value;
                    break;
                case EspDataExchangeMessageCategory.Warning:
                // RiskImportNoLanguage is the only specific event grouped with Warning, so it gets
                // the generic warning text rather than its own resource.
                case EspDataExchangeMessageCategory.RiskImportNoLanguage:
                    text = tResources.MessageHub_DataExchange_Warning;
                    image = warnImage.Value;
                    break;
                // All sixteen labels in this group produce the generic error text, so in the entry
                // text only the message after the line break tells them apart.
                case EspDataExchangeMessageCategory.Error:
                case EspDataExchangeMessageCategory.BadConfiguration:
                case EspDataExchangeMessageCategory.BadConfigurationRemoteAddressMissing:
                case EspDataExchangeMessageCategory.BadConfigurationInvalidUserProfileId:
                case EspDataExchangeMessageCategory.BadConfigurationHomeSiteMissing:
                // A missing configuration is grouped with the import and export failures under the
                // generic error text.
                case EspDataExchangeMessageCategory.ConfigurationMissing:
                // ExportTestError lands here with the generic text, while ExportSendTestFailed
                // below has its own resource.
                case EspDataExchangeMessageCategory.ExportTestError:
                case EspDataExchangeMessageCategory.RiskImportInternalError:
                case EspDataExchangeMessageCategory.RiskImportFailure:
                case EspDataExchangeMessageCategory.SiteImportFailure:
                case EspDataExchangeMessageCategory.LocationImportFailure:
                case EspDataExchangeMessageCategory.FacilityImportFailure:
                // InstrumentDeleteFailure is grouped here, whereas InstrumentDeleteSkipped further
                // down has its own text.
                case EspDataExchangeMessageCategory.InstrumentDeleteFailure:
                case EspDataExchangeMessageCategory.InstrumentImportFailure:
                case EspDataExchangeMessageCategory.ExportAbortingTransfer:
                case EspDataExchangeMessageCategory.ExportCleanProblem:
                    text = tResources.MessageHub_DataExchange_Error;
                    image = errorImage.Value;
                    break;
                // All twelve labels here share the generic skipped text and the skip icon.
                case EspDataExchangeMessageCategory.RiskSkippedEmptyValue:
                case EspDataExchangeMessageCategory.RiskSkippedDuplicateName:
                case EspDataExchangeMessageCategory.RiskSkippedDuplicateCode:
                case EspDataExchangeMessageCategory.FacilitySkipped:
                case EspDataExchangeMessageCategory.LocationSkipped:
                case EspDataExchangeMessageCategory.PatientRiskSkippedUnknown:
                case EspDataExchangeMessageCategory.InstrumentSkippedEmptyCode:
                case EspDataExchangeMessageCategory.InstrumentSkippedDuplicateCode:
                case EspDataExchangeMessageCategory.PatientRiskSkippedUnnamed:
                // UserSkippedAlreadyHandled is grouped here, while the other user skips further
                // down get their own texts.
                case EspDataExchangeMessageCategory.UserSkippedAlreadyHandled:
                case EspDataExchangeMessageCategory.RiskSkippedEmptyId:
                // An export event is grouped with the import skips and shows the same skipped
                // text.
                case EspDataExchangeMessageCategory.ExportIgnoredTestInstrument:
                    text = tResources.MessageHub_DataExchange_Skipped;
                    image = skipImage.Value;
                    break;
                // From here on each event has its own text, and the icon alone marks its severity:
                // changes and imports show info, no-change results show ok.
                case EspDataExchangeMessageCategory.RiskImportNameChanged:
                    text = tResources.EspDataExchangeMessageCategory_RiskImportNameChanged;
                    image = infoImage.Value;
                    break;
                case EspDataExchangeMessageCategory.RiskImportActiveChanged:
                    text = tResources.EspDataExchangeMessageCategory_RiskImportActiveChanged;
                    image = infoImage.Value;
                    break;
                case EspDataExchangeMessageCategory.RiskImportSuccessfully:
                    text = tResources.EspDataExchangeMessageCategory_RiskImportSuccessfully;
                    image = infoImage.Value;
                    break;
                case EspDataExchangeMessageCategory.FacilityImportNameChanged:
                    text = tResources.EspDataExchangeMessageCategory_FacilityImportNameChanged;
                    image = infoImage.Value;
                    break;
                // The three no-registration-changes results, for facility, instrument and user,
                // each use the ok icon rather than info.
                case EspDataExchangeMessageCategory.FacilityNoRegistrationChanges:
                    text = tResources.EspDataExchangeMessageCategory_FacilityNoRegistrationChanges;
                    image = okImage.Value;
                    break;
                case EspDataExchangeMessageCategory.FacilityImportSuccessfully:
                    text = tResources.EspDataExchangeMessageCategory_FacilityImportSuccessfully;
                    image = infoImage.Value;
                    break;
                // Both config import results use the same text, so only the icon tells failure
                // from success.
                case EspDataExchangeMessageCategory.ConfigImportFailed:
                    text = tResources.EspDataExchangeMessageCategory_ConfigImport;
                    image = errorImage.Value;
                    break;
                case EspDataExchangeMessageCategory.ConfigImportSuccessful:
                    text = tResources.EspDataExchangeMessageCategory_ConfigImport;
                    image = okImage.Value;
                    break;
                // A successful export test shows the ok icon, unlike the import success events,
                // which show info.
                case EspDataExchangeMessageCategory.ExportTestSuccessfully:
                    text = tResources.EspDataExchangeMessageCategory_ExportTestSuccessfully;
                    image = okImage.Value;
                    break;
                // The category name and the resource name differ: ExportSendTestFailed reads the
                // ExportTestFailed resource.
                case EspDataExchangeMessageCategory.ExportSendTestFailed:
                    text = tResources.EspDataExchangeMessageCategory_ExportTestFailed;
                    image = errorImage.Value;
                    break;
                // Detecting a new device counts as information, not as a warning.
                case EspDataExchangeMessageCategory.InstrumentNewDeviceDetected:
                    text = tResources.EspDataExchangeMessageCategory_InstrumentNewDeviceDetected;
                    image = infoImage.Value;
                    break;
                case EspDataExchangeMessageCategory.InstrumentNoRegistrationChanges:
                    text = tResources.EspDataExchangeMessageCategory_InstrumentNoRegistrationChanges;
                    image = okImage.Value;
                    break;
                case EspDataExchangeMessageCategory.InstrumentLoadInventoryFailure:
                    text = tResources.EspDataExchangeMessageCategory_InstrumentLoadInventoryFailure;
                    image = errorImage.Value;
                    break;
                case EspDataExchangeMessageCategory.InstrumentExistingDeactivated:
                    text = tResources.EspDataExchangeMessageCategory_InstrumentExistingDeactivated;
                    image = infoImage.Value;
                    break;
                // The category name and the resource name differ: InstrumentDeleteSkipped reads
                // the InstrumentExistingDeletionSkipped resource.
                case EspDataExchangeMessageCategory.InstrumentDeleteSkipped:
                    text = tResources.EspDataExchangeMessageCategory_InstrumentExistingDeletionSkipped;
                    image = skipImage.Value;
                    break;
                // Both user inventory and user import failures have their own texts with the error
                // icon, while InstrumentImportFailure falls into the generic error group.
                case EspDataExchangeMessageCategory.UserLoadInventoryFailure:
                    text = tResources.EspDataExchangeMessageCategory_UserLoadInventoryFailure;
                    image = errorImage.Value;
                    break;
                case EspDataExchangeMessageCategory.UserImportFailure:
                    text = tResources.EspDataExchangeMessageCategory_UserImportFailure;
                    image = errorImage.Value;
                    break;
                // The two user skips here have their own texts, though they use the same skip icon
                // as the generic skipped group.
                case EspDataExchangeMessageCategory.UserSkippedEmptyId:
                    text = tResources.EspDataExchangeMessageCategory_UserSkippedEmptyId;
                    image = skipImage.Value;
                    break;
                case EspDataExchangeMessageCategory.UserSkippedDuplicate:
                    text = tResources.EspDataExchangeMessageCategory_UserSkippedDuplicate;
                    image = skipImage.Value;
                    break;
                // Deactivation and a failed deactivation both use the skip icon, not the error
                // icon.
                case EspDataExchangeMessageCategory.UserDeactivated:
                    text = tResources.EspDataExchangeMessageCategory_UserDeactivated;
                    image = skipImage.Value;
                    break;
                case EspDataExchangeMessageCategory.UserDeactivationFailure:
                    text = tResources.EspDataExchangeMessageCategory_UserDeactivationFailure;
                    image = skipImage.Value;
                    break;
                // Same ok icon as the facility and instrument no-change results above.
                case EspDataExchangeMessageCategory.UserNoRegistrationChanges:
                    text = tResources.EspDataExchangeMessageCategory_UserNoRegistrationChanges;
                    image = okImage.Value;
                    break;
                case EspDataExchangeMessageCategory.UserImportNameChanged:
                    text = tResources.EspDataExchangeMessageCategory_UserImportNameChanged;
                    image = infoImage.Value;
                    break;
                // The user, facility and risk import successes all show the info icon, not the ok
                // icon.
                case EspDataExchangeMessageCategory.UserImportSuccessfully:
                    text = tResources.EspDataExchangeMessageCategory_UserImportSuccessfully;
                    image = infoImage.Value;
                    break;
                // Unknown categories show their numeric value without an image, and the entry text
                // then begins with that number.
                default:
                    // The enum is cast to its integer value, so an unmapped member with value 42
                    // gives "42"; with message "x" the entry text is then "42", a line break, then
                    // "x".
                    text = $"{(int)category}";
                    // For byte[]? default is null, so the entry has no image while its text and
                    // timestamp are still filled in.
                    image = default;
                    break;
            }

            // The tuple element names come from the method signature, so Get reads this text as
            // tuple.category.
            return (text, image);
        }
    }
}
