namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;

/// <summary>
/// Describes the service for deserializing S4H messages.
/// </summary>
public interface IDeserializeS4HMessageService
{
    /// <summary>
    /// Deserializes a generic message.
    /// </summary>
    /// <typeparam name="T">The type of the message.</typeparam>
    /// <param name="s4HMessage">The XML string containing the serialized message to deserialize.</param>
    /// <returns>The deserialized message or null on error.</returns>
    T Deserialize<T>(string s4HMessage) where T : class;
}
