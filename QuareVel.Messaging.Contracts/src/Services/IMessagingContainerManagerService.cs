/*
 * Contract for managing message containers and summaries keyed by source id. A container comes
 * from CreateMessageContainer and is filled through the returned IMessagingService, and SetSummary
 * attaches a summary to a source. GetSourceData and GetAllMessages return source information,
 * summary and messages, with the caller's type arguments choosing the output types.
 */
using QuareVel.Messaging.Contracts.Model;

namespace QuareVel.Messaging.Contracts.Services;

public interface IMessagingContainerManagerService
{
    event EventHandler<MessagingContainerManagerEventArgs> MessageSourceSummarySet;

    void ClearAllMessages();

    IMessagingService<TCategory> CreateMessageContainer<TCategory>(Guid sourceId);

    void DeleteMessageContainer(Guid sourceId);

    void SetSummary<TSummary>(Guid sourceId, TSummary summary, object? data = null, bool reloadDataRecommended = false);

    (MessagingSourceInformation SourceInformation, TMessageHubSummaryType Summary, IEnumerable<TMessageHubType> MessageHubType) GetSourceData<TMessageHubSummaryType, TMessageHubType>(Guid sourceId);

    IEnumerable<(MessagingSourceInformation SourceInformation, TMessageHubSummaryType Summary, IEnumerable<TMessageHubType> MessageHubType)> GetAllMessages<TMessageHubSummaryType, TMessageHubType>();
}
