/*
 * Maps the two outcomes of the patient MRN replacement maintenance step to summary entities for
 * the message hub. Each outcome carries the Maintenance source and a success flag.
 */
namespace QuareVel.ANNA.Application.MessageHub.Services.PatientManagement.Maintenance;

using QuareVel.ANNA.Dto.PatientManagement.MessageHub.Maintenance;
using QuareVel.Messaging.Contracts.Services;

/// <summary>
/// Unlike the other summary converters, each outcome here has its own title resource as well as its
/// own description, so success and failure show different Text values. Successful is true only for
/// the success outcome, and any value outside the two returns null.
/// </summary>
public class ReplaceSolronorBavariaMrnSummaryConverterService : IConvertSourceSummaryService<ReplaceSolronorBavariaMrnSummary, Model.MessageHubSummaryEntity>
{
    /// <summary>
    /// Convert the message source summary into a message hub summary entity.
    /// </summary>
    /// <param name="summary">The message source summary instance.</param>
    /// <param name="data">The conversion data.</param>
    /// <returns>The message hub summary entity.</returns>
    public Model.MessageHubSummaryEntity Convert(ReplaceSolronorBavariaMrnSummary summary, object data) => summary switch
    {
        ReplaceSolronorBavariaMrnSummary.ReplaceSolronorBavariaMrnSuccessfully =>
             new Model.MessageHubSummaryEntity
             {
                 Source = Model.AnnaMessageSource.Maintenance,
                 Text = Resources.StringResources.ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnSuccessfully_Title,
                 Description = Resources.StringResources.ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnSuccessfully_Text,
                 Successful = true,
             },
        ReplaceSolronorBavariaMrnSummary.ReplaceSolronorBavariaMrnFailed =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnFailed_Title,
                Description = Resources.StringResources.ReplaceSolronorBavariaMrnSummary_ReplaceSolronorBavariaMrnFailed_Text,
                Successful = false,
            },
        _ => null,
    };
}
