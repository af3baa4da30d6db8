namespace QuareVel.DataExchange;

/// <summary>
/// Shared names for the data exchange services and streams.
/// </summary>
internal static class Constants
{
    /// <summary>
    /// Logger name used by the data exchange services and streams.
    /// </summary>
    public static readonly string LoggerName = "DataExchange";
}
