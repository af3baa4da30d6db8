/*
 * Maps each job-manager summary outcome to a maintenance summary entity for the message hub. Every
 * outcome shares the job manager title text and the Maintenance source. Each one picks its own
 * description resource and a success flag.
 */
namespace QuareVel.ANNA.Application.MessageHub.Services.JobManagement;

using QuareVel.JobManagement.MessageHub;
using QuareVel.Messaging.Contracts.Services;

/// <summary>
/// Low-level and high-level maintenance runs are reported as separate outcomes, each with its own
/// success and failure description.
/// </summary>
public class JobMessageSummaryConverterService : IConvertSourceSummaryService<JobMessageSummary, Model.MessageHubSummaryEntity>
{
    /// <summary>
    /// Convert the message source summary into a message hub summary entity.
    /// </summary>
    /// <param name="summary">The message source summary instance.</param>
    /// <param name="data">The conversion data.</param>
    /// <returns>The message hub summary entity.</returns>
    public Model.MessageHubSummaryEntity Convert(JobMessageSummary summary, object data) => summary switch
    {
        JobMessageSummary.LowLevelMaintenanceExecutionSuccessfully =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.JobMessageSummary_JobManager_Text,
                Description = Resources.StringResources.JobMessageSummary_LowLevelMaintenanceExecutionSuccessfully_Description,
                Successful = true,
            },
        JobMessageSummary.LowLevelMaintenanceExecutionFailed =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.JobMessageSummary_JobManager_Text,
                Description = Resources.StringResources.JobMessageSummary_LowLevelMaintenanceExecutionFailed_Description,
                Successful = false,
            },
        JobMessageSummary.HighLevelMaintenanceExecutionSuccessfully =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.JobMessageSummary_JobManager_Text,
                Description = Resources.StringResources.JobMessageSummary_HighLevelMaintenanceExecutionSuccessfully_Description,
                Successful = true,
            },
        JobMessageSummary.HighLevelMaintenanceExecutionFailed =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.JobMessageSummary_JobManager_Text,
                Description = Resources.StringResources.JobMessageSummary_HighLevelMaintenanceExecutionFailed_Description,
                Successful = false,
            },
        JobMessageSummary.NoJobsExecuted =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.JobMessageSummary_JobManager_Text,
                Description = Resources.StringResources.JobMessageSummary_NoJobsExecuted_Description,
                Successful = true,
            },
        _ => null,
    };
}
