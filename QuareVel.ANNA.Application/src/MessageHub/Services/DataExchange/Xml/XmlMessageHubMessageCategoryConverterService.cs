/*
 * Turns XML data-exchange message entries into message hub entities, each carrying a localized
 * category label, an icon as a byte array, the message text and the timestamp. Get is an iterator:
 * it creates one shared ImageConverter and five lazily converted icons, then walks the source
 * entries and asks TranslateCategory for the label and icon of each. Because the icons sit behind
 * Lazy wrappers, an icon is converted only when a category that needs it first appears, and at
 * most once per enumeration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using QuareVel.ANNA.UserInterface.Resources;
using PATH.DataExchange.XML.Model;
using QuareVel.Messaging.Contracts.Services;
using tStringResources = QuareVel.ANNA.Application.Resources.StringResources;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.Xml
{
    internal class XmlMessageHubMessageCategoryConverterService : IConvertMessageCategoryService<XmlDataExchangeMessageCategory, Model.MessageHubMessageEntity>
    {
        /// <summary>
        /// Nothing here runs until the result is enumerated, and each new enumeration creates a
        /// fresh converter and fresh Lazy icons, so icons are converted again.
        /// </summary>
        public IEnumerable<Model.MessageHubMessageEntity> Get(IMessagingService<XmlDataExchangeMessageCategory> containerContent)
        {
            // it is an image converter for the message pane images
            ImageConverter imageConverter = new();

            // lazy loading of message pane images
            Lazy<byte[]?> okImage = new(() => { return Convert(IconResources.ok_48, imageConverter); });
            Lazy<byte[]?> infoImage = new(() => { return Convert(IconResources.info_48, imageConverter); });
            Lazy<byte[]?> warnImage = new(() => { return Convert(IconResources.warning_48, imageConverter); });
            Lazy<byte[]?> errorImage = new(() => { return Convert(IconResources.error, imageConverter); });
            Lazy<byte[]?> skipImage = new(() => { return Convert(IconResources.skip_48, imageConverter); });

            // Each entry deconstructs into its category and a nested (message, timestamp) pair,
            // which are copied unchanged into the entity.
            foreach (var (category, (message, timestamp)) in containerContent)
            {
                var tuple = TranslateCategory(category, okImage, infoImage, warnImage, errorImage, skipImage);

                yield return new Model.MessageHubMessageEntity
                {
                    Category = tuple.category,
                    Image = tuple.image,
                    Text = message,
                    Timestamp = timestamp
                };
            }
        }

        /// <summary>
        /// A null bitmap gives null, and so does a ConvertTo result that is not a byte array,
        /// because of the as cast.
        /// </summary>
        private static byte[]? Convert(Bitmap? bitmap, ImageConverter converter) => (bitmap != null) ? (converter.ConvertTo(bitmap, typeof(byte[])) as byte[]) : null;

        /// <summary>
        /// Only the Lazy belonging to the matched case is read, so icons for categories that never
        /// occur are never converted.
        /// </summary>
        private static (string category, byte[]? image) TranslateCategory(XmlDataExchangeMessageCategory category,
                                                                          Lazy<byte[]?> okImage,
                                                                          Lazy<byte[]?> infoImage,
                                                                          Lazy<byte[]?> warnImage,
                                                                          Lazy<byte[]?> errorImage,
                                                                          Lazy<byte[]?> skipImage)
        {
            byte[]? image;
            string text;
            switch (category)
            {
                case XmlDataExchangeMessageCategory.Ok:
                    text = tStringResources.MessageHub_DataExchange_OK;
                    image = okImage.Value;
                    break;
                case XmlDataExchangeMessageCategory.Information:
                    text = tStringResources.MessageHub_DataExchange_Information;
                    image = infoImage.Value;
                    break;
                case XmlDataExchangeMessageCategory.Warning:
                    text = tStringResources.MessageHub_DataExchange_Warning;
                    image = warnImage.Value;
                    break;
                case XmlDataExchangeMessageCategory.Error:
                // A missing configuration is shown the same way as a normal error.
                case XmlDataExchangeMessageCategory.ConfigurationMissing:
                    text = tStringResources.MessageHub_DataExchange_Error;
                    image = errorImage.Value;
                    break;
                // All of these skipped imports fold into the one generic skipped text, so the
                // detail is only in the message itself.
                case XmlDataExchangeMessageCategory.ImportPatientSkipped:
                case XmlDataExchangeMessageCategory.ImportUserSkipped:
                case XmlDataExchangeMessageCategory.ImportSiteSkipped:
                case XmlDataExchangeMessageCategory.ImportFacilitySkipped:
                case XmlDataExchangeMessageCategory.ImportLocationSkipped:
                case XmlDataExchangeMessageCategory.ImportRiskSkipped:
                case XmlDataExchangeMessageCategory.ImportCommentSkipped:
                case XmlDataExchangeMessageCategory.ImportRaceTypeSkipped:
                case XmlDataExchangeMessageCategory.ImportNurseryTypeSkipped:
                case XmlDataExchangeMessageCategory.ImportContactTypeSkipped:
                case XmlDataExchangeMessageCategory.ImportContactSkipped:
                    text = tStringResources.MessageHub_DataExchange_Skipped;
                    image = skipImage.Value;
                    break;
                default:
                    // An unlisted category shows its underlying number as text with no image; a
                    // value of 42, for example, gives the text "42".
                    text = $"{(int)category}";
                    image = default;
                    break;
            }

            return (text, image);
        }
    }
}
