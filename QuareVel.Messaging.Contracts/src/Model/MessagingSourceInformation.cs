/*
 * Plain data describing a message source: its id, an optional user, a timestamp and an optional
 * duration.
 */
namespace QuareVel.Messaging.Contracts.Model;

public class MessagingSourceInformation
{
    public Guid SourceId { get; set; }

    public Guid? UserId { get; set; } = default!;

    public DateTime Timestamp { get; set; } = default!;

    public TimeSpan? Duration { get; set; } = default!;
}
