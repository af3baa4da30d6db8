namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// Shared names for the HiTrack CSV exchange components.
/// </summary>
internal class Constants
{
    /// <summary>
    /// Logger name used for all HiTrack exchange messages.
    /// </summary>
    public static readonly string LoggerName = "HiTrack";
}
