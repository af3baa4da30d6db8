namespace QuareVel.Timer.Model;

/// <summary>
/// Package used constants.
/// </summary>
internal class Constants
{
    /// <summary>
    /// Gets the name of the logger used by the watchdog service.
    /// </summary>
    public static readonly string LoggerName = "Watchdog";
}
