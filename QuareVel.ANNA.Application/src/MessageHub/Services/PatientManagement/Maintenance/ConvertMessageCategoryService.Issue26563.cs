/*
 * Maps the three outcome values of the Issue26563 maintenance summary to summary entities for the
 * message hub. All outcomes share one job title resource and the Maintenance source. They differ
 * only in their description and success flag.
 */
namespace QuareVel.ANNA.Application.MessageHub.Services.PatientManagement.Maintenance;

using QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance;
using QuareVel.Messaging.Contracts.Services;

/// <summary>
/// Convert builds a new entity with a switch expression and reads only the summary value.
/// </summary>
public class Issue26563MessageSummaryConverterService : IConvertSourceSummaryService<Issue26563MessageSummary, Model.MessageHubSummaryEntity>
{
    /// <summary>
    /// Convert the message source summary into a message hub summary entity.
    /// </summary>
    /// <param name="summary">The message source summary instance.</param>
    /// <param name="data">The conversion data.</param>
    /// <returns>The message hub summary entity.</returns>
    public Model.MessageHubSummaryEntity Convert(Issue26563MessageSummary summary, object data) => summary switch
    {
        Issue26563MessageSummary.Successfully =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.Issue26563MessageSummary_JobTitle,
                Description = Resources.StringResources.Issue26563MessageSummary_Successfully_Description,
                Successful = true,
            },
        Issue26563MessageSummary.Skipped =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.Issue26563MessageSummary_JobTitle,
                Description = Resources.StringResources.Issue26563MessageSummary_Skipped_Description,
                Successful = true,
            },
        Issue26563MessageSummary.Failed =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.Issue26563MessageSummary_JobTitle,
                Description = Resources.StringResources.Issue26563MessageSummary_Failed_Description,
                Successful = false,
            },
        _ => null,
    };
}
