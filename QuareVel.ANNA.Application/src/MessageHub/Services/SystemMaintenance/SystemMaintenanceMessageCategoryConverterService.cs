/*
 * Converts the entries of a system maintenance message container into message hub entries, one per
 * entry. Each entry's key names which data store was packed (patient and test, configuration, or
 * audit trail) and whether packing succeeded. Get maps that key to a status icon and a fixed
 * English heading, then joins the heading with the entry's message and copies its time stamp.
 */
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Dto.SystemMaintenance;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.SystemMaintenance;

public class SystemMaintenanceMessageCategoryConverterService : IConvertMessageCategoryService<SystemMaintenanceMessageCategory, MessageHubMessageEntity>
{
    /// <summary>
    /// Icons follow the outcome: each of the three packed-successfully keys gets ok_48, and each
    /// packing-failed key gets the error icon. A new ImageConverter turns the icon into bytes for
    /// every entry. The headings are literal strings, not resource lookups, so they do not change
    /// with the resource set. Any other key leaves both Image and Category null.
    /// </summary>
    public IEnumerable<MessageHubMessageEntity> Get(IMessagingService<SystemMaintenanceMessageCategory> containerContent)
    {
        // process the message list
        return 
            (
                from item in containerContent
                let imageConverter = new System.Drawing.ImageConverter()
                let converter = item.Key switch
                    {
                        SystemMaintenanceMessageCategory.PatientAndTestDataStorePackedSuccessfully => imageConverter.ConvertTo(UserInterface.Resources.IconResources.ok_48, typeof(byte[])),
                        SystemMaintenanceMessageCategory.PatientAndTestDataStorePackingFailed => imageConverter.ConvertTo(UserInterface.Resources.IconResources.error, typeof(byte[])),
                        SystemMaintenanceMessageCategory.ConfigurationDataStorePackedSuccessfully => imageConverter.ConvertTo(UserInterface.Resources.IconResources.ok_48, typeof(byte[])),
                        SystemMaintenanceMessageCategory.ConfigurationDataStorePackingFailed => imageConverter.ConvertTo(UserInterface.Resources.IconResources.error, typeof(byte[])),
                        SystemMaintenanceMessageCategory.AuditTrailDataStorePackedSuccessfully => imageConverter.ConvertTo(UserInterface.Resources.IconResources.ok_48, typeof(byte[])),
                        SystemMaintenanceMessageCategory.AuditTrailDataStorePackingFailed => imageConverter.ConvertTo(UserInterface.Resources.IconResources.error, typeof(byte[])),
                        _ => default
                    }
                let image = converter as byte[]
                let category = item.Key switch
                    {
                        SystemMaintenanceMessageCategory.PatientAndTestDataStorePackedSuccessfully => "Patient and Tests data store packed successfully.",
                        SystemMaintenanceMessageCategory.PatientAndTestDataStorePackingFailed => "Pack patient and Tests data store failed.",

                        SystemMaintenanceMessageCategory.ConfigurationDataStorePackedSuccessfully => "Configuration data store packed successfully.",
                        SystemMaintenanceMessageCategory.ConfigurationDataStorePackingFailed => "Pack configuration data store failed.",

                        SystemMaintenanceMessageCategory.AuditTrailDataStorePackedSuccessfully => "Audit trail data store packed successfully.",
                        SystemMaintenanceMessageCategory.AuditTrailDataStorePackingFailed => "Pack audit trail data store failed.",

                        _ => default
                    }
                let text = $"{ category }{ Environment.NewLine }{ item.Value.Message }"
                select new MessageHubMessageEntity()
                {
                    // Example: AuditTrailDataStorePackingFailed with message "disk full" gives
                    // Category "Pack audit trail data store failed." and the error icon bytes. Its
                    // Text is that heading, a newline and "disk full".
                    Category = category,
                    Image = image,
                    Text = text,
                    Timestamp = item.Value.Stamp
                }
            );
    }
}
