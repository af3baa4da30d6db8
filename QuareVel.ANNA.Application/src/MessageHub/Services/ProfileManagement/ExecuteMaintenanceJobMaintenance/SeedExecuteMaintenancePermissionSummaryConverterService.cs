/*
 * Maps the outcome of the seed execute maintenance permission job to a single summary entity for
 * the message hub, tagged with the maintenance source and a job title shared by both outcomes.
 */
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Dto.ProfileManagement.Maintenance;
using QuareVel.ANNA.Application.Resources;

namespace QuareVel.ANNA.Application.MessageHub.Services.ProfileManagement.ExecuteMaintenanceJobMaintenance;

public class SeedExecuteMaintenancePermissionSummaryConverterService : IConvertSourceSummaryService<SeedExecuteMaintenancePermissionSummary, MessageHubSummaryEntity>
{
 #region Public methods
 public MessageHubSummaryEntity Convert(SeedExecuteMaintenancePermissionSummary summary, 
  object data)
 {
  // Successfully and Failed differ only in Description and the Successful flag. Any other enum
  // value returns null rather than throwing, so callers must allow for a null summary.
  return summary switch
  {
   SeedExecuteMaintenancePermissionSummary.Successfully =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedExecuteMaintenancePermissionSummary_JobTitleText,
     Description = StringResources.SeedExecuteMaintenancePermissionSummary_Successfully,
     Successful = true
    },

   SeedExecuteMaintenancePermissionSummary.Failed =>
    new MessageHubSummaryEntity
    {
     Source = AnnaMessageSource.Maintenance,
     Text = StringResources.SeedExecuteMaintenancePermissionSummary_JobTitleText,
     Description = StringResources.SeedExecuteMaintenancePermissionSummary_Failed,
     Successful = false
    },
   _ => null
  };
 }
 #endregion
}
