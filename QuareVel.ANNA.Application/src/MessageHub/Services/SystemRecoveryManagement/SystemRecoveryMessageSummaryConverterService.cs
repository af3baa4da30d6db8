/*
 * Turns a system recovery summary outcome into the message hub summary entity, tagged with the
 * backup source.
 */
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Dto.SystemRecoveryManagement;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.SystemRecoveryManagement;

public class SystemRecoveryMessageSummaryConverterService : IConvertSourceSummaryService<SystemRecoveryMessageSummary, MessageHubSummaryEntity>
{
    /// <summary>
    /// Backup success maps to Successful true and backup failure to false. Both take their text and
    /// longer description from the string resources, so the wording follows the resource set in use
    /// rather than fixed literals. Any other summary value, including one added to the enum later,
    /// returns default for the entity type.
    /// </summary>
    public MessageHubSummaryEntity Convert(SystemRecoveryMessageSummary summary, object data) =>
        summary switch
        {
            SystemRecoveryMessageSummary.DataStoreBackupSuccessfully =>
                new ()
                {
                    Source = AnnaMessageSource.Backup,
                    Text = Resources.StringResources.SystemRecovery_BackupSummary_BackupSuccessfully,
                    Description = Resources.StringResources.SystemRecovery_BackupSummary_BackupSuccessfullyDetails,
                    Successful = true
                },

            SystemRecoveryMessageSummary.DataStoreBackupFailed =>
                new ()
                {
                    Source = AnnaMessageSource.Backup,
                    Text = Resources.StringResources.SystemRecovery_BackupSummary_BackupFailed,
                    Description = Resources.StringResources.SystemRecovery_BackupSummary_BackupFailedDetails,
                    Successful = false
                },

            _ => default
        };
}
