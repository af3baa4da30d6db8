namespace QuareVel.DataExchange.Audble.Model.MessageHub;

/// <summary>
/// The outcome of an Audble export run, as the message hub shows it.
/// </summary>
public enum AudbleDataExchangeSummary
{
    Ok = 0,
    WithInfo = 1,
    Error = 2,
    /// <summary>
    /// Nothing was exported, for there was no data to export.
    /// </summary>
    SkippedWithoutStarting = 3,
}
