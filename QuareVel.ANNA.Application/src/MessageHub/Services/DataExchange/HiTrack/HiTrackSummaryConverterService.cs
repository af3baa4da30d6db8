using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Resources;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.MessageHub;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.ANNA.Application.MessageHub.Services.DataExchange.HiTrack;

/// <summary>
/// Represents a service for converting HiTrack data exchange events.
/// </summary>
public class HiTrackSummaryConverterService : IConvertSourceSummaryService<HiTrackDataExchangeSummary, MessageHubSummaryEntity>
{
    private readonly IProvideHiTrackDataExchangeSummaryDataService _hiTrackSummaryDataProviderService;

    public HiTrackSummaryConverterService(IProvideHiTrackDataExchangeSummaryDataService hiTrackSummaryDataProviderService)
    {
        _hiTrackSummaryDataProviderService = hiTrackSummaryDataProviderService ?? throw new ArgumentNullException(nameof(hiTrackSummaryDataProviderService));
    }

    /// <summary>
    /// Converts a data exchange summary of type <see cref="HiTrackDataExchangeSummary"/> into a <see cref="MessageHubSummaryEntity"/>.
    /// </summary>
    /// <param name="summary">The type of data exchange that has occured.</param>
    /// <param name="data">The data configuration and status for the exported data.</param>
    /// <returns>The created message entity.</returns>
    public MessageHubSummaryEntity Convert(HiTrackDataExchangeSummary summary, object data)
    {
        // Starts with the generic summary texts so the entry is never left without a description,
        // even when no HiTrack data comes in.
        var message= new MessageHubSummaryEntity()
        {
            Source = AnnaMessageSource.DataExchange,
            Text = StringResources.HiTrack_DataExchange_SummaryText,
            Description = StringResources.HiTrack_DataExchange_SummaryDescription
        };

        // Any other payload, including null, is ignored and the default description stays.
        if (data is HiTrackDataExchangeSummaryData hiTrackDataSummaryData)
        {
            var hiTrackDescription = _hiTrackSummaryDataProviderService.Get(hiTrackDataSummaryData);

            // A blank text from the provider would wipe the default description, so only a
            // non-blank result replaces it.
            if (!string.IsNullOrWhiteSpace(hiTrackDescription))
            {
                message.Description = hiTrackDescription;
            }
        }

        // Only Ok counts as a success; every other value, including values added to the enum
        // later, gives an unsuccessful entry.
        switch (summary)
        {
            case HiTrackDataExchangeSummary.Ok:
                message.Successful = true;
                break;
            default:
                message.Successful = false;
                break;
        }

        return message;
    }
}
