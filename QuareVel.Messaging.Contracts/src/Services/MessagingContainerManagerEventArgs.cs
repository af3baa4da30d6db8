/*
 * Event payload that pairs a source id with its summary information; the constructor sets both
 * properties, and both stay settable afterwards.
 */
using QuareVel.Messaging.Contracts.Model;

namespace QuareVel.Messaging.Contracts.Services;

public class MessagingContainerManagerEventArgs : EventArgs
{
    public Guid SourceId { get; set; }

    public MessageSourceSummaryInfo SummaryInfo { get; set; } = default!;

    public MessagingContainerManagerEventArgs(Guid sourceId, MessageSourceSummaryInfo summaryInfo)
    {
        SourceId = sourceId;
        SummaryInfo = summaryInfo;
    }
}
