/*
 * Contract that converts a summary plus an untyped data object into a hub-side summary type.
 */
namespace QuareVel.Messaging.Contracts.Services;

public interface IConvertSourceSummaryService<in TSummary, out TMessageHubSummaryType>
{
    TMessageHubSummaryType Convert(TSummary summary, object data);
}
