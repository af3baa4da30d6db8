/*
 * Turns each system-recovery message into a message-hub entity for display. The messaging service
 * is enumerated lazily, and each item is split into its category, subject and timestamp. The
 * category picks both an icon, rendered to bytes, and a localized headline. The headline becomes
 * the entity's Category and the first line of its Text, with the subject on the next line.
 * Categories outside the listed backup cases yield a null icon and headline rather than an
 * exception.
 */
using System.Collections.Generic;
using System.Linq;

using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.Dto.SystemRecoveryManagement;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.SystemRecoveryManagement;

/// <summary>
/// Holds no fields, so one instance can serve any number of calls and enumerations.
/// </summary>
public class SystemRecoveryMessageCategoryConverterService :
    IConvertMessageCategoryService<
        SystemRecoveryMessageCategory,
        MessageHubMessageEntity>
{
    #region IConvertMessageCategoryService

    /// <summary>
    /// Returns a deferred sequence: nothing is converted until the caller enumerates it, and each
    /// enumeration converts every item again, including re-rendering the icon bytes.
    /// </summary>
    public IEnumerable<MessageHubMessageEntity> Get(
        IMessagingService<SystemRecoveryMessageCategory> containerContent)
    {
        return containerContent.Select(
            item =>
            {
                #region HELPER: CONVERT ICON TO BYTESTREAM

                // A new converter is created for each item; ConvertTo with typeof(byte[])
                // serialises the image resource into the byte array that the entity's Image
                // expects.
                var converter = new System.Drawing.ImageConverter();

                #endregion
                #region unmapping item

                // Nested deconstruction: the item splits into the category and a second pair
                // holding the subject text and the timestamp, both of which pass through
                // unchanged.
                var (category, (subject, timestamp)) = item;

                #endregion
                #region mapping message entity properties

                // Every listed arm renders the same Radio2 resource, so changing one arm's
                // resource changes only that category's icon. The discard arm gives null, so an
                // unlisted category produces an entity with no image.
                var icon =
                    category switch
                    {
                        SystemRecoveryMessageCategory.PatientAndTestDataStoreBackedUpSuccessfully =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Radio2,
                                    typeof(byte[])),

                        SystemRecoveryMessageCategory.PatientAndTestDataStoreBackupFailed =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Radio2,
                                    typeof(byte[])),

                        SystemRecoveryMessageCategory.ConfigurationDataStoreBackedUpSuccessfully =>
                            (byte[])converter.ConvertTo(
                                IconResources.Radio2,
                                typeof(byte[])),

                        SystemRecoveryMessageCategory.ConfigurationDataStoreBackupFailed =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Radio2,
                                    typeof(byte[])),

                        SystemRecoveryMessageCategory.AuditTrailDataStoreBackupFailed =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Radio2,
                                    typeof(byte[])),

                        SystemRecoveryMessageCategory.AuditTrailDataStoreBackedUpSuccessfully =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Radio2,
                                    typeof(byte[])),

                        SystemRecoveryMessageCategory.DataStoreBackupFolderMissing =>
                                (byte[])converter.ConvertTo(
                                    IconResources.Radio2,
                                    typeof(byte[])),

                        _ =>
                            (byte[])null
                    };

                // StringResources here is the alias to the Application.Resources class declared
                // among the usings. The missing-backup-folder category maps to the
                // configured-backup-folder-not-available text rather than a success or failure
                // message.
                var text =
                    category switch
                    {
                        SystemRecoveryMessageCategory.PatientAndTestDataStoreBackedUpSuccessfully =>
                            StringResources.SystemRecovery_Backup_PatientAndTestDataBackedUpSuccessfully,

                        SystemRecoveryMessageCategory.PatientAndTestDataStoreBackupFailed =>
                            StringResources.SystemRecovery_Backup_PatientAndTestDataBackedUpFailed,

                        SystemRecoveryMessageCategory.ConfigurationDataStoreBackedUpSuccessfully =>
                            StringResources.SystemRecovery_Backup_ConfigurationDataBackedUpSuccessfully,

                        SystemRecoveryMessageCategory.ConfigurationDataStoreBackupFailed =>
                            StringResources.SystemRecovery_Backup_ConfigurationDataBackedUpFailed,

                        SystemRecoveryMessageCategory.AuditTrailDataStoreBackupFailed =>
                            StringResources.SystemRecovery_Backup_AuditTrailDataBackedUpFailed,

                        SystemRecoveryMessageCategory.AuditTrailDataStoreBackedUpSuccessfully =>
                            StringResources.SystemRecovery_Backup_AuditTrailDataBackedUpSuccessfully,

                        SystemRecoveryMessageCategory.DataStoreBackupFolderMissing =>
                            StringResources.SystemRecovery_Backup_ConfiguredBackupFolderNotAvailable,

                        _ =>
                            (string)null
                    };

                #endregion
                #region mapping message entity properties

                // The headline fills both Category and the first line of Text. For example,
                // headline H and subject S give Text "H", a newline, then "S". For an unlisted
                // category the text is null, which interpolates as empty, so Text is a newline
                // followed by S and Category stays null.
                var messageEntity =
                    new MessageHubMessageEntity
                    {
                        Category = text,
                        Image = icon,
                        Text =
                            $"{text}" +
                            $"{System.Environment.NewLine}" +
                            $"{subject}",
                        Timestamp = timestamp
                    };

                #endregion

                return messageEntity;
            });
    }

    #endregion
}
