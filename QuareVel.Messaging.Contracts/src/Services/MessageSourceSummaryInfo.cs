/*
 * Untyped record of a source summary: Summary is held as object and its type is held separately in
 * SummaryType, beside user, timing, data and a reload hint.
 */
namespace QuareVel.Messaging.Contracts.Services;

public class MessageSourceSummaryInfo
{
    public object Summary { get; set; } = default!;

    public Type SummaryType { get; set; } = default!;

    public Guid? UserId { get; set; }

    public DateTime Timestamp { get; set; }

    public TimeSpan? Duration { get; set; }

    public object Data { get; set; } = default!;

    public bool ReloadDataRecommended { get; set; } = false;
}
