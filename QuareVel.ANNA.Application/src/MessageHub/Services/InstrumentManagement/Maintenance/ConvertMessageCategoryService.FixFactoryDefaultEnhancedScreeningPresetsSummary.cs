/*
 * Maps the three outcome values of the fix-factory-default enhanced screening presets summary to
 * maintenance summary entities for the message hub. Every outcome uses the same job title text and
 * the Maintenance source, and they differ only in their description and success flag.
 */
namespace QuareVel.ANNA.Application.MessageHub.Services.InstrumentManagement.Maintenance;

using QuareVel.ANNA.Dto.InstrumentManagement.MessageHub.Maintenance;
using QuareVel.Messaging.Contracts.Services;

/// <summary>
/// Convert is a single switch expression that builds a new entity on each call, so callers get a
/// separate instance every time.
/// </summary>
internal class FixFactoryDefaultEnhancedScreeningPresetsSummaryConverterService : IConvertSourceSummaryService<FixFactoryDefaultEnhancedScreeningPresetsSummary, Model.MessageHubSummaryEntity>
{
    /// <summary>
    /// Convert the message source summary into a message hub summary entity.
    /// </summary>
    /// <param name="summary">The message source summary instance.</param>
    /// <param name="data">The conversion data.</param>
    /// <returns>The message hub summary entity.</returns>
    public Model.MessageHubSummaryEntity Convert(FixFactoryDefaultEnhancedScreeningPresetsSummary summary, object data) => summary switch
    {
        FixFactoryDefaultEnhancedScreeningPresetsSummary.Successfully =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_JobTitleText,
                Description = Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_Successfully,
                Successful = true,
            },
        FixFactoryDefaultEnhancedScreeningPresetsSummary.Skipped =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_JobTitleText,
                Description = Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_Skipped,
                Successful = true,
            },
        FixFactoryDefaultEnhancedScreeningPresetsSummary.Failed =>
            new Model.MessageHubSummaryEntity
            {
                Source = Model.AnnaMessageSource.Maintenance,
                Text = Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_JobTitleText,
                Description = Resources.StringResources.FixFactoryDefaultEnhancedScreeningPresetsSummary_Failed,
                Successful = false,
            },
        _ => null,
    };
}
