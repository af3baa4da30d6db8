/*
 * Turns each entry of a patient-maintenance messaging container into a message hub entity showing
 * whether the patient configuration update succeeded. Get projects every entry with Select, splits
 * it into category, details and UTC timestamp, and picks both an icon and a localized label from
 * the category.
 */
namespace QuareVel.ANNA.Application.MessageHub.Services.PatientManagement.Maintenance;

using QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using static QuareVel.ANNA.UserInterface.Resources.IconResources;
using Resources = QuareVel.ANNA.Application.Resources;

/// <summary>
/// Get has no null check on the container, so unlike the job converter it does not turn a null
/// container into a null result. Callers should pass a container that is not null.
/// </summary>
public class ReplaceSolronorBavariaMrnCategoryConverterService : IConvertMessageCategoryService<ReplaceSolronorBavariaMrnCategory, Model.MessageHubMessageEntity>
{
    /// <summary>
    /// Convert the message source category containers into a message hub category entity collection.
    /// </summary>
    /// <param name="containerContent">The message source category containers.</param>
    /// <returns>The message hub category entity collection.</returns>
    public IEnumerable<Model.MessageHubMessageEntity> Get(IMessagingService<ReplaceSolronorBavariaMrnCategory> containerContent) =>
        containerContent.Select(item =>
        {
            // A new converter is created for each entry to turn the icon resource into bytes.
            var iconConverter = new ImageConverter();

            // Each entry must deconstruct into a category followed by a details/timestamp pair.
            var (category, (details, timestampUtc)) = item;

            // Success shows ok_48 and failure shows the error icon, while any other category
            // leaves the image null.
            byte[] image = category switch
            {
                ReplaceSolronorBavariaMrnCategory.PatientConfigurationUpdatedSuccessfully => (byte[])iconConverter.ConvertTo(ok_48, typeof(byte[])),
                ReplaceSolronorBavariaMrnCategory.PatientConfigurationUpdateFailed => (byte[])iconConverter.ConvertTo(error, typeof(byte[])),
                _ => null,
            };

            // The label cases must match the icon cases above, and an unknown category gives a
            // null label.
            var categoryText = category switch
            {
                ReplaceSolronorBavariaMrnCategory.PatientConfigurationUpdatedSuccessfully => Resources.StringResources.ReplaceSolronorBavariaMrnCategory_PatientConfigurationUpdatedSuccessfully,
                ReplaceSolronorBavariaMrnCategory.PatientConfigurationUpdateFailed => Resources.StringResources.ReplaceSolronorBavariaMrnCategory_PatientConfigurationUpdateFailed,
                _ => null,
            };

            // A newline is always inserted, so a null label still leaves a leading newline before
            // the details.
            return new Model.MessageHubMessageEntity
            {
                Category = categoryText,
                Image = image,
                Text = categoryText + Environment.NewLine + details,
                Timestamp = timestampUtc,
            };
        });
}
