/*
 * Turns a sequence of HiTrack data-exchange messages into message hub entities, each with a
 * localized category label, an icon as bytes, the message text and its timestamp. Get walks the
 * messaging container and deconstructs each item into a category and a (text, timestamp) pair. It
 * then asks TranslateCategory for the label and the icon. Icons come from bitmap resources through
 * one ImageConverter and are wrapped in Lazy values, so each icon is converted at most once per
 * enumeration and only if some message needs it. TranslateCategory groups the categories twice,
 * once for the label and once for the icon, and the two groupings have to stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ANNA.UserInterface.Resources;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.HiTrack
{
    internal class HiTrackMessageHubMessageCategoryConverterService : IConvertMessageCategoryService<HiTrackDataExchangeMessageCategory, MessageHubMessageEntity>
    {
        /// <summary>
        /// Get is an iterator, so nothing runs until the result is enumerated, including creating
        /// the converter and the Lazy wrappers. Each new enumeration repeats that work and reads
        /// containerContent again.
        /// </summary>
        public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<HiTrackDataExchangeMessageCategory> containerContent)
        {
            // One converter instance is shared by all five Lazy factories and lives only for this
            // enumeration.
            var imageConverter = new ImageConverter();

            // The conversion runs the first time TranslateCategory reads Value. Later messages of
            // the same group get the same array instance, so every entity with the ok icon shares
            // one byte array.
            Lazy<byte[]> okImage = new(() => Convert(IconResources.ok_48, imageConverter));
            Lazy<byte[]> infoImage = new(() => Convert(IconResources.info_48, imageConverter));
            Lazy<byte[]> warnImage = new(() => Convert(IconResources.warning_48, imageConverter));
            Lazy<byte[]> errorImage = new(() => Convert(IconResources.error, imageConverter));
            Lazy<byte[]> skipImage = new(() => Convert(IconResources.skip_48, imageConverter));

            // Entities are yielded one at a time as the caller pulls them. Each item must
            // deconstruct into a category and a nested (text, timestamp) tuple.
            foreach (var item in containerContent)
            {
                (var hitrackCategory, (string messageText, DateTime timestamp)) = item;

                (string category, byte[] image) = TranslateCategory(hitrackCategory,
                                                                    okImage,
                                                                    infoImage,
                                                                    warnImage,
                                                                    errorImage,
                                                                    skipImage);

                // Image is null when the category is in none of the listed groups or the bitmap
                // resource is null. In the first case Category holds the enum's numeric value as
                // text.
                yield return new MessageHubMessageEntity
                {
                    Category = category,
                    Image = image,
                    Text = messageText,
                    Timestamp = timestamp,
                };
            }
        }

        /// <summary>
        /// A null bitmap gives null instead of reaching the converter. Otherwise ImageConverter
        /// serializes the bitmap to bytes, and the "as" cast yields null if it returns anything
        /// other than a byte array.
        /// </summary>
        private static byte[] Convert(Bitmap bitmap, ImageConverter converter)
        {
            if (bitmap is null)
                return null;

            return (converter.ConvertTo(bitmap, typeof(byte[])) as byte[]);
        }

        /// <summary>
        /// Returns the label and the icon bytes. The icons come in as Lazy values so that only the
        /// one actually chosen is ever materialized.
        /// </summary>
        private static (string, byte[]) TranslateCategory(HiTrackDataExchangeMessageCategory category, Lazy<byte[]> okImage, Lazy<byte[]> infoImage, Lazy<byte[]> warnImage, Lazy<byte[]> errorImage, Lazy<byte[]> skipImage)
        {
            byte[] image;

            // Picks the localized label by group, for example RecordsExported gives the
            // Information label. A value in no group falls through to its integer as text, so an
            // undefined value 42 is labelled "42".
            string categoryDescription = category switch
            {
                HiTrackDataExchangeMessageCategory.Ok => StringResources.MessageHub_DataExchange_OK,
                HiTrackDataExchangeMessageCategory.Info or
                HiTrackDataExchangeMessageCategory.MasterDataImported or
                HiTrackDataExchangeMessageCategory.RemovePendingRestagedTests or
                HiTrackDataExchangeMessageCategory.RecordsToExport or
                HiTrackDataExchangeMessageCategory.RecordsToExportTotal or
                HiTrackDataExchangeMessageCategory.RecordsExported or
                HiTrackDataExchangeMessageCategory.RecordsExportedTotal or
                HiTrackDataExchangeMessageCategory.ChangesMadeByImport or
                HiTrackDataExchangeMessageCategory.ChangesMadeByOrdered or
                HiTrackDataExchangeMessageCategory.ChangesMadeByResultsRead or
                HiTrackDataExchangeMessageCategory.ChangesMadeByTestRemoved
                => StringResources.MessageHub_DataExchange_Information,
                HiTrackDataExchangeMessageCategory.Warning or
                HiTrackDataExchangeMessageCategory.SessionStateNotUpdatedGeneralError or
                HiTrackDataExchangeMessageCategory.MasterDataReadFailed or
                HiTrackDataExchangeMessageCategory.ExportDataIncomplete or
                HiTrackDataExchangeMessageCategory.RecordsExportedWithWarnings or
                HiTrackDataExchangeMessageCategory.RecordsExportedErrorsInParameter
                => StringResources.MessageHub_DataExchange_Warning,
                HiTrackDataExchangeMessageCategory.Error or
                HiTrackDataExchangeMessageCategory.MasterDataImportFailed or
                HiTrackDataExchangeMessageCategory.MasterDataImportGeneralError or
                HiTrackDataExchangeMessageCategory.GeneralError or
                HiTrackDataExchangeMessageCategory.PerformExportJobGeneralError or
                HiTrackDataExchangeMessageCategory.SessionManagerConfigurationError or
                HiTrackDataExchangeMessageCategory.MasterDataImportFileLoadFailed or
                HiTrackDataExchangeMessageCategory.SessionStartedFailed or
                HiTrackDataExchangeMessageCategory.SessionUpdatedFailed or
                HiTrackDataExchangeMessageCategory.SessionEndedFailed or
                HiTrackDataExchangeMessageCategory.SessionGeneralError
                => StringResources.MessageHub_DataExchange_Error,
                HiTrackDataExchangeMessageCategory.Skipped or
                HiTrackDataExchangeMessageCategory.MasterDataImportSkipped or
                HiTrackDataExchangeMessageCategory.OnlyNewTestsButNoRecords or
                HiTrackDataExchangeMessageCategory.LoadDialogCanceled or
                HiTrackDataExchangeMessageCategory.SessionFolderCreationFailed or
                HiTrackDataExchangeMessageCategory.SessionStateNotUpdated
                => StringResources.MessageHub_DataExchange_Skipped,
                _ => $"{(int)category}",
            };

            // Repeats the grouping of the label switch to choose the icon. A category added to
            // only one of the two switches would get a label with no matching icon, or the
            // reverse. Case order does not matter because each value appears once.
            switch (category)
            {
                case HiTrackDataExchangeMessageCategory.Ok:
                    image = okImage.Value;
                    break;
                case HiTrackDataExchangeMessageCategory.Warning:
                case HiTrackDataExchangeMessageCategory.SessionStateNotUpdatedGeneralError:
                case HiTrackDataExchangeMessageCategory.MasterDataReadFailed:
                case HiTrackDataExchangeMessageCategory.ExportDataIncomplete:
                case HiTrackDataExchangeMessageCategory.RecordsExportedWithWarnings:
                case HiTrackDataExchangeMessageCategory.RecordsExportedErrorsInParameter:
                    image = warnImage.Value;
                    break;
                case HiTrackDataExchangeMessageCategory.Info:
                case HiTrackDataExchangeMessageCategory.MasterDataImported:
                case HiTrackDataExchangeMessageCategory.RemovePendingRestagedTests:
                case HiTrackDataExchangeMessageCategory.RecordsToExport:
                case HiTrackDataExchangeMessageCategory.RecordsToExportTotal:
                case HiTrackDataExchangeMessageCategory.RecordsExported:
                case HiTrackDataExchangeMessageCategory.RecordsExportedTotal:
                case HiTrackDataExchangeMessageCategory.ChangesMadeByImport:
                case HiTrackDataExchangeMessageCategory.ChangesMadeByOrdered:
                case HiTrackDataExchangeMessageCategory.ChangesMadeByResultsRead:
                case HiTrackDataExchangeMessageCategory.ChangesMadeByTestRemoved:
                    image = infoImage.Value;
                    break;
                case HiTrackDataExchangeMessageCategory.Skipped:
                case HiTrackDataExchangeMessageCategory.MasterDataImportSkipped:
                case HiTrackDataExchangeMessageCategory.OnlyNewTestsButNoRecords:
                case HiTrackDataExchangeMessageCategory.LoadDialogCanceled:
                case HiTrackDataExchangeMessageCategory.SessionFolderCreationFailed:
                case HiTrackDataExchangeMessageCategory.SessionStateNotUpdated:
                    image = skipImage.Value;
                    break;
                case HiTrackDataExchangeMessageCategory.Error:
                case HiTrackDataExchangeMessageCategory.MasterDataImportFailed:
                case HiTrackDataExchangeMessageCategory.MasterDataImportGeneralError:
                case HiTrackDataExchangeMessageCategory.GeneralError:
                case HiTrackDataExchangeMessageCategory.PerformExportJobGeneralError:
                case HiTrackDataExchangeMessageCategory.SessionManagerConfigurationError:
                case HiTrackDataExchangeMessageCategory.MasterDataImportFileLoadFailed:
                case HiTrackDataExchangeMessageCategory.SessionStartedFailed:
                case HiTrackDataExchangeMessageCategory.SessionUpdatedFailed:
                case HiTrackDataExchangeMessageCategory.SessionEndedFailed:
                case HiTrackDataExchangeMessageCategory.SessionGeneralError:
                    image = errorImage.Value;
                    break;
                // Unlisted categories get no icon. This pairs with the numeric label fallback
                // above.
                default:
                    image = null;
                    break;
            }

            return (categoryDescription, image);
        }
    }
}
