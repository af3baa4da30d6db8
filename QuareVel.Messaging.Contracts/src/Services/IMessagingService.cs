/*
 * Per-container store of messages grouped by category, each with a DateTime stamp, and enumerable
 * as category and message pairs.
 */
namespace QuareVel.Messaging.Contracts.Services;

public interface IMessagingService<TCategory> : IEnumerable<KeyValuePair<TCategory, (string Message, DateTime Stamp)>>
{
    public Guid ContainerId { get; }
    
    void Add(TCategory category, string message = default!);

    public IEnumerable<(string Message, DateTime Stamp)> this[TCategory category] { get; }
}
