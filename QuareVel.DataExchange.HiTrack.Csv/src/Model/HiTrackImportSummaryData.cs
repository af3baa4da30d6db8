namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// What an import did, as the message hub summary tells it.
/// </summary>
public class HiTrackImportSummaryData
{
    /// <summary>
    /// Gets or sets a value indicating whether the import could not run for its configuration.
    /// </summary>
    public bool IsConfigurationError { get; set; }

    /// <summary>
    /// Gets or sets whether pick-list data was imported; null when no pick list was due.
    /// </summary>
    public bool? IsPickListDataImported { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the users changed, so devices should be synchronized.
    /// </summary>
    public bool IsDeviceSyncRecommended { get; set; }
}
