/*
 * Turns a system maintenance summary outcome into the summary entity shown in the message hub,
 * marked as coming from the maintenance source.
 */
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Dto.SystemMaintenance;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.SystemMaintenance;

internal class SystemMaintenanceMessageSummaryConverterService : IConvertSourceSummaryService<SystemMaintenanceMessageSummary, MessageHubSummaryEntity>
{
    /// <summary>
    /// Only the two packing outcomes are mapped. Success sets Successful to true and failure sets
    /// it to false. Each carries fixed English text and a description naming the patient,
    /// configuration and audit trail stores. Any other summary value returns default for the entity
    /// type.
    /// </summary>
    public MessageHubSummaryEntity Convert(SystemMaintenanceMessageSummary summary, object data) =>
        summary switch
        {
            SystemMaintenanceMessageSummary.DataStorePackingSuccessfully =>
                new ()
                {
                    Source = AnnaMessageSource.Maintenance,
                    Text = $"Data stores have been packed successfully.",
                    Description = "Data store for patients, configuration and audit trail have been packed successfully.",
                    Successful = true
                },

            SystemMaintenanceMessageSummary.DataStorePackingFailed =>
                new ()
                {
                    Source = AnnaMessageSource.Maintenance,
                    Text = $"Packing data stores failed.",
                    Description = "An error occurred while packing data stores for patients, configuration and audit trail.",
                    Successful = false
                },
            
            _ => default
        };
}
