/*
 * Turns each entry of a job-management messaging container into a message hub entity with a status
 * icon in byte form, a localized category label, combined text and the entry's timestamp. Get
 * projects the container with Select and splits every entry into its category and a
 * details/timestamp pair. It then resolves the icon and the label through two switches that list
 * the same seven categories. Unlike the maintenance converters, it only puts a line break between
 * label and details when both contain visible text.
 */
namespace QuareVel.ANNA.Application.MessageHub.Services.JobManagement;

using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.JobManagement.MessageHub;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using static QuareVel.ANNA.UserInterface.Resources.IconResources;
using Resources = QuareVel.ANNA.Application.Resources;

public class JobMessageCategoryConverterService : IConvertMessageCategoryService<JobMessageCategory, Model.MessageHubMessageEntity>
{
    /// <summary>
    /// Convert the message source category containers into a message hub category entity collection.
    /// </summary>
    /// <param name="containerContent">The message source category containers.</param>
    /// <returns>The message hub category entity collection.</returns>
    public IEnumerable<Model.MessageHubMessageEntity> Get(IMessagingService<JobMessageCategory> containerContent)
    {
        // A null container gives null rather than an empty sequence.
        if (containerContent is null)
        {
            return null;
        }

        return containerContent.Select(item =>
        {
            // A new converter is built for each entry to turn the chosen icon resource into bytes.
            var iconConverter = new ImageConverter();

            // The nested deconstruction expects each entry to yield a category and then a pair of
            // details and UTC timestamp.
            var (category, (details, timestampUtc)) = item;

            // The icon carries the severity. InsufficientPermissions and both required-update
            // problems use error, JobExecutionFailed uses Status_Failed, a previously failed
            // optional update uses warning_48, and the two success cases use ok_48. Unknown values
            // give a null image.
            byte[] image = category switch
            {
                JobMessageCategory.InsufficientPermissions => (byte[])iconConverter.ConvertTo(error, typeof(byte[])),
                JobMessageCategory.JobExecutedSuccessfully => (byte[])iconConverter.ConvertTo(ok_48, typeof(byte[])),
                JobMessageCategory.JobExecutionFailed => (byte[])iconConverter.ConvertTo(Status_Failed, typeof(byte[])),
                JobMessageCategory.RequiredMaintenanceUpdateMissing => (byte[])iconConverter.ConvertTo(error, typeof(byte[])),
                JobMessageCategory.OptionalMaintenanceUpdateFailedPreviously => (byte[])iconConverter.ConvertTo(warning_48, typeof(byte[])),
                JobMessageCategory.RequiredMaintenanceUpdateFailedPreviously => (byte[])iconConverter.ConvertTo(error, typeof(byte[])),
                JobMessageCategory.NoPendingMaintenanceUpdatesAvailable => (byte[])iconConverter.ConvertTo(ok_48, typeof(byte[])),
                _ => null,
            };

            // Each category added above needs a matching label here, or its text falls back to
            // null.
            var categoryText = category switch
            {
                JobMessageCategory.InsufficientPermissions => Resources.StringResources.JobMessageCategory_InsufficientPermissions,
                JobMessageCategory.JobExecutedSuccessfully => Resources.StringResources.JobMessageCategory_JobExecutedSuccessfully,
                JobMessageCategory.JobExecutionFailed => Resources.StringResources.JobMessageCategory_JobExecutionFailed,
                JobMessageCategory.RequiredMaintenanceUpdateMissing => Resources.StringResources.JobMessageCategory_RequiredMaintenanceUpdateMissing,
                JobMessageCategory.OptionalMaintenanceUpdateFailedPreviously => Resources.StringResources.JobMessageCategory_OptionalMaintenanceUpdateFailedPreviously,
                JobMessageCategory.RequiredMaintenanceUpdateFailedPreviously => Resources.StringResources.JobMessageCategory_RequiredMaintenanceUpdateFailedPreviously,
                JobMessageCategory.NoPendingMaintenanceUpdatesAvailable => Resources.StringResources.JobMessageCategory_NoPendingMaintenanceUpdatesAvailable,
                _ => null,
            };

            // The newline is added only when both parts have visible text. For example, label "Job
            // failed" with empty details gives just "Job failed", while a null label with details
            // "x" gives "x" with no leading newline.
            var separator = !string.IsNullOrWhiteSpace(categoryText) && !string.IsNullOrWhiteSpace(details) ? Environment.NewLine : string.Empty;

            // When the label is null, Category is null as well, and because string concatenation
            // treats null as empty, Text still holds the details.
            return new Model.MessageHubMessageEntity
            {
                Category = categoryText,
                Image = image,
                Text = categoryText + separator + details,
                Timestamp = timestampUtc,
            };
        });
    }
}
