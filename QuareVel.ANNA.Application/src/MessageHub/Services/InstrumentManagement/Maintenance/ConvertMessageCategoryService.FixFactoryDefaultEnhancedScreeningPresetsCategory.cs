/*
 * Turns each entry of a messaging container for the fix-factory-default enhanced screening presets
 * step into a message hub entity with a localized category label, an icon in byte form, combined
 * text and the entry's timestamp. Get walks the container with Select and splits every entry into
 * its category and a details/timestamp pair. It then maps the category through two parallel
 * switches, one for the icon and one for the label.
 */
namespace QuareVel.ANNA.Application.MessageHub.Services.InstrumentManagement.Maintenance;

using QuareVel.ANNA.Dto.InstrumentManagement.MessageHub.Maintenance;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using static QuareVel.ANNA.UserInterface.Resources.IconResources;
using Resources = QuareVel.ANNA.Application.Resources;

internal class FixFactoryDefaultEnhancedScreeningPresetsCategoryConverterService : IConvertMessageCategoryService<FixFactoryDefaultEnhancedScreeningPresetsCategory, Model.MessageHubMessageEntity>
{
    /// <summary>
    /// Convert the message source category containers into a message hub category entity collection.
    /// </summary>
    /// <param name="containerContent">The message source category containers.</param>
    /// <returns>The message hub category entity collection.</returns>
    public IEnumerable<Model.MessageHubMessageEntity> Get(IMessagingService<FixFactoryDefaultEnhancedScreeningPresetsCategory> containerContent)
    {
        // A null container gives a null result, not an empty sequence, so callers must check for
        // null before they enumerate.
        if (containerContent is null)
        {
            return null;
        }

        return containerContent.Select(item =>
        {
            // A new ImageConverter is created for each entry and turns a resource image into its
            // byte form.
            var iconConverter = new ImageConverter();

            // Each entry deconstructs into a category and a nested pair of details text and UTC
            // timestamp.
            var (category, (details, timestampUtc)) = item;

            // Both known categories use the same ok_48 icon, and any other value leaves Image
            // null.
            byte[] image = category switch
            {
                FixFactoryDefaultEnhancedScreeningPresetsCategory.NoPresetsAffected => (byte[])iconConverter.ConvertTo(ok_48, typeof(byte[])),
                FixFactoryDefaultEnhancedScreeningPresetsCategory.AffectedPresetsUpdated => (byte[])iconConverter.ConvertTo(ok_48, typeof(byte[])),
                _ => null,
            };

            // This switch must list the same cases as the icon switch above, and an unmatched
            // category gives a null label.
            var categoryText = category switch
            {
                FixFactoryDefaultEnhancedScreeningPresetsCategory.NoPresetsAffected => Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsCategory_NoPresetsAffected,
                FixFactoryDefaultEnhancedScreeningPresetsCategory.AffectedPresetsUpdated => Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsCategory_AffectedPresetsUpdated,
                _ => null,
            };

            // A newline always goes between label and details, so "Updated" with details "3
            // presets" gives two lines, and a null label leaves the text starting with a newline.
            return new Model.MessageHubMessageEntity
            {
                Category = categoryText,
                Image = image,
                Text = categoryText + Environment.NewLine + details,
                Timestamp = timestampUtc,
            };
        });
    }
}
