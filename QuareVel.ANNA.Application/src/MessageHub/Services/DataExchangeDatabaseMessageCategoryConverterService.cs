/*
 * Turns the messages gathered during a data-exchange database import into message-hub entries by
 * running the messaging container through one Select projection. For each message, the lambda
 * unpacks the category, subject and timestamp. It then picks the icon bytes and the localized
 * string through two separate switches on the same category, and joins that string with the
 * subject to form the entry text. The class has no fields, so calls to Get on one instance share
 * no state and need no particular order. The timestamp is passed through to the entity unchanged.
 */
using System.Collections.Generic;
using System.Linq;

using PATH.DataExchange.Database.Model;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services
{
    /// <summary>
    /// Maps data-exchange import messages to message-center entries, one entry per message in the
    /// container, keeping the container's order.
    /// </summary>
    public class DataExchangeDatabaseMessageCategoryConverterService :
        IConvertMessageCategoryService<
            DataExchangeDatabaseMessageCategory,
            MessageHubMessageEntity>
    {
        #region IConvertMessageCategoryService

        /// <summary>
        /// The result is a lazy Select, so icons and text are built each time the sequence is
        /// enumerated, not when Get is called; a caller that enumerates twice gets two sets of
        /// entity objects and converts every icon again.
        /// </summary>
        public IEnumerable<MessageHubMessageEntity> Get(
            IMessagingService<DataExchangeDatabaseMessageCategory> containerContent)
        {
            // The container is enumerated as a sequence of (category, (subject, timestamp)) items,
            // so an empty container gives an empty sequence, never null.
            return containerContent.Select(
                item =>
                {
                    #region HELPER: CONVERT ICON TO BYTESTREAM

                    // A new converter is created for every message; ImageConverter turns a
                    // System.Drawing image into its encoded bytes so the entity can carry the icon
                    // as a byte array.
                    var converter = new System.Drawing.ImageConverter();

                    #endregion
                    #region unmapping item

                    // The nested deconstruction has to match the shape of the item the messaging
                    // service yields, and the subject may be null or blank.
                    var (category, (subject, timestamp)) = item;

                    #endregion
                    #region mapping message entity properties

                    // Every skip category shares the skip icon and every failure, plain or
                    // critical, shares the error icon, so the icon alone does not tell them apart;
                    // only the localized text does. A category not listed here, including one
                    // added to the enum later, gets a null image rather than an exception, because
                    // the discard arm catches it.
                    var icon =
                        category switch
                        {
                            DataExchangeDatabaseMessageCategory.Error =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.Warning =>
                                (byte[])converter.ConvertTo(
                                    IconResources.warning_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.Information =>
                                (byte[])converter.ConvertTo(
                                    IconResources.info_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.NoPatientDataToImport =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippedExistingPatientRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippedExistingTestRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippingExistingFreeTextCommentRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippingExistingPredefinedCommentAssociationRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippingExistingPatientRiskIndicatorRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippingExistingPredefinedCommentAssociationMissingPredefinedComment =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippingPatientRiskIndicatorRecordMissingPatient =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.SkippingPatientRiskIndicatorRecordMissingRisk =>
                                (byte[])converter.ConvertTo(
                                    IconResources.skip_48,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.PatientsDataRecordsToImport =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Patient32,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.PatientRecordImportFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.TestRecordImportFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.FreeTextCommentRecordImportFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.PatientRiskIndicatorRecordImportFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.PredefinedCommentAssociationRecordImportFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.PatientRecordImportCriticalFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.TestRecordImportCriticalFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.FreeTextCommentRecordImportCriticalFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.PatientRiskIndicatorRecordImportCriticalFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.PredefinedCommentAssociationRecordImportCriticalFailure =>
                                (byte[])converter.ConvertTo(
                                    IconResources.error,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.ImportedNewPatientRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Patient32,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.ImportedNewTestRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Test,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.ImportedNewFreeTextCommentRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Comments,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.ImportedNewPredefinedCommentAssociationsRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Comments,
                                    typeof(byte[])),

                            DataExchangeDatabaseMessageCategory.ImportedNewPatientRiskIndicatorRecord =>
                                (byte[])converter.ConvertTo(
                                    IconResources.RiskPatient,
                                    typeof(byte[])),

                            _ =>
                                (byte[])null
                        };

                    // Error, Warning and Information have an icon but no arm here, so for them
                    // text is null and the entry shows only the subject. Any new category must be
                    // added to both switches, or it gets an icon with no text or text with no
                    // icon.
                    var text =
                        category switch
                        {
                            DataExchangeDatabaseMessageCategory.NoPatientDataToImport =>
                                StringResources.DataExchangeDatabaseMessageCategory_NoPatientDataToImport,

                            DataExchangeDatabaseMessageCategory.SkippedExistingPatientRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippedExistingPatientRecord,

                            DataExchangeDatabaseMessageCategory.SkippedExistingTestRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippedExistingTestRecord,

                            DataExchangeDatabaseMessageCategory.SkippingExistingFreeTextCommentRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippingExistingFreeTextCommentRecord,

                            DataExchangeDatabaseMessageCategory.SkippingExistingPredefinedCommentAssociationRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippingExistingPredefinedCommentRecord,

                            DataExchangeDatabaseMessageCategory.SkippingExistingPatientRiskIndicatorRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippingExistingPatientRiskIndicatorRecord,

                            DataExchangeDatabaseMessageCategory.SkippingExistingPredefinedCommentAssociationMissingPredefinedComment =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippingExistingPredefinedCommentAssociationMissingPredefinedComment,

                            DataExchangeDatabaseMessageCategory.SkippingPatientRiskIndicatorRecordMissingPatient =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippingPatientRiskIndicatorRecordMissingPatient,

                            DataExchangeDatabaseMessageCategory.SkippingPatientRiskIndicatorRecordMissingRisk =>
                                StringResources.DataExchangeDatabaseMessageCategory_SkippingPatientRiskIndicatorRecordMissingRisk,

                            DataExchangeDatabaseMessageCategory.PatientsDataRecordsToImport =>
                                StringResources.DataExchangeDatabaseMessageCategory_PatientsDataRecordsToImport,

                            DataExchangeDatabaseMessageCategory.PatientRecordImportFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_PatientRecordImportFailure,

                            DataExchangeDatabaseMessageCategory.TestRecordImportFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_TestRecordImportFailure,

                            DataExchangeDatabaseMessageCategory.FreeTextCommentRecordImportFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_FreeTextCommentRecordImportFailure,

                            DataExchangeDatabaseMessageCategory.PatientRiskIndicatorRecordImportFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_PatientRiskIndicatorRecordImportFailure,

                            DataExchangeDatabaseMessageCategory.PredefinedCommentAssociationRecordImportFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_PredefinedCommentAssociationRecordImportFailure,

                            DataExchangeDatabaseMessageCategory.PatientRecordImportCriticalFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_PatientRecordImportCriticalFailure,

                            DataExchangeDatabaseMessageCategory.TestRecordImportCriticalFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_TestRecordImportCriticalFailure,

                            DataExchangeDatabaseMessageCategory.FreeTextCommentRecordImportCriticalFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_FreeTextCommentRecordImportCriticalFailure,

                            DataExchangeDatabaseMessageCategory.PatientRiskIndicatorRecordImportCriticalFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_PatientRiskIndicatorRecordImportCriticalFailure,

                            DataExchangeDatabaseMessageCategory.PredefinedCommentAssociationRecordImportCriticalFailure =>
                                StringResources.DataExchangeDatabaseMessageCategory_PredefinedCommentAssociationRecordImportCriticalFailure,

                            DataExchangeDatabaseMessageCategory.ImportedNewPatientRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_ImportedNewPatientRecord,

                            DataExchangeDatabaseMessageCategory.ImportedNewTestRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_ImportedNewTestRecord,

                            DataExchangeDatabaseMessageCategory.ImportedNewFreeTextCommentRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_ImportedNewFreeTextCommentRecord,

                            DataExchangeDatabaseMessageCategory.ImportedNewPredefinedCommentAssociationsRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_ImportedNewPredefinedCommentAssociationsRecord,

                            DataExchangeDatabaseMessageCategory.ImportedNewPatientRiskIndicatorRecord =>
                                StringResources.DataExchangeDatabaseMessageCategory_ImportedNewPatientRiskIndicatorRecord,

                            _ =>
                                (string)null
                        };

                    #endregion
                    #region group based on message source

                    // The line break is inserted only when both parts have visible content, so an
                    // entry never starts or ends with an empty line. For example, text "Skipped"
                    // with subject "ID 12" gives two lines, while a null text with subject "ID 12"
                    // gives just "ID 12".
                    string separator =
                        !string.IsNullOrWhiteSpace(text) &&
                        !string.IsNullOrWhiteSpace(subject)
                            ? System.Environment.NewLine
                            : string.Empty;

                    #endregion
                    #region mapping message entity properties

                    // Category reuses the localized text, so entries whose text is null, such as
                    // Error, Warning, Information or unknown categories, have a null category.
                    // Interpolating a null string yields an empty string, so Text never contains
                    // the word "null".
                    var messageEntity =
                        new MessageHubMessageEntity
                        {
                            Category = text,
                            Image = icon,
                            Text =
                                $"{text}" +
                                $"{separator}" +
                                $"{subject}",
                            Timestamp = timestamp
                        };

                    #endregion

                    // Returning here finishes the work for a single message; the next one is
                    // converted only when the caller's enumerator moves forward. An exception from
                    // an icon conversion or resource lookup for one message therefore surfaces
                    // during enumeration at that message's position, after the earlier entries
                    // have already been yielded, and never from the call to Get itself.
                    return messageEntity;
                });
        }

        #endregion
    }
}
