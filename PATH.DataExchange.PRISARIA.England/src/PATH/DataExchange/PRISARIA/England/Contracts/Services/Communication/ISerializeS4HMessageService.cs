namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

/// <summary>
/// Describes the service for seriliazing S4H messages.
/// </summary>
public interface ISerializeS4HMessageService
{
    /// <summary>
    /// Serializes a generic message.
    /// </summary>
    /// <typeparam name="T">The type of the message.</typeparam>
    /// <param name="s4HMessage">A reference to the message to serialize.</param>
    /// <returns>The XML string and an optional transmission ID.</returns>
    (string xmlMessage, Guid? transmissionId) Serialize<T>(T s4HMessage) where T : class, new();
}
